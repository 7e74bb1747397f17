/*
 * Routes chunk reads and writes either to one file per chunk or into shared region files, and
 * keeps loaded chunks in memory by a 64-bit key. RegionFileAccessMultipleChunks maps a chunk to
 * its 32x32 region, opens or reuses that region's RegionFile from a per-directory cache, and reads
 * or writes the chunk's record there. Writes go through one reusable ChunkOutputStream whose Close
 * hands its bytes to Write. Reads fill one reusable ChunkInputStream that is rewound before it is
 * returned. Header tables held in memory reach disk on each Write and when ClearCache closes the
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A fixed 512000-byte MemoryStream reused for every chunk write. Because it wraps a
/// caller-supplied array it cannot grow, so a chunk larger than the buffer makes the write throw.
/// </summary>
internal class ChunkOutputStream : System.IO.MemoryStream
{
    private string dir;
    private int chunkX;
    private int chunkZ; 
    private RegionFileAccessMultipleChunks owner;
    private byte[] buffer;
    public ChunkOutputStream() : this(new byte[512000])
    {
    }
    private ChunkOutputStream(byte[] _buffer) : base(_buffer)
    {
        this.buffer = _buffer;
    }
    public void Init(RegionFileAccessMultipleChunks _owner, string _dir, int _chunkX, int _chunkZ)
    {
        this.dir = _dir;
        this.chunkX = _chunkX;
        this.chunkZ = _chunkZ;
        this.owner = _owner;
        Seek(0L, System.IO.SeekOrigin.Begin);
    }
    /// <summary>
    /// Does not call the base Close, so the stream stays open and can be reused by the next Init.
    /// Only the bytes before Position are written, which is why Init rewinds to 0 first.
    /// </summary>
    public override void Close()
    {
        this.owner.Write(this.dir, this.chunkX, this.chunkZ, this.buffer, (int)this.Position);
    }
}
/// <summary>
/// Reusable read buffer: Close just rewinds instead of disposing, so the same array serves every
/// GetInputStream call.
/// </summary>
internal class ChunkInputStream : System.IO.MemoryStream
{
    public ChunkInputStream() : this(new byte[512000])
    {
    }
    private ChunkInputStream(byte[] array) : base(array)
    {
    }
    public override void Close()
    {
        this.Seek(0L, SeekOrigin.Begin);
    }
}
/// <summary>
/// One instance holds a single output stream and a single input stream, so a stream must be
/// finished before the next GetOutputStream or GetInputStream call reuses it.
/// </summary>
public class RegionFileAccessMultipleChunks : RegionFileAccessSingleChunks
{
    public delegate void ConversionCallback(float value);
    private struct ChunkPosition
    {
        public int offX;
        public int offZ;
    }
    private const int kMaxChunkSectors = 256;
    private const int kSectorSize = 4096;
    /// <summary>
    /// Cache keyed first by save directory, then by region coordinates, so each region file is
    /// opened once per directory and stays open until ClearCache.
    /// </summary>
    private Dictionary<string, Dictionary<Vector2, RegionFile>> regionFiles = new Dictionary<string, Dictionary<Vector2, RegionFile>>();
    private ChunkOutputStream outputStream;
    private ChunkInputStream inputStream;
    public static string regionFileExt = ".7rg";
    public RegionFileAccessMultipleChunks()
    {
		this.outputStream = new ChunkOutputStream();
		this.inputStream = new ChunkInputStream();
    }
    public override void ReadDirectory(string _dir, HashSet<long> _chunksList)
    {
        if (_dir != null)
        {
            if (!Directory.Exists(_dir))
            {
                // A missing directory is created and the method returns with nothing added to the
                // list.
                DirectoryInfo directoryInfo = Directory.CreateDirectory(_dir);
                return;
            }
            DirectoryInfo dirInfo = new DirectoryInfo(_dir);
            // Region names look like "r.X.Z" plus the extension; after the optional prefix is
            // removed, splitting on '.' gives "r", X and Z at indexes 0, 1 and 2.
            foreach (FileInfo fileInfo in dirInfo.GetFiles("r.*" + RegionFileAccessMultipleChunks.regionFileExt))
            {
                string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name.Replace("7dt2d_", string.Empty));
                int regionX = Convert.ToInt32(fileNameWithoutExtension.Split(new char[]
				{
					'.'
				})[1]);
                int regionZ = Convert.ToInt32(fileNameWithoutExtension.Split(new char[]
				{
					'.'
				})[2]);
                RegionFile regionFile = this.GetRegionFile(regionX, regionZ, _dir);
                // Region 1 covers chunks 32 to 63 on each axis; a chunk is listed only if its
                // header entry has both a nonzero sector offset and a nonzero length.
                for (int i = regionX * 32; i < regionX * 32 + 32; i++)
                {
                    for (int j = regionZ * 32; j < regionZ * 32 + 32; j++)
                    {
                        short sectorOffset = 0;
                        byte sectorLength = 0;
                        regionFile.GetLocationInfo(i, j, out sectorOffset, out sectorLength);
                        if (sectorOffset > 0 && sectorLength > 0)
                        {
                            _chunksList.Add(WorldChunkCache.MakeChunkKey(i, j));
                        }
                    }
                }
            }
        }
    }
    private RegionFile GetRegionFile(int x, int z, string _dir)
    {
        Dictionary<Vector2, RegionFile> dictionary;
        RegionFile regionFileResult;
        // The whole lookup-or-create runs under one lock, so two threads asking for the same
        // region get the same RegionFile.
        lock (this.regionFiles)
        {
            if (!this.regionFiles.ContainsKey(_dir))
            {
                dictionary = new Dictionary<Vector2, RegionFile>(default(VectorsXZEquality));
                this.regionFiles.Add(_dir, dictionary);
            }
            else
            {
                dictionary = this.regionFiles[_dir];
            }
            Vector2 key = new Vector2((float)x, (float)z);
            if (!dictionary.ContainsKey(key))
            {
                // Creating a RegionFile opens the file, creating it with empty tables if it does
                // not exist.
                RegionFile regionFile = new RegionFile(_dir, x, z);
                dictionary.Add(key, regionFile);
                regionFileResult = regionFile;
            }
            else
            {
                regionFileResult = dictionary[key];
            }
        }
        return regionFileResult;
    }
    private RegionFileAccessMultipleChunks.ChunkPosition GetChunkPosition(int cX, int cZ)
    {
		RegionFileAccessMultipleChunks.ChunkPosition chunkPosition = default(RegionFileAccessMultipleChunks.ChunkPosition);
		// Reduces an absolute chunk coordinate to its slot inside the region, for example 37 to 5,
		// using the same mapping as RegionFile's header offset.
		chunkPosition.offX = cX >= 0 ? cX % 32 : 31 - Math.Abs(cX % 32);
		chunkPosition.offZ = cZ >= 0 ? cZ % 32 : 31 - Math.Abs(cZ % 32);
		return chunkPosition;
    }
    public override Stream GetOutputStream(string _dir, int _chunkX, int _chunkZ)
    {
		// Returns the shared stream; nothing is written to disk until the caller closes it.
		this.outputStream.Init(this, _dir, _chunkX, _chunkZ);
		return this.outputStream;
    }
    public override Stream GetInputStream(string _dir, int _chunkX, int _chunkZ)
    {
        // Floor division keeps negative chunks in negative regions: chunk 37 is region 1, chunk -1
        // is region -1.
        int regionX = (int)Math.Floor(_chunkX / 32.0);
        int regionZ = (int)Math.Floor(_chunkZ / 32.0);
        RegionFile regionFile = this.GetRegionFile(regionX, regionZ, _dir);
        RegionFileAccessMultipleChunks.ChunkPosition chunkPos = this.GetChunkPosition(_chunkX, _chunkZ);
        // Passing the in-region slot instead of the absolute coordinate selects the same header
        // entry, since the offset is taken modulo 32.
        regionFile.ReadData(chunkPos.offX, chunkPos.offZ, this.inputStream);
        // ReadData leaves Position at the end of the copied bytes, so it is reset before the
        // caller reads.
        this.inputStream.Position = 0;
        return this.inputStream;
    }
    public void Write(string _dir, int _chunkX, int _chunkZ, byte[] _buf, int _bufLength)
    {
        int regionX = (int)Math.Floor(_chunkX / 32.0);
        int regionZ = (int)Math.Floor(_chunkZ / 32.0);
        RegionFile regionFile = this.GetRegionFile(regionX, regionZ, _dir);
        // Compression 0 is passed and the header is saved after every chunk write.
        regionFile.WriteData(_chunkX, _chunkZ, _bufLength, 0, _buf, true);
    }
    private int BytesToInt24(byte[] _b)
    {
        // Combines three bytes little-endian: {1, 2, 0} gives 1 + 2*256 = 513.
        return _b[0] | _b[1] << 8 | _b[2] << 16;
    }
    public override void Remove(string _dir, int _chunkX, int _chunkZ)
    {
        int regionX = (int)Math.Floor(_chunkX / 32.0);
        int regionZ = (int)Math.Floor(_chunkZ / 32.0);
        RegionFile regionFile = this.GetRegionFile(regionX, regionZ, _dir);
        // Clears only the in-memory header entry; the change reaches disk on the next Write to
        // that region or on ClearCache.
        regionFile.RemoveChunk(_chunkX, _chunkZ);
    }
    public override void Close()
    {
        this.ClearCache();
    }
    public static bool NeedsConversion(string _dir)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(_dir);
        // Per-chunk files named "c.X.Z" mark a save that still uses the single-chunk layout.
        FileInfo[] files = directoryInfo.GetFiles("c.*.7rg");
        return files.Length > 0;
    }
    public static void ConvertChunkFilesToRegionFile(ConversionCallback _callback, string _dir)
    {
        // Uses its own local set of RegionFiles, separate from the instance cache.
        Dictionary<Vector2, RegionFile> dictionary = new Dictionary<Vector2, RegionFile>(default(VectorsXZEquality));
        DirectoryInfo directoryInfo = new DirectoryInfo(_dir);
        if (!directoryInfo.Exists)
        {
            return;
        }
        FileInfo[] files = directoryInfo.GetFiles("c.*.7rg");
        int fileCount = files.Length;
        int convertedCount = 0;
        foreach (FileInfo fileInfo in files)
        {
            // After removing the prefix and "c.", a name such as "c.5.-3.7rg" becomes "5.-3.7rg",
            // so index 0 is X and index 1 is Z.
            string name = fileInfo.Name.Replace("7dt2d_", string.Empty).Replace("c.", string.Empty);
            int chunkX = Convert.ToInt32(name.Split(new char[]
			{
				'.'
			})[0]);
            int chunkZ = Convert.ToInt32(name.Split(new char[]
			{
				'.'
			})[1]);
            int regionX = (int)Math.Floor(chunkX / 32.0);
            int regionZ = (int)Math.Floor(chunkZ / 32.0);
            Vector2 key = new Vector2((float)regionX, (float)regionZ);
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, new RegionFile(_dir, regionX, regionZ));
            }
            FileStream fileStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            int fileLength = (int)fileStream.Length;
            byte[] data = new byte[fileLength];
            int bytesRead = fileStream.Read(data, 0, fileLength);
            fileStream.Close();
            // The source file is deleted before its bytes are written into the region file.
            fileInfo.Delete();
            // Header saving is deferred here and done once per region in the final loop.
            dictionary[key].WriteData(chunkX, chunkZ, fileLength, 0, data, false);
            convertedCount++;
            if (_callback != null)
            {
                // Progress is the fraction of files done: 3 of 12 reports 0.25.
                _callback.Invoke((float)convertedCount / (float)fileCount);
            }
        }
        foreach (RegionFile regionFile in dictionary.Values)
        {
            regionFile.SaveHeaderData();
            regionFile.Close();
        }
    }
    public override void ClearCache()
    {
        lock (this.regionFiles)
        {
            foreach (Dictionary<Vector2, RegionFile> regions in this.regionFiles.Values)
            {
                foreach (RegionFile regionFile in regions.Values)
                {
                    // Headers are written before the file is closed, so in-memory removals and
                    // writes are kept.
                    regionFile.SaveHeaderData();
                    regionFile.Close();
                }
            }
            this.regionFiles.Clear();
        }
    }
    public override void ClearCache(Vector2[] _positionsToSkip)
    {
        lock (this.regionFiles)
        {
            foreach (Dictionary<Vector2, RegionFile> regions in this.regionFiles.Values)
            {
                // Keys are copied to a list because removing entries while enumerating the
                // dictionary's key collection would throw.
                foreach (Vector2 position in new List<Vector2>(regions.Keys))
                {
                    bool skip = false;
                    for (int i = 0; i < _positionsToSkip.Length; i++)
                    {
                        // Compares region coordinates, not chunk coordinates, so a skipped
                        // position keeps the whole region file open.
                        if (position == _positionsToSkip[i])
                        {
                            skip = true;
                            break;
                        }
                    }
                    if (!skip)
                    {
                        RegionFile regionFile = regions[position];
                        regionFile.SaveHeaderData();
                        regionFile.Close();
                        regions.Remove(position);
                    }
                }
            }
        }
    }
}
/// <summary>
/// Stores each chunk in its own file under the directory; it has no cache, so Close and both
/// ClearCache overloads do nothing.
/// </summary>
public class RegionFileAccessSingleChunks : RegionFileAccessAbstract
{
    public RegionFileAccessSingleChunks()
    {
    }
    public override void ReadDirectory(string _dir, HashSet<long> _chunksList)
    {
        if (_dir != null)
        {
            if (!Directory.Exists(_dir))
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(_dir);
                return;
            }
            DirectoryInfo dirInfo = new DirectoryInfo(_dir);
            foreach (FileInfo fileInfo in dirInfo.GetFiles("c.*.7rg"))
            {
                long item;
                // Files whose names ExtractKey rejects are left out of the list.
                if (RegionFileAccessAbstract.ExtractKey(fileInfo.Name, out item))
                {
                    _chunksList.Add(item);
                }
            }
        }
    }
    public override Stream GetOutputStream(string _dir, int _chunkX, int _chunkZ)
    {
        string path = _dir + "/" + RegionFileAccessAbstract.MakeFilename(_chunkX, _chunkZ);
        // FileMode.Create truncates any earlier data for this chunk.
        return new BufferedStream(new FileStream(path, FileMode.Create));
    }
    public override Stream GetInputStream(string _dir, int _chunkX, int _chunkZ)
    {
        string path = _dir + "/" + RegionFileAccessAbstract.MakeFilename(_chunkX, _chunkZ);
        return Utils.OpenFile(path);
    }
    public override void Remove(string _dir, int _chunkX, int _chunkZ)
    {
        string path = _dir + "/" + RegionFileAccessAbstract.MakeFilename(_chunkX, _chunkZ);
        Utils.FileDelete(path);
    }
    public override void Close()
    {
    }
    public override void ClearCache()
    {
    }
    public override void ClearCache(Vector2[] _positionsToSkip)
    {
    }	
}
public class PooledMemoryStream : MemoryStream, IMemoryPoolableObject
{
	public static int InstanceCount;
	public PooledMemoryStream()
	{
	}
	public void Reset()
	{
		// Setting length to 0 also moves Position back to 0, so a pooled stream starts empty.
		SetLength(0L);
	}
	public void Cleanup()
	{
	}
}
/// <summary>
/// The loaded chunks of one cluster, by chunk key.
/// </summary>
public class WorldChunkCache
{
    /// <summary>
    /// Every access below locks this dictionary.
    /// </summary>
    protected Dictionary<long, Chunk> chunks = new Dictionary<long, Chunk>();

    /// <summary>The key of the chunk at chunk position x, z: z in the high 32 bits, x in the low.</summary>
    public static long MakeChunkKey(int _x, int _z)
    {
        // The cast to uint stops sign extension: as a long, x = -1 would set all 64 bits and erase
        // z. For x 3 and z 2 the key is 2 * 2^32 + 3.
        return ((long)_z << 32) | (uint)_x;
    }

    public Chunk GetChunkSync(int _x, int _z)
    {
        Chunk chunk;
        lock (this.chunks)
        {
            // Leaves chunk null when no chunk is stored under the key.
            this.chunks.TryGetValue(MakeChunkKey(_x, _z), out chunk);
        }
        return chunk;
    }

    public void AddChunkSync(Chunk _chunk)
    {
        lock (this.chunks)
        {
            // Replaces any chunk already stored at the same position.
            this.chunks[MakeChunkKey(_chunk.X, _chunk.Z)] = _chunk;
        }
    }

    public void RemoveChunkSync(long _key)
    {
        lock (this.chunks)
        {
            this.chunks.Remove(_key);
        }
    }

    public List<Chunk> GetChunkArrayCopySync()
    {
        lock (this.chunks)
        {
            // Returns a snapshot so callers can iterate without holding the lock.
            return new List<Chunk>(this.chunks.Values);
        }
    }
}
