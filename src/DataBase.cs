/*
 * Keeps a record as a single file at databasePath + databaseName. Callers append values through
 * the put or write methods into an in-memory JavaReader buffer, and storeRec then writes that
 * whole buffer to the file. With setAntiCrack(true), storeRec appends a 16-byte hash, isLegal
 * checks it on read, and getCrackedRec and getCrackedInputStream strip it when the check passes.
 * The base directory is a static shared by all instances and is set by the two-argument
 * constructor. Every read goes straight to the file rather than the buffer.
 */
using System;
using System.IO;
using UnityEngine;
public class DataBase
{
    /// <summary>
    /// databaseName is appended to this directory with no separator between them, so any separator
    /// has to be part of the path argument.
    /// </summary>
    private string databasePath;
    private string databaseName;
    private static String applicationpath;

    /// <summary>
    /// This constructor sets no path and no buffer. Only the two-argument form prepares an instance
    /// for reading or writing.
    /// </summary>
    public DataBase()
    {

    }

    public DataBase(String path, String name)
    {

        // The static must be set before the next line, because AssetbundleBaseURL returns it.
        // Swapped, the first instance would build its path without the base directory.
        applicationpath = Statics.applicationpath;
        databasePath = AssetbundleBaseURL + path;
        if (Statics.isDebug && Statics.isPrint)
        {
            Debug.Log("databasePath" + databasePath);
        }
        databaseName = name;
        // Each instance starts with fresh empty streams, so writes collect here until storeRec
        // copies them out.
        dou = new JavaReader();
        dou.setBinaryReader(new BinaryReader(new MemoryStream()));
        dou.setBinaryWriter(new BinaryWriter(new MemoryStream()));
    }
    public static String AssetbundleBaseURL { get { return applicationpath; } }

    private JavaReader dou;

    /// <summary>
    /// This flag decides whether storeRec writes a hash trailer and whether isLegal and the cracked
    /// readers expect one.
    /// </summary>
    private bool anti;

    public void setAntiCrack(bool anti)
    {

        this.anti = anti;
    }


