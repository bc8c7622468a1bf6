using System.IO;

/// <summary>
/// Java-style DataInputStream/DataOutputStream over a BinaryReader or BinaryWriter.
/// </summary>
public class JavaReader
{
	private BinaryReader reader;

	public void setBinaryReader(BinaryReader r)
	{
		reader = r;
	}

	public void setBinaryWriter(BinaryWriter w)
	{
		throw new System.NotImplementedException();
	}

	public int available()
	{
		return (int)(reader.BaseStream.Length - reader.BaseStream.Position);
	}

	public int readByte()
	{
		throw new System.NotImplementedException();
	}

	public int readInt()
	{
		throw new System.NotImplementedException();
	}

	public float readFloat()
	{
		throw new System.NotImplementedException();
	}

	public string readUTF()
	{
		throw new System.NotImplementedException();
	}

	public byte[] read(byte[] b, int off, int len)
	{
		throw new System.NotImplementedException();
	}

	public void write(byte[] b)
	{
		throw new System.NotImplementedException();
	}

	public void writeBoolean(bool v)
	{
		throw new System.NotImplementedException();
	}

	public void writeByte(byte v)
	{
		throw new System.NotImplementedException();
	}

	public void writeChar(char v)
	{
		throw new System.NotImplementedException();
	}

	public void writeShort(short v)
	{
		throw new System.NotImplementedException();
	}

	public void writeInt(int v)
	{
		throw new System.NotImplementedException();
	}

	public void writeLong(long v)
	{
		throw new System.NotImplementedException();
	}

	public void writeFloat(float v)
	{
		throw new System.NotImplementedException();
	}

	public void writeUTF(string v)
	{
		throw new System.NotImplementedException();
	}

	public byte[] toByteArray()
	{
		throw new System.NotImplementedException();
	}

	public string toString()
	{
		throw new System.NotImplementedException();
	}

	public void flush()
	{
		throw new System.NotImplementedException();
	}

	public void close()
	{
		throw new System.NotImplementedException();
	}
}
