/*
 * Encodes and decodes a message body by walking the field names its setSequnce registers, building
 * a fresh sequence on each call. Each name is looked up by reflection, and its value is handled by
 * the field's declared type. Object arrays recurse into one nested body per element. On Read,
 * array elements are created from the class name given to addObjectArray, then filled in turn. The
 * server-side arguments of add and addString are dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// The sequence of a message body, as its setSequnce lists it, and the codec that writes and reads
/// the body by it, big-endian. A field is found by name and its width comes from its declared type
/// (byte 1, short 2, int 4, long 8, float 4); a string is a uint16 byte length and UTF-8; an object
/// array is as many elements as the count field read before it says.
/// </summary>
public class ProtocolSequence
{
	/// <summary>
	/// A registered field. A non-null elementClass marks an object array, and countField names the
	/// field that holds its length.
	/// </summary>
	private class Item
	{
		public string name;
		public string elementClass;
		public string countField;
	}

	/// <summary>
	/// NonPublic is needed because bodies keep their wire fields private, as monsterNo is.
	/// </summary>
	private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	private readonly List<Item> items = new List<Item> ();

	/// <summary>The second argument is read by the server only.</summary>
	public void add (string name, long serverValue)
	{
		items.Add (new Item { name = name });
	}

	public void addString (string name, string serverType, int serverValue)
	{
		items.Add (new Item { name = name });
	}

	public void addObjectArray (string name, string elementClass, string countField)
	{
		items.Add (new Item { name = name, elementClass = elementClass, countField = countField });
	}

	private static ProtocolSequence Of (MessageBody body)
	{
		ProtocolSequence ps = new ProtocolSequence ();
		body.setSequnce (ps);
		return ps;
	}

	/// <summary>
	/// Searches each class level with DeclaredOnly, so private fields declared on a base class are
	/// found too. An unknown name throws MissingFieldException.
	/// </summary>
	private static FieldInfo Field (object body, string name)
	{
		for (Type t = body.GetType (); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField (name, FIELDS | BindingFlags.DeclaredOnly);
			if (f != null) {
				return f;
			}
		}
		throw new MissingFieldException (body.GetType ().Name, name);
	}

	/// <summary>
	/// A null body, as a bodyless NetUtils.Send passes, yields an empty array.
	/// </summary>
	public static byte[] Encode (MessageBody body)
	{
		MemoryStream stream = new MemoryStream ();
		if (body != null) {
			Write (body, stream);
		}
		return stream.ToArray ();
	}

	public static void Write (MessageBody body, Stream stream)
	{
		foreach (Item item in Of (body).items) {
			FieldInfo f = Field (body, item.name);
			object value = f.GetValue (body);
			if (item.elementClass != null) {
				if (value != null) {
					// Only the elements are written. Their number travels in the count field,
					// which has to be listed in the sequence on its own.
					foreach (object element in (IEnumerable<object>)value) {
						Write ((MessageBody)element, stream);
					}
				}
			} else if (f.FieldType == typeof(string)) {
				// A null string is written as a zero length with no bytes.
				byte[] text = Encoding.UTF8.GetBytes ((string)value ?? "");
				Put (stream, text.Length, 2);
				stream.Write (text, 0, text.Length);
			} else if (f.FieldType == typeof(float)) {
				Put (stream, BitConverter.SingleToInt32Bits ((float)value), 4);
			} else {
				Put (stream, Convert.ToInt64 (value), Width (f.FieldType));
			}
		}
	}

	public static void Read (MessageBody body, Stream stream)
	{
		foreach (Item item in Of (body).items) {
			FieldInfo f = Field (body, item.name);
			if (item.elementClass != null) {
				// The count is read from a field the body already holds, so setSequnce must list
				// the count field before its array.
				int count = Convert.ToInt32 (Field (body, item.countField).GetValue (body));
				Type type = ElementType (item.elementClass);
				List<object> list = new List<object> ();
				for (int i = 0; i < count; i++) {
					// Needs a public parameterless constructor on the element class.
					MessageBody element = (MessageBody)Activator.CreateInstance (type);
					Read (element, stream);
					list.Add (element);
				}
				f.SetValue (body, list);
			} else if (f.FieldType == typeof(string)) {
				byte[] text = Take (stream, (int)Get (stream, 2));
				f.SetValue (body, Encoding.UTF8.GetString (text));
			} else if (f.FieldType == typeof(float)) {
				f.SetValue (body, BitConverter.Int32BitsToSingle ((int)Get (stream, 4)));
			} else {
				int width = Width (f.FieldType);
				long value = Get (stream, width);
				// For example, the bytes FF FE for a short read as 65534; shifting left 48 and
				// back right 48 gives -2. A byte stays 0..255, and a long fills all 64 bits.
				if (width == 2 || width == 4) {
					// short and int are signed: extend from the field's own width.
					value = value << (64 - 8 * width) >> (64 - 8 * width);
				}
				f.SetValue (body, Convert.ChangeType (value, f.FieldType));
			}
		}
	}

	/// <summary>
	/// Tries the full type name first, then the first type in the assembly whose simple name
	/// matches.
	/// </summary>
	private static Type ElementType (string name)
	{
		Type type = typeof(MessageBody).Assembly.GetType (name);
		if (type == null) {
			foreach (Type t in typeof(MessageBody).Assembly.GetTypes ()) {
				if (t.Name == name) {
					return t;
				}
			}
			throw new TypeLoadException (name);
		}
		return type;
	}

	private static int Width (Type type)
	{
		// Every type not listed here, int included, takes four bytes.
		if (type == typeof(byte) || type == typeof(sbyte)) {
			return 1;
		}
		if (type == typeof(short)) {
			return 2;
		}
		if (type == typeof(long)) {
			return 8;
		}
		return 4;
	}

	private static void Put (Stream stream, long value, int width)
	{
		// Writes the most significant byte first. For example, 258 at width 2 becomes 01 02; bits
		// above the width are dropped.
		for (int i = width - 1; i >= 0; i--) {
			stream.WriteByte ((byte)(value >> (8 * i)));
		}
	}

	private static long Get (Stream stream, int width)
	{
		long value = 0;
		foreach (byte b in Take (stream, width)) {
			value = (value << 8) | b;
		}
		return value;
	}

	private static byte[] Take (Stream stream, int count)
	{
		byte[] bytes = new byte[count];
		int read = 0;
		// Stream.Read may return fewer bytes than asked, so it loops. A zero return means the
		// stream ended early.
		while (read < count) {
			int n = stream.Read (bytes, read, count - read);
			if (n <= 0) {
				throw new EndOfStreamException ();
			}
			read += n;
		}
		return bytes;
	}
}
