using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

/// <summary>
/// Base of the saved beans: writes and reads the bean's public instance fields in declaration
/// order through JavaReader. ints, longs, floats and bools are written as they are; every other
/// value (string, AntiCrackNum, AntiCrackNumF, array, List, nested bean) starts with a bool that
/// says whether it is there, so null reads back as null. Arrays and Lists then hold an int count
/// and the elements, a nested bean its own fields.
/// </summary>
public class SerializableBean
{
	public byte[] getData()
	{
		JavaReader w = new JavaReader();
		w.setBinaryWriter(new BinaryWriter(new MemoryStream()));
		writeFields(w, GetType(), this);
		return w.toByteArray();
	}

	public void read(byte[] b)
	{
		JavaReader r = new JavaReader();
		r.setBinaryReader(new BinaryReader(new MemoryStream(b)));
		read(r);
	}

	/// <summary>
	/// Stops quietly where older, shorter data ends: the fields after it keep their values.
	/// </summary>
	public void read(JavaReader r)
	{
		try
		{
			readFields(r, GetType(), this);
		}
		catch (EndOfStreamException)
		{
		}
	}

	private static FieldInfo[] fields(Type t)
	{
		return t.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
	}

	private static Type elementType(Type t)
	{
		return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
	}

	private static void writeFields(JavaReader w, Type t, object bean)
	{
		foreach (FieldInfo f in fields(t))
		{
			writeValue(w, f.FieldType, f.GetValue(bean));
		}
	}

	private static void readFields(JavaReader r, Type t, object bean)
	{
		foreach (FieldInfo f in fields(t))
		{
			f.SetValue(bean, readValue(r, f.FieldType));
		}
	}

	private static void writeValue(JavaReader w, Type t, object v)
	{
		if (t == typeof(int))
		{
			w.writeInt((int)v);
		}
		else if (t == typeof(long))
		{
			w.writeLong((long)v);
		}
		else if (t == typeof(float))
		{
			w.writeFloat((float)v);
		}
		else if (t == typeof(bool))
		{
			w.writeBoolean((bool)v);
		}
		else
		{
			w.writeBoolean(v != null);
			if (v == null)
			{
				return;
			}
			if (t == typeof(string))
			{
				w.writeUTF((string)v);
			}
			else if (t == typeof(AntiCrackNum))
			{
				w.writeInt(((AntiCrackNum)v).getValue());
			}
			else if (t == typeof(AntiCrackNumF))
			{
				w.writeFloat(((AntiCrackNumF)v).getValue());
			}
			else if (v is IList list)
			{
				w.writeInt(list.Count);
				foreach (object o in list)
				{
					writeValue(w, elementType(t), o);
				}
			}
			else
			{
				writeFields(w, t, v);
			}
		}
	}

	private static object readValue(JavaReader r, Type t)
	{
		if (t == typeof(int))
		{
			return r.readInt();
		}
		if (t == typeof(long))
		{
			return r.readLong();
		}
		if (t == typeof(float))
		{
			return r.readFloat();
		}
		if (t == typeof(bool))
		{
			return r.readBoolean();
		}
		if (!r.readBoolean())
		{
			return null;
		}
		if (t == typeof(string))
		{
			return r.readUTF();
		}
		if (t == typeof(AntiCrackNum))
		{
			return new AntiCrackNum(r.readInt());
		}
		if (t == typeof(AntiCrackNumF))
		{
			return new AntiCrackNumF(r.readFloat());
		}
		if (typeof(IList).IsAssignableFrom(t))
		{
			int n = r.readInt();
			IList list = t.IsArray ? Array.CreateInstance(elementType(t), n) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < n; i++)
			{
				object o = readValue(r, elementType(t));
				if (t.IsArray)
				{
					list[i] = o;
				}
				else
				{
					list.Add(o);
				}
			}
			return list;
		}
		object bean = Activator.CreateInstance(t);
		readFields(r, t, bean);
		return bean;
	}
}
