using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// One region file: a 4-byte prefix (three type bytes, one version byte), a 4096-byte location
/// table, a 4096-byte timestamp table, then chunk records. Both tables are held in memory, and the
/// setters only change the arrays. Nothing reaches disk until SaveHeaderData runs.
/// </summary>
public class RegionFile {
	private struct ChunkPosition {
		public short SectorOffset;
		public byte[] TimestampBytes;
		public int SectorLength;
		public int Timestamp;
		public int ContentLength;
	}
	private const int kSectorSize = 4096;
	private const int kTimestampSize = 4;
	private string m_filename;
	private int m_regionX;
	private int m_regionZ;
	private FileStream m_fileStream;
	public readonly byte Version;
	public static string EXT = ".7rg";
	private byte[] m_locationBytes = new byte[kSectorSize];
	private byte[] m_timestampBytes = new byte[kSectorSize];
	private byte[] m_tempData = new byte[kSectorSize];
	private byte[] m_headerBytes = new byte[3];

	//save/open filestream if doesn't exist
	public RegionFile (string dir, int rX, int rZ) {
		m_regionX = rX;
		m_regionZ = rZ;
		byte[] extInBytes = Encoding.ASCII.GetBytes(RegionFile.EXT);
		this.m_filename = string.Format(GameIO.saveRegionDirectory, dir, m_regionX, m_regionZ, RegionFileAccessMultipleChunks.regionFileExt);
		if (!File.Exists(this.m_filename)) {
			// The handle from File.Create is closed so the file can be reopened with ReadWrite
			// sharing.
			File.Create(this.m_filename).Close();// now close the stream so we can reopen it for reading/writing
			m_fileStream = File.Open(this.m_filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
			// A new header is 2 * 4096 + 4 = 8196 zero bytes past the prefix, so every location
			// entry reads as offset 0, which means no chunk is stored.
			byte[] newFileHeaderData = new byte[kSectorSize * 2 + 4];
			// first 3 bytes are the file type, followed by a byte for the file format version
			newFileHeaderData [0] = extInBytes[0];
			newFileHeaderData [1] = extInBytes[1];
			newFileHeaderData [2] = extInBytes[2];
			newFileHeaderData [3] = this.Version;
			this.m_fileStream.Write(newFileHeaderData, 0, newFileHeaderData.Length);
			this.m_fileStream.Seek(0, SeekOrigin.Begin);
		}
		else
			this.m_fileStream = File.Open(this.m_filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

		// The header is read back in the same order SaveHeaderData writes it.
		this.m_fileStream.Seek(0, SeekOrigin.Begin);
		int numOfBytes = this.m_fileStream.Read(this.m_headerBytes, 0, 3);
		this.Version = (byte)this.m_fileStream.ReadByte();
		this.m_fileStream.Read(this.m_locationBytes, 0, kSectorSize);
		numOfBytes = this.m_fileStream.Read(this.m_timestampBytes, 0, kSectorSize);
	}
	public void Close() {
		lock (this.m_fileStream) {
			this.m_fileStream.Close();
		}
	}
	/// <summary>
	/// Saves the changed header data.
	/// </summary>
	public void SaveHeaderData() {
		lock (this.m_fileStream) {
			this.m_fileStream.Seek (0, SeekOrigin.Begin);
			this.m_fileStream.Write (this.m_headerBytes, 0, 3);
			this.m_fileStream.Write (new byte[] { Version }, 0, 1);
			this.m_fileStream.Write (this.m_locationBytes, 0, kSectorSize);
			this.m_fileStream.Write (this.m_timestampBytes, 0, kSectorSize);
		}
	}
	/// <summary>
	/// Get timestamp info
	/// </summary>
	/// <param name="cX">chunk absolute X position</param>
	/// <param name="cZ">chunk absolute Z position</param>
	/// <param name="timeStamp">out timestamp</param>
	public void GetTimestampInfo(int cX, int cZ, out int timeStamp) {
		// Each chunk has a 4-byte entry at the same index in both the location table and the
		// timestamp table.
		long offset = ChunkOffset(cX, cZ); // timestamp bytes offset
		byte[] timestampBytes = new byte[kTimestampSize];
		// get timestamp bytes
		for (int i = 0; i < kTimestampSize; i++) {
			timestampBytes[i] = this.m_timestampBytes[(offset + i)];
		}
		// BitConverter uses the machine byte order, the same as SetTimestampInfo.
		timeStamp = BitConverter.ToInt32 (timestampBytes, 0);
	}
	/// <summary>
	/// Sets the create/load timestamp of a chunk
	/// </summary>
	/// <param name="x">chunk absolute X position</param>
	/// <param name="z">chunk absolute Z position</param>
	/// <param name="ticks">timestamp</param>
	private void SetTimestampInfo(int x, int z, int ticks) {
		long offset = ChunkOffset(x, z);
		byte[] bytes = BitConverter.GetBytes(ticks);
		this.m_timestampBytes [offset] = bytes [0];
		this.m_timestampBytes [offset + 1] = bytes [1];
		this.m_timestampBytes [offset + 2] = bytes [2];
		this.m_timestampBytes [offset + 3] = bytes [3];
	}
	/// <summary>
	/// Gets the location info of a chunk.
	/// </summary>
	/// <param name="cX">chunk absolute X position</param>
	/// <param name="cZ">chunk absolute Z position</param>
	/// <param name="sectorOffset">out sector offset</param>
	/// <param name="sectorLength">out sector length</param>
	public void GetLocationInfo(int cX, int cZ, out short sectorOffset, out byte sectorLength) {
		// Entry layout: bytes 0-1 hold the sector offset, low byte first, and byte 3 holds the
		// sector count. Byte 2 is neither read nor written here.
		long offset = ChunkOffset(cX, cZ);
		// An offset above 32767 fails Convert.ToInt16 and comes back as 0, the same value as an
		// empty entry.
		sectorOffset = BytesToInt16(this.m_locationBytes[offset], this.m_locationBytes[offset + 1]);
		sectorLength = this.m_locationBytes [offset + 3];
	}
	/// <summary>
	/// Sets the location info of a chunk.
	/// </summary>
	/// <param name="x">chunk absolute X position</param>
	/// <param name="z">chunk absolute Z position</param>
	/// <param name="sectorOffset">sector offset</param>
	/// <param name="sectorLength">sector length</param>
    private void SetLocationInfo(int x, int z, short sectorOffset, byte sectorLength) {
		long offset = this.ChunkOffset(x, z);
		Int16ToBytes(sectorOffset, out this.m_locationBytes[offset], out this.m_locationBytes[offset + 1]);
		this.m_locationBytes [offset + 3] = sectorLength;
    }
	/// <summary>
	/// Reads the output data of cX and cZ to a target Stream.
	/// </summary>
	/// <param name="cX">chunk absolute X Position.</param>
	/// <param name="cZ">chunk absolute Z Position.</param>
	/// <param name="_targetStream">Target Stream.</param>
	public void ReadData(int cX, int cZ, Stream _targetStream) {
		short sectorOffset;
		byte sectorLength;
		this.GetLocationInfo(cX, cZ, out sectorOffset, out sectorLength);
		lock (this.m_fileStream) {
			byte[] contentLengthBytes = new byte[4];
			// Sector numbers count from the file start, but each record sits 4 bytes further in,
			// because the header is 4 bytes longer than two sectors.
			int offset = sectorOffset * kSectorSize + 4;
			this.m_fileStream.Seek(offset, SeekOrigin.Begin);
			int numOfBytes = this.m_fileStream.Read(contentLengthBytes, 0, contentLengthBytes.Length);
			// The compression byte is read only to step past it.
			byte compression = (byte)this.m_fileStream.ReadByte();
            var length = BitConverter.ToInt32(contentLengthBytes, 0);
			// The lock is held through the copy because the seek position is shared by every
			// caller.
			Utils.StreamCopy(this.m_fileStream, _targetStream, length, this.m_tempData, true);
		}
	}
	/// <summary>
	/// Writes the data.
	/// </summary>
	/// <param name="_cX">chunk absolute X position.</param>
	/// <param name="_cZ">chunk absolute Z position.</param>
	/// <param name="_dataLength">data length.</param>
	/// <param name="_compression">Compression</param>
	/// <param name="_data">chunk data.</param>
	public void WriteData(int _cX, int _cZ, int _dataLength, byte _compression, byte[] _data, bool _saveHeaderToFile) {
		byte[] auxBytes = new byte[4];
		short sectorOffset = 0;
		byte sectorLength = 0;
		int chunkTimestamp = DateToTimestamp (DateTime.Now);

		lock (this.m_fileStream) {
			int i = (int)this.m_fileStream.Seek(0, SeekOrigin.Begin);
			this.m_fileStream.ReadByte();
			GetLocationInfo(_cX, _cZ, out sectorOffset, out sectorLength);
			// Sector k starts at byte k * 4096 + 4 (past the 4-byte prefix), so the tables fill
			// sectors 0 and 1 and the first free sector of a fresh 8196-byte file is 2.
			short endSector = (short)Math.Ceiling((this.m_fileStream.Length - 4) / (double)kSectorSize);
			// if no sector offset is available, create one
			if (sectorOffset == 0) {
				// Offset 0 means the chunk is absent, so it is appended.
				sectorOffset = endSector;
			}
			// The record is the 4-byte length, the compression byte and the data: 5000 bytes of
			// data need 2 sectors. The count is stored in a single byte of the location entry.
			byte sectorsNeeded = (byte)Math.Ceiling((_dataLength + 5) / (decimal)kSectorSize);

			// The chunk stays in its old sectors, and the recorded length shrinks to what is
			// needed now.
			if (sectorsNeeded <= sectorLength) {// if less or equal sectors needed than before, use the same sectors
				SetLocationInfo(_cX, _cZ, sectorOffset, sectorsNeeded);
				SetTimestampInfo(_cX, _cZ, chunkTimestamp);
				i = (int)this.m_fileStream.Seek(sectorOffset * kSectorSize + 4, SeekOrigin.Begin);
			}
			else if (sectorOffset + sectorLength == endSector) { // if the chunk is the last chunk of the file, we can overwrite the file with the larger file, no need to set new location
				SetLocationInfo(_cX, _cZ, sectorOffset, sectorsNeeded);
				SetTimestampInfo(_cX, _cZ, chunkTimestamp);
				i = (int)this.m_fileStream.Seek(sectorOffset * kSectorSize + 4, SeekOrigin.Begin);
			} 
			else { // if the chunk is in the middle, it needs to get deleted and rewritten at the end of the file
				SetLocationInfo(_cX, _cZ, endSector, sectorsNeeded); // set new sector offset to end of file, overwrite wasted space
				SetTimestampInfo(_cX, _cZ, chunkTimestamp);
				i = (int)this.m_fileStream.Seek(endSector * kSectorSize + 4, SeekOrigin.Begin); // seek to last sector
			}
			// write the chunk content bytes
			auxBytes = BitConverter.GetBytes(_dataLength);
			this.m_fileStream.Write(auxBytes, 0, auxBytes.Length);
			this.m_fileStream.WriteByte(0);
			this.m_fileStream.Write(_data, 0, _dataLength);

			// fill the chunk with zeroes
			for(int j = _dataLength + 5; j < (sectorsNeeded * kSectorSize); j++) {
				this.m_fileStream.WriteByte(0);
			}
		}
		// This runs outside the stream lock because SaveHeaderData takes that lock itself.
		if (_saveHeaderToFile)
			this.SaveHeaderData();
	}
	/// <summary>
	/// Removes a chunk (sets offset and length in the static header to 0)
	/// This function does *NOT* clear the chunk data, this is done only when when the chunk is overwritten
	/// This function does *NOT* save the change to file, instead its saved when SaveHeaderData is called
	/// </summary>
	/// <param name="cX">chunk absolute X position.</param>
	/// <param name="cZ">chunk absolute Z position.</param>
	public void RemoveChunk(int cX, int cZ) {
		this.SetLocationInfo(cX, cZ, 0, 0);
	}
	/// <summary>
	/// Returns the offset of the data inside the file for a chunk.
	/// </summary>
	/// <param name="x">chunk absolute X position</param>
	/// <param name="z">chunk absolute Z position</param>
	private long ChunkOffset(int x, int z) {
		// C# % keeps the sign of x, so the branches below fold negative coordinates into 0..31.
		// Values already in 0..31 come back unchanged, which lets callers pass either local or
		// absolute coordinates.
		int xOffset = (x % 32);
		int zOffset = (z % 32);
		if (x < 0)
			xOffset = 31 - Math.Abs(xOffset);

		if (z < 0)
			zOffset = 31 - Math.Abs(zOffset);
		// Each entry is 4 bytes, and 32 * 32 entries fill one 4096-byte table. Example: x=5, z=2
		// gives 4 * (5 + 64) = 276.
		return 4 * (xOffset + (zOffset * 32));
	}
	/// <summary>
	/// Convert bytes to Int16
	/// </summary>
    private short BytesToInt16(short b0, short b1) {
		short result;
		// Example: b0=0x03, b1=0x01 gives 259.
		int toConvert = (b1 << 8) + b0;

		try {
			result = Convert.ToInt16(toConvert);
		} catch {
			result = 0;
		}
		return result;
    }
	/// <summary>
	/// Convert Int16 to bytes.
	/// </summary>
	private void Int16ToBytes(short val, out byte b0, out byte b1) {
		b1 = (byte)(val >> 8);
		b0 = (byte)(val & 0xFF);
	}
	/// <summary>
	/// This function is to convert a timestamp to a date
	/// </summary>
	/// <param name="timestamp">Timestamp</param>
	/// <returns>Returns a DateTime timestamp</returns>
	public static DateTime TimestampToDate(int timestamp) {
		// Timestamps are whole seconds counted from a fixed origin and stored as an int.
		DateTime origin = new DateTime(2013, 01, 01, 00, 00, 00, 00);
		return origin.AddSeconds(timestamp);
	}
	/// <summary>
	/// This function is to convert a date to a timestamp
	/// </summary>
	/// <param name="date">Date and time you want to convert to a timestamp</param>
	/// <returns>Returns an int timestamp</returns>
	public static int DateToTimestamp(DateTime date) {
		DateTime origin = new DateTime(2013, 01, 01, 00, 00, 00, 00);
		// The date is converted to UTC before subtracting, and Floor drops any fractional second.
		return (int)Math.Floor((date.ToUniversalTime() - origin).TotalSeconds);
	}
}
