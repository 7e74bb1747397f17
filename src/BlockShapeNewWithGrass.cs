/*
 * Decorates a block with a billboard grass tuft on top of its base shape. LateInit reads the
 * block's numbered GrassType properties into parallel arrays of grass shapes and block values.
 * renderDecorations needs LateInit to have run; it picks one pair by position and draws it raised
 * by GrassHeight.
 */
using System;
using UnityEngine;

public class BlockShapeNewWithGrass : BlockShapeNew
{

    /// <summary>
    /// Parallel to blockvalues: entry k draws the block held in blockvalues[k].
    /// </summary>
    private BlockShape[] shapes;

    private BlockValue[] blockvalues;

    /// <summary>
    /// Stays 0 when the block has no GrassHeight property, so grass then sits at the draw position.
    /// </summary>
    private float GrassHeight;

    public BlockShapeNewWithGrass()
    {
    }

    private static int[] grassPickTable = new int[] { 18, 13, 26, 22, 5, 24, 0, 19, 20, 2, 29, 3, 14, 6, 25, 7, 30, 8, 31, 21, 15, 11, 16, 23, 27, 28, 9, 10, 17, 4, 12, 1 };

    public override void LateInit()
    {
        base.LateInit();
        if (this.block.Properties.Contains("GrassHeight"))
        {
            this.GrassHeight = this.block.Properties.GetFloat("GrassHeight");
        }
        int num = 0;
        // Counts GrassType1 through at most GrassType10 and stops at the first gap, so GrassType1
        // and GrassType3 without GrassType2 give one type.
        for (int i = 0; i < 10; i++)
        {
            if (!this.block.Properties.Contains(string.Concat("GrassType", i + 1)))
            {
                break;
            }
            num++;
        }
        this.shapes = new BlockShape[num];
        for (int j = 0; j < num; j++)
        {
            this.shapes[j] = new BlockShapeBillboardGrass3();
            this.shapes[j].MeshIndex = MeshDescription.MESH_GRASS;
        }
        this.blockvalues = new BlockValue[num];
        for (int k = 0; k < num; k++)
        {
            // An empty GrassType value becomes air instead of being looked up as a block.
            if (this.block.Properties.Values[string.Concat("GrassType", k + 1)] == string.Empty)
            {
                this.blockvalues[k] = BlockValue.Air;
            }
            else
            {
                this.blockvalues[k] = this.block.GetBlockValueFromProperty(string.Concat("GrassType", k + 1));
            }
            this.shapes[k].Init(Block.list[this.blockvalues[k].type]);
        }
    }

    public override void renderDecorations(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _textureFull, VoxelMesh[] _meshes, bool _bForceLocalUVs = false)
    {
        base.renderDecorations(_worldPos, _blockValue, _drawPos, _vertices, _lightingAround, _textureFull, _meshes, false);
        // Lights the grass with the X1Y1Z0 sample instead of the block's own middle sample.
        _lightingAround[LightingAround.Pos.Middle] = _lightingAround[LightingAround.Pos.X1Y1Z0];
        int x = (int)_drawPos.x;
        int z = (int)_drawPos.z;
        // The truncated x + z indexes the table, and the modulo folds the entry into the grass
        // count, so the choice depends only on position.
        int num = BlockShapeNewWithGrass.grassPickTable[x + z] % this.blockvalues.Length;
        _drawPos = _drawPos + new Vector3(0f, this.GrassHeight, 0f);
        this.shapes[num].renderFull(_worldPos, this.blockvalues[num], _drawPos, _vertices, _lightingAround, _textureFull, _meshes, false);
    }

    public override int GetMeshMask()
    {
        // Sets one bit for the block's own mesh and one for the grass mesh; & 31 keeps each shift
        // inside an int.
        return (1 << (this.MeshIndex & 31)) | (1 << (MeshDescription.MESH_GRASS & 31));
    }
}