    public void putInt(int i)
    {
        try
        {
            dou.writeInt(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putLong(long l)
    {
        try
        {
            dou.writeLong(l);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putFloat(float i)
    {
        try
        {
            dou.writeFloat(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    /// <summary>
    /// The cast keeps only the low 16 bits, so 70000 is stored as 4464 (70000 − 65536).
    /// </summary>
    public void putShort(int i)
    {
        try
        {
            dou.writeShort((short)i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putShort(short i)
    {
        try
        {
            dou.writeShort(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putChar(char c)
    {
        try
        {
            dou.writeChar(c);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void putByte(Byte i)
    {
        try
        {
            dou.writeByte(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putByte(short i)
    {
        try
        {
            dou.writeByte((byte)i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    /// <summary>
    /// The cast keeps only the low 8 bits, so 300 is written as 44.
    /// </summary>
    public void putByte(int i)
    {
        try
        {
            dou.writeByte((byte)i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putBool(bool b)
    {
        try
        {
            dou.writeBoolean(b);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void putUTF(String str)
    {
        try
        {
            dou.writeUTF(str);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    /// <summary>
    /// Unlike the other put methods, this one catches any Exception, not only IOException.
    /// </summary>
    public void putByteArray(byte[] data)
    {
        try
        {
            dou.write(data);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }



    /// <summary>
    /// Writing replaces nothing in the buffer, so a second storeRec writes the earlier data again,
    /// followed by whatever was added since.
    /// </summary>
    public void storeRec()
    {
        try
        {
            dou.flush();
            if (anti)
            {
                // The hash is taken over dou.toString() and written after the data. That places it
                // in the final 16 bytes, where isLegal and the cracked readers look for it.
                Byte[] md5 = CatMD5.getMD5(dou.toString());
                dou.write(md5);
            }
            dou.flush();
            byte[] bytes = dou.toByteArray();

            string path = databasePath + databaseName;

            // Any exception from creating or writing the file is caught below and logged with the
            // target path. Nothing is thrown to the caller.
            FileHandler temp = new FileHandler(path);
            if (!temp.exist())
            {
                temp.create();
            }
            temp.write(bytes);

        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
            UnityEngine.Debug.Log("cat-engineDatabase store to " + databasePath
                                  + databaseName + " failed!");
        }
    }



    /// <summary>
    /// Only the file is removed, and the in-memory buffer keeps its contents.
    /// </summary>
    public void delete()
    {
        System.IO.FileInfo temp = new System.IO.FileInfo(databasePath + databaseName);
        if (temp.Exists)
        {
            temp.Delete();
        }
    }

    /// <summary>
    /// The file is read fresh on every call. A missing file is created first, so even a read leaves
    /// a file behind.
    /// </summary>
    public byte[] getRec()
    {
        byte[] tb = null;

        FileHandler temp = new FileHandler((databasePath + databaseName));

        if (!temp.exist())
        {
            temp.create();
        }
        tb = temp.getData();
        return tb;
    }
    /// <summary>
    /// If the record passes isLegal, the trailing 16-byte hash (there only with anti on) is cut off.
    /// If it fails, the whole file comes back unchanged, so callers get data either way.
    /// </summary>
    public byte[] getCrackedRec()
    {
        if (isLegal())
        {
            byte[] tb = getRec();
            if (tb == null)
                return null;
            byte[] temp = new byte[tb.Length - (anti ? 16 : 0)];
            Array.Copy(tb, 0, temp, 0, temp.Length);
            return temp;
        }
        else
        {
            return getRec();
        }
    }

    /// <summary>
    /// With anti on, the file is split into data and a 16-byte tail, so a 40-byte file gives 24
    /// data bytes and 16 hash bytes. A file under 16 bytes asks for a negative array size, which
    /// throws and ends in false. With anti off, the method returns true without reading the file.
    /// </summary>
    public bool isLegal()
    {
        if (anti)
        {
            byte[] rec = getRec();
            if (rec == null)
            {
                return false;
            }
            try
            {
                JavaReader din = new JavaReader();
                din.setBinaryReader(new BinaryReader(new MemoryStream(rec)));
                byte[] data = new byte[din.available() - 16];
                byte[] md5 = new byte[16];
                data = din.read(data, 0, data.Length);
                md5 = din.read(md5, 0, md5.Length);
                // The data bytes are decoded as UTF-8 text, because getMD5 takes a string.
                String dataStr = System.Text.Encoding.UTF8.GetString(data);
                byte[] md = CatMD5.getMD5(dataStr);
                // The first mismatching byte returns false at once. True comes back only when
                // every hash byte matches.
                for (int i = 0; i < md.Length; i++)
                {
                    if (md[i] != md5[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log(ex.StackTrace);
                return false;
            }
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// Runs the same tail check on a given array, whatever any instance's anti flag says. A null
    /// array returns false.
    /// </summary>
    public static bool isLegal(byte[] rec)
    {

        if (rec != null)
        {
            try
            {
                JavaReader din = new JavaReader();
                din.setBinaryReader(new BinaryReader(new MemoryStream(rec)));
                byte[] data = new byte[din.available() - 16];
                byte[] md5 = new byte[16];

                data = din.read(data, 0, data.Length);
                md5 = din.read(md5, 0, md5.Length);
                String dataStr = System.Text.Encoding.UTF8.GetString(data);
                byte[] md = CatMD5.getMD5(dataStr);
                for (int i = 0; i < md.Length; i++)
                {
                    if (md[i] != md5[i])
                    {
                        return false;
                    }
                }
                return true;

            }
            catch (Exception ex)
            {

                UnityEngine.Debug.Log(ex.StackTrace);
                return false;
            }

        }
        return false;
    }
    /// <summary>
    /// Works like getCrackedRec but wraps the bytes in a reader. When the check fails, the reader
    /// covers the whole file, tail included.
    /// </summary>
    public JavaReader getCrackedInputStream()
    {
        if (isLegal())
        {
            byte[] tb = getRec();
            if (tb == null)
                return null;
            else
            {
                byte[] temp = new byte[tb.Length - (anti ? 16 : 0)];
                Array.Copy(tb, 0, temp, 0, temp.Length);
                JavaReader din = new JavaReader();
                din.setBinaryReader(new BinaryReader(new MemoryStream(temp)));
                return din;
            }
        }
        else
        {
            byte[] tb = getRec();
            JavaReader din = new JavaReader();
            din.setBinaryReader(new BinaryReader(new MemoryStream(tb)));
            return din;
        }
    }
    /// <summary>
    /// Gives the whole file, any hash tail included, without running the check.
    /// </summary>
    public JavaReader getDataInputStream()
    {
        byte[] tb = getRec();
        if (tb == null)
            return null;
        else
        {
            JavaReader din = new JavaReader();
            din.setBinaryReader(new BinaryReader(new MemoryStream(tb)));
            return din;
        }
    }

    /// <summary>
    /// This only checks for the file and, unlike getRec, never creates it.
    /// </summary>
    public bool exists()
    {
        System.IO.FileInfo file = new System.IO.FileInfo(databasePath + databaseName);
        return file.Exists;
    }
    public void mk()
    {
        
    }

    /// <summary>
    /// The write methods append to the same buffer as their put counterparts, so the two families
    /// can be mixed and values land in call order.
    /// </summary>
    public void writeBoolean(bool b)
    {
        try
        {
            dou.writeBoolean(b);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeByte(byte i)
    {
        try
        {
            dou.writeByte(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }

    }
    /// <summary>
    /// The same 8-bit truncation as putByte(int) applies here, so 300 becomes 44.
    /// </summary>
    public void writeByte(int i)
    {
        try
        {
            dou.writeByte((byte)i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeByte(short i)
    {
        try
        {
            dou.writeByte((byte)i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeChar(char c)
    {
        try
        {
            dou.writeChar(c);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeFloat(float i)
    {
        try
        {
            dou.writeFloat(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeInt(int i)
    {
        try
        {
            dou.writeInt(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeLong(long l)
    {
        try
        {
            dou.writeLong(l);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    /// <summary>
    /// The same 16-bit truncation as putShort(int) applies here, so 70000 becomes 4464.
    /// </summary>
    public void writeShort(int i)
    {
        try
        {
            dou.writeShort((short)i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    public void writeShort(short i)
    {
        try
        {
            dou.writeShort(i);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }

    public void writeUTF(String str)
    {
        try
        {
            dou.writeUTF(str);
        }
        catch (IOException ex)
        {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
}
