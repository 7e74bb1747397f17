/*
 * Writes and reads a compact binary form of an object whose children each carry one mesh. The
 * stream holds a 32-bit header number, a version byte and a 16-bit child count, then for each
 * child its name and mesh: positions as shorts in hundredths, UVs as an atlas rect index plus
 * 16-bit offsets in steps of 1/60000, and triangle indices as 16-bit values. Reading rebuilds a
 * parent with one child per mesh, each given a renderer with the "prefablodatlas" material. The
 * static lists are shared scratch buffers for ReadMeshVariant, cleared before and after each mesh.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SimpleMeshFile
{
	private const int cVersion = 3;

	private const int cMagicNumber = 1835365224;

	private static List<Vector3> vertices = new List<Vector3>();

	private static List<Vector2> uvs = new List<Vector2>();

	private static List<int> tris = new List<int>();

	public static void WriteGameObject(BinaryWriter _bw, GameObject _go)
	{
		_bw.Write(SimpleMeshFile.cMagicNumber);
		_bw.Write((byte)SimpleMeshFile.cVersion);
		MeshFilter[] componentsInChildren = _go.GetComponentsInChildren<MeshFilter>();
		_bw.Write((short)componentsInChildren.Length);
		int num = 0;
		foreach (MeshFilter meshFilter in componentsInChildren)
		{
			_bw.Write(meshFilter.transform.name);
			SimpleMeshFile.WriteMesh(_bw, meshFilter.mesh, MeshDescription.meshes[MeshDescription.MESH_OPAQUE].textureAtlas.uvMapping);
			num += meshFilter.mesh.vertexCount;
		}
		Log.Out(string.Concat(new object[]
		{
			"Written ",
			componentsInChildren.Length,
			" objects with ",
			num
		}));
	}

	public static GameObject ReadGameObject(BinaryReader _br)
	{
		// The header number is read and not checked; the version decides whether names are present
		// (above 1) and whether UVs carry an atlas index (above 2).
		_br.ReadInt32();
		int num = (int)_br.ReadByte();
		GameObject gameObject = new GameObject();
		int num2 = (int)_br.ReadInt16();
		for (int i = 0; i < num2; i++)
		{
			GameObject gameObject2 = new GameObject();
			string name;
			if (num > 1)
			{
				name = _br.ReadString();
			}
			else
			{
				name = "<no name>";
			}
			gameObject2.name = name;
			Mesh mesh = SimpleMeshFile.ReadMeshVariant(num, _br, MeshDescription.meshes[MeshDescription.MESH_OPAQUE].textureAtlas.uvMapping);
			MeshFilter meshFilter = gameObject2.AddComponent<MeshFilter>();
			meshFilter.mesh = mesh;
			MeshRenderer meshRenderer = gameObject2.AddComponent<MeshRenderer>();
			meshRenderer.material = (Resources.Load("prefablodatlas") as Material);
			gameObject2.transform.parent = gameObject.transform;
		}
		return gameObject;
	}

	private static void WriteMesh(BinaryWriter _bw, Mesh _m, UVRectTiling[] _uvRects)
	{
		Vector3[] vertices = _m.vertices;
		_bw.Write((uint)vertices.Length);
		for (int i = 0; i < vertices.Length; i++)
		{
			// Stored in hundredths: 1.234 is written as 123 and read back as 1.23, so a short
			// holds about ±327.67.
			_bw.Write((short)(vertices[i].x * 100f));
			_bw.Write((short)(vertices[i].y * 100f));
			_bw.Write((short)(vertices[i].z * 100f));
		}
		int[] indices = _m.GetIndices(0);
		Vector2[] uv = _m.uv;
		_bw.Write((uint)uv.Length);
		for (int j = 0; j < uv.Length; j++)
		{
			int num = -1;
			for (int k = 0; k < _uvRects.Length; k++)
			{
				// A UV belongs to the first atlas rect whose area, blockW by blockH tiles of the
				// rect size with 0.001 slack, holds it; it is then stored relative to that rect's
				// origin, and with no match the index is -1 and the UV stays absolute.
				if (uv[j].x >= _uvRects[k].uv.x - 0.001f && uv[j].x <= _uvRects[k].uv.x + _uvRects[k].blockW * _uvRects[k].uv.width + 0.001f && uv[j].y >= _uvRects[k].uv.y - 0.001f && uv[j].y <= _uvRects[k].uv.y + _uvRects[k].blockH * _uvRects[k].uv.height + 0.001f)
				{
					num = k;
					uv[j] -= new Vector2(_uvRects[k].uv.x, _uvRects[k].uv.y);
					break;
				}
			}
			_bw.Write((short)num);
			// Steps of 1/60000: 0.25 is written as 15000.
			_bw.Write((ushort)(uv[j].x * 60000f));
			_bw.Write((ushort)(uv[j].y * 60000f));
		}
		_bw.Write((uint)indices.Length);
		for (int l = 0; l < indices.Length; l++)
		{
			// Each index is written in 16 bits, so the format holds indices from 0 to 65535.
			_bw.Write((ushort)indices[l]);
		}
	}

	private static Mesh ReadMeshVariant(int _version, BinaryReader _br, UVRectTiling[] _uvRects)
	{
		SimpleMeshFile.vertices.Clear();
		SimpleMeshFile.tris.Clear();
		SimpleMeshFile.uvs.Clear();
		uint num = _br.ReadUInt32();
		for (uint num2 = 0u; num2 < num; num2 += 1u)
		{
			SimpleMeshFile.vertices.Add(new Vector3((float)_br.ReadInt16() / 100f, (float)_br.ReadInt16() / 100f, (float)_br.ReadInt16() / 100f));
		}
		uint num3 = _br.ReadUInt32();
		for (uint num4 = 0u; num4 < num3; num4 += 1u)
		{
			int num5 = -1;
			if (_version > 2)
			{
				num5 = (int)_br.ReadInt16();
			}
			SimpleMeshFile.uvs.Add(new Vector2((float)_br.ReadUInt16() / 60000f, (float)_br.ReadUInt16() / 60000f));
			// A stored index of -1, or one past the end of the atlas table, leaves the UV as read;
			// otherwise the rect origin is added back.
			if (num5 != -1 && num5 < _uvRects.Length)
			{
				SimpleMeshFile.uvs[(int)num4] += new Vector2(_uvRects[num5].uv.x, _uvRects[num5].uv.y);
			}
		}
		uint num6 = _br.ReadUInt32();
		for (uint num7 = 0u; num7 < num6; num7 += 1u)
		{
			SimpleMeshFile.tris.Add((int)_br.ReadUInt16());
		}
		Mesh mesh = new Mesh();
		mesh.SetVertices(SimpleMeshFile.vertices);
		mesh.SetTriangles(SimpleMeshFile.tris, 0);
		mesh.SetUVs(0, SimpleMeshFile.uvs);
		// Normals are not stored, so they are rebuilt from the triangles.
		mesh.RecalculateNormals();
		SimpleMeshFile.vertices.Clear();
		SimpleMeshFile.tris.Clear();
		SimpleMeshFile.uvs.Clear();
		return mesh;
	}
}
