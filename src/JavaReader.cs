using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Java-style DataInputStream/DataOutputStream over a BinaryReader or BinaryWriter: big-endian
/// numbers, strings as a 2-byte length and modified UTF-8.
/// </summary>
public class JavaReader
{
	private BinaryReader reader;
	private BinaryWriter writer;

	public void setBinaryReader(BinaryReader r)
	{
		reader = r;
	}

	public void setBinaryWriter(BinaryWriter w)
	{
		writer = w;
	}

	/// <summary>
	/// The bytes left to read.
	/// </summary>
	public int available()
	{
		return (int)(reader.BaseStream.Length - reader.BaseStream.Position);
	}

	private byte[] readExact(int n)
	{
		byte[] b = reader.ReadBytes(n);
		if (b.Length < n)
		{
			throw new EndOfStreamException();
		}
		return b;
	}

	private byte[] readBytes(int n)
	{
		byte[] b = readExact(n);
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(b);
		}
		return b;
	}

	/// <summary>
	/// Signed, as Java's readByte.
	/// </summary>
	public int readByte()
	{
		return (sbyte)reader.ReadByte();
	}

	public bool readBoolean()
	{
		return reader.ReadByte() != 0;
	}

	public int readInt()
	{
		return BitConverter.ToInt32(readBytes(4), 0);
	}

	public long readLong()
	{
		return BitConverter.ToInt64(readBytes(8), 0);
	}

	public float readFloat()
	{
		return BitConverter.ToSingle(readBytes(4), 0);
	}

	/// <summary>
	/// Modified UTF-8: one to three bytes a UTF-16 unit, NUL as two bytes.
	/// </summary>
	public string readUTF()
	{
		byte[] len = readBytes(2);
		byte[] b = readExact(BitConverter.ToUInt16(len, 0));
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < b.Length; i++)
		{
			int c = b[i];
			if (c >= 0xE0)
			{
				c = ((c & 0x0F) << 12) | ((b[i + 1] & 0x3F) << 6) | (b[i + 2] & 0x3F);
				i += 2;
			}
			else if (c >= 0xC0)
			{
				c = ((c & 0x1F) << 6) | (b[i + 1] & 0x3F);
				i++;
			}
			sb.Append((char)c);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Fills b from off with up to len bytes and returns it.
	/// </summary>
	public byte[] read(byte[] b, int off, int len)
	{
		reader.Read(b, off, len);
		return b;
	}

	public void write(byte[] b)
	{
		writer.Write(b);
	}

	private void writeBytes(byte[] b)
	{
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(b);
		}
		writer.Write(b);
	}

	public void writeBoolean(bool v)
	{
		writer.Write((byte)(v ? 1 : 0));
	}

	public void writeByte(byte v)
	{
		writer.Write(v);
	}

	public void writeChar(char v)
	{
		writeShort((short)v);
	}

	public void writeShort(short v)
	{
		writeBytes(BitConverter.GetBytes(v));
	}

	public void writeInt(int v)
	{
		writeBytes(BitConverter.GetBytes(v));
	}

	public void writeLong(long v)
	{
		writeBytes(BitConverter.GetBytes(v));
	}

	public void writeFloat(float v)
	{
		writeBytes(BitConverter.GetBytes(v));
	}

	public void writeUTF(string v)
	{
		List<byte> b = new List<byte>();
		foreach (char c in v)
		{
			if (c >= 1 && c <= 0x7F)
			{
				b.Add((byte)c);
			}
			else if (c <= 0x7FF)
			{
				b.Add((byte)(0xC0 | (c >> 6)));
				b.Add((byte)(0x80 | (c & 0x3F)));
			}
			else
			{
				b.Add((byte)(0xE0 | (c >> 12)));
				b.Add((byte)(0x80 | ((c >> 6) & 0x3F)));
				b.Add((byte)(0x80 | (c & 0x3F)));
			}
		}
		if (b.Count > 65535)
		{
			throw new IOException("encoded string too long: " + b.Count + " bytes");
		}
		writeShort((short)b.Count);
		write(b.ToArray());
	}

	/// <summary>
	/// The bytes written so far.
	/// </summary>
	public byte[] toByteArray()
	{
		writer.Flush();
		return ((MemoryStream)writer.BaseStream).ToArray();
	}

	/// <summary>
	/// The bytes written so far, decoded as UTF-8.
	/// </summary>
	public string toString()
	{
		return Encoding.UTF8.GetString(toByteArray());
	}

	public void flush()
	{
		writer.Flush();
	}

	public void close()
	{
		if (reader != null)
		{
			reader.Close();
		}
		if (writer != null)
		{
			writer.Close();
		}
	}

	/// <summary>
	/// Reads a definition table into datas: an int field count, one type byte a field (not kept),
	/// an int row count, then the rows through readRow. A missing or short file is logged, and the
	/// rows read so far stay.
	/// </summary>
	public static List<T> readTable<T>(JavaReader din, List<T> datas, Func<JavaReader, T> readRow)
	{
		try
		{
			int fieldCount = din.readInt();
			for (int i = 0; i < fieldCount; i++)
			{
				din.readByte();
			}
			int count = din.readInt();
			for (int l = 0; l < count; l++)
			{
				datas.Add(readRow(din));
			}
			din.close();
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log(ex.StackTrace);
		}
		return datas;
	}
}
