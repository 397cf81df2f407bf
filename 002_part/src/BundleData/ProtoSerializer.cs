/*
 * Encodes ten data types to the protocol buffers wire format and decodes them back, as a
 * hand-written protobuf-net TypeModel. GetKeyImpl turns a runtime type into its index in
 * knownTypes. Serialize and Deserialize then switch on that index and cast to the concrete type,
 * so compile-time overload resolution picks the matching private Write or Read. The table types
 * nest their element types as length-delimited sub-messages, so Write and Read recurse through
 * paired StartSubItem and EndSubItem calls. Unrecognised fields are kept as extension data on read
 * and appended again on write, so every class type handled here must implement IExtensible.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using System;
namespace BundleData; // BundleType here is BundleData.BundleType, not the global BundleType of 003_Msdk

/// <summary>
/// Each type in knownTypes is handled by its own Write and Read pair below. The field numbers and
/// wire types in those pairs define the binary format, so changing either makes data already
/// written unreadable or misread.
/// </summary>
public sealed class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// The position of each type in this array is its key. GetKeyImpl returns the index, and the
    /// switches in Serialize and Deserialize dispatch on the same numbers. Inserting, removing or
    /// reordering an entry means renumbering both switches to match.
    /// </summary>
    private static readonly Type[] knownTypes = new Type[]
    {
        typeof(global::AndroidTextureData.AndroidTextureData),
        typeof(global::AndroidTextureData.AndroidTextureDatatable),
        typeof(global::BuildData.AllBundleVersions),
        typeof(global::BuildData.BuildData),
        typeof(global::BuildData.BuildDatatable),
        typeof(global::BuildData.BundleVersion),
        typeof(global::BundleData.AssetData),
        typeof(global::BundleData.BundleData),
        typeof(global::BundleData.BundleDatatable),
        typeof(global::BundleData.BundleType)
    };

    /// <summary>
    /// Array.IndexOf compares Type objects by equality, so only the exact runtime type matches, and
    /// a subclass of BuildData gets -1 rather than 3. Worked example: typeof(BundleData.AssetData)
    /// is at index 6, and both switches send 6 to the AssetData overloads.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        // A type that is not in the array yields -1. That falls to the default branch of both
        // switches, so Serialize writes nothing and Deserialize returns null.
        return System.Array.IndexOf(knownTypes, type);
    }
    /// <summary>
    /// value must be an instance of the type at index key in knownTypes; otherwise the cast throws
    /// InvalidCastException.
    /// </summary>
    protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
    {
        // The cast in each case, not the runtime type of value, decides which private Write runs,
        // because the overload is chosen at compile time from the cast's static type. For example,
        // key 5 always reaches the BundleVersion overload.
        switch (key)
        {
            case 0: Write((global::AndroidTextureData.AndroidTextureData)value, dest); break;
            case 1: Write((global::AndroidTextureData.AndroidTextureDatatable)value, dest); break;
            case 2: Write((global::BuildData.AllBundleVersions)value, dest); break;
            case 3: Write((global::BuildData.BuildData)value, dest); break;
            case 4: Write((global::BuildData.BuildDatatable)value, dest); break;
            case 5: Write((global::BuildData.BundleVersion)value, dest); break;
            case 6: Write((global::BundleData.AssetData)value, dest); break;
            case 7: Write((global::BundleData.BundleData)value, dest); break;
            case 8: Write((global::BundleData.BundleDatatable)value, dest); break;
            // Unboxing here needs a boxed BundleType, so a null value throws
            // NullReferenceException before anything is written. Unlike Deserialize, this side has
            // no helper for the null case.
            case 9: Write((global::BundleData.BundleType)value, dest); break;
            // This branch is reached for -1 and for any key above 9. It writes nothing and raises
            // nothing, so the call returns having added no bytes.
            default: break;
        }
    }
    /// <summary>
    /// value is an existing instance to fill in, or null to have Read create one. Scalar fields
    /// present in the data overwrite what the instance held.
    /// </summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        // For class types, every branch returns the instance that the Read overload filled in
        // place or created. When value was not null, that is the same object that was passed in.
        switch (key)
        {
            // A null value casts to a null reference of the target type, which the Read overload
            // treats as a request to create a new instance on the first field it sees.
            case 0: return Read((global::AndroidTextureData.AndroidTextureData)value, source);
            case 1: return Read((global::AndroidTextureData.AndroidTextureDatatable)value, source);
            case 2: return Read((global::BuildData.AllBundleVersions)value, source);
            case 3: return Read((global::BuildData.BuildData)value, source);
            case 4: return Read((global::BuildData.BuildDatatable)value, source);
            case 5: return Read((global::BuildData.BundleVersion)value, source);
            case 6: return Read((global::BundleData.AssetData)value, source);
            case 7: return Read((global::BundleData.BundleData)value, source);
            case 8: return Read((global::BundleData.BundleDatatable)value, source);
            // BundleType is a value type, so casting a null object straight to it would throw. The
            // helper handles the null case before unboxing.
            case 9: return ReadBundleType(value, source);
            // Returning null for an unknown key means no reader bytes are consumed by this method.
            default: return null;
        }
    }
    /// <summary>
    /// Takes the enum boxed as object so that null can be handled before unboxing. Either branch
    /// ends in the same Read, which ignores the value it is given.
    /// </summary>
    internal static object ReadBundleType(object value, global::ProtoBuf.ProtoReader source)
    {
        if (value != null) return Read((global::BundleData.BundleType)value, source);
        return Read(default(global::BundleData.BundleType), source);
    }

    /// <summary>
    /// Emits fields 1 to 4 in ascending order, then any extension data. Both ints go out even at
    /// zero, and the strings are skipped only when null. Worked example: ID 0, Name null,
    /// TextureName "" and Channel 0 write 0x08 0x00, then 0x1A 0x00, then 0x20 0x00, six bytes in
    /// all.
    /// </summary>
    private static void Write(global::AndroidTextureData.AndroidTextureData obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted, and a subclass throws. obj must not be null, because
        // GetType is called on it first.
        if(obj.GetType() != typeof(global::AndroidTextureData.AndroidTextureData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AndroidTextureData.AndroidTextureData), obj.GetType());
        {
            // ID and Channel are written even when zero. Worked example: ID 300 gives header byte
            // 0x08 ((1 << 3) | 0) followed by the varint 0xAC 0x02, three bytes in all.
            int value = obj.ID;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // A negative ID is nonzero in every bit of the sign extension. It is encoded as the
            // full ten-byte varint, so -1 costs eleven bytes including its header.
            global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
        }
        {
            string value = obj.Name;
            // Only null is skipped here. An empty string is still written as header 0x12 with
            // length 0x00, so "" reads back as "".
            if(value != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                // The string goes out as a varint byte count of its UTF-8 form followed by those
                // bytes. For example, "abc" becomes 0x12 0x03 0x61 0x62 0x63.
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.TextureName;
            if(value != null)
            {
                // Field 3 with the String wire type gives the single header byte (3 << 3) | 2 =
                // 0x1A.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.Channel;
            // The header for field 4 as a varint is (4 << 3) | 0 = 0x20, so a Channel of 0 still
            // adds the two bytes 0x20 0x00.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
        }
        // Fields that Read did not recognise are written back after the known ones, so they
        // survive a read-then-write cycle. The cast requires the type to implement
        // ProtoBuf.IExtensible.
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Reads fields until the end of the current message. A field number that appears twice keeps
    /// the last value read.
    /// </summary>
    private static global::AndroidTextureData.AndroidTextureData Read(global::AndroidTextureData.AndroidTextureData obj, global::ProtoBuf.ProtoReader source)
    {
        // num holds the field number of the header just read. The wire type from the same header
        // stays on the reader and governs how the following ReadInt32 or ReadString decodes the
        // value.
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // Each header is dispatched on its own, so field order on the wire does not matter.
            // Data carrying fields 4, 1, 3 produces the same object as data carrying 1, 3, 4.
            switch (num)
            {
                case 1:
                    // The object is created lazily on the first field, so an instance supplied by
                    // the caller is filled in place. NoteObject registers the new instance with
                    // the reader before any field is assigned.
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureData(), source);
                    // ReadInt32 returns the decoded varint as a signed 32-bit value, so the
                    // ten-byte encoding that Write produces for -1 reads back as -1.
                    obj.ID = source.ReadInt32();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureData(), source);
                    // ReadString decodes the length-prefixed UTF-8 bytes. A zero length yields the
                    // empty string, never null, so a null Name only comes from the field being
                    // absent.
                    obj.Name = source.ReadString();
                    break;
                case 3:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureData(), source);
                    obj.TextureName = source.ReadString();
                    break;
                case 4:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureData(), source);
                    obj.Channel = source.ReadInt32();
                    break;
                default:
                    // Extension data must be attached to an instance, so an unrecognised field
                    // also creates the object if none exists yet.
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureData(), source);
                    // An unrecognised field number is stored as extension data rather than
                    // dropped, and the matching Write emits it again.
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        // A message with no fields at all still produces a fresh instance, never null.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureData(), source);
        return obj;
    }

    /// <summary>
    /// Writes the table name as field 1 and each element of tlist as a field 2 sub-message,
    /// recursing into the AndroidTextureData Write. A null element makes the write fail with an
    /// exception, because the nested Write calls GetType on it first.
    /// </summary>
    private static void Write(global::AndroidTextureData.AndroidTextureDatatable obj, global::ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(global::AndroidTextureData.AndroidTextureDatatable)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AndroidTextureData.AndroidTextureDatatable), obj.GetType());
        {
            string value = obj.tname;
            // Both null and the empty string are skipped. An empty tname is therefore absent from
            // the data and reads back as whatever a new instance holds.
            if(value != null && value != "")
            {
                // The header for field 1 with the String wire type is (1 << 3) | 2 = 0x0A.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            var field = obj.tlist;
            // Each element goes out as its own length-delimited field 2 record. A null or empty
            // list writes nothing.
            if (field != null && field.Count > 0)
            foreach (global::AndroidTextureData.AndroidTextureData subItem in field)
            {
                // Field 2 with the String wire type gives header 0x12. The element's encoded
                // fields follow behind a length prefix.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                // StartSubItem reserves the length prefix, and EndSubItem fills it in from the
                // token. The pair must enclose exactly one nested Write, in this order.
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                // Because the element is written recursively, its own extension data is appended
                // inside its sub-message and not after the table's fields.
                Write(subItem, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes tname and the element records. Each element record is handed to the
    /// AndroidTextureData Read, which is bounded to that record's bytes.
    /// </summary>
    private static global::AndroidTextureData.AndroidTextureDatatable Read(global::AndroidTextureData.AndroidTextureDatatable obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureDatatable(), source);
                    // If field 1 occurs more than once, each occurrence overwrites tname, so the
                    // last one wins.
                    obj.tname = source.ReadString();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureDatatable(), source);
                    {
                        var list = obj.tlist;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::AndroidTextureData.AndroidTextureData>();
                        }
                        // Consecutive records with the same field number are read in one pass.
                        // TryReadFieldHeader consumes the next header only when it repeats this
                        // field; otherwise the header is left for the outer loop. Records split by
                        // another field bring the loop back to this case.
                        int field = source.FieldNumber;
                        do
                        {
                            // StartSubItem reads the length prefix and limits the reader to that
                            // many bytes. The nested Read's ReadFieldHeader therefore returns 0 at
                            // the end of the element, instead of running on into the table's next
                            // field.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null makes the nested Read create a new element for every
                            // record.
                            var item = Read((global::AndroidTextureData.AndroidTextureData)null, source);
                            // Returns the reader to the enclosing message's limits, once the
                            // nested Read has stopped at the end of this record.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureDatatable(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AndroidTextureData.AndroidTextureDatatable(), source);
        return obj;
    }

    /// <summary>
    /// The message holds a single repeated field. With no versions and no extension data, an
    /// AllBundleVersions serializes to zero bytes.
    /// </summary>
    private static void Write(global::BuildData.AllBundleVersions obj, global::ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(global::BuildData.AllBundleVersions)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BuildData.AllBundleVersions), obj.GetType());
        {
            var field = obj.bundleVersionList;
            // Same layout as the texture table: one field 1 sub-message per version, and nothing
            // for a null or empty list.
            if (field != null && field.Count > 0)
            foreach (global::BuildData.BundleVersion subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                // Worked example: a BundleVersion with bundlePath "a" and version 3 encodes its
                // fields as 0x0A 0x01 0x61 0x10 0x03. Wrapped here, it becomes 0x0A 0x05 followed
                // by those five bytes.
                Write(subItem, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Field 1 is the only field number this Read recognises. Any other record, field 2 included,
    /// goes to the default branch as extension data.
    /// </summary>
    private static global::BuildData.AllBundleVersions Read(global::BuildData.AllBundleVersions obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.AllBundleVersions(), source);
                    {
                        var list = obj.bundleVersionList;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::BuildData.BundleVersion>();
                        }
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null gives each record a fresh BundleVersion. An empty
                            // record still adds an instance, because the nested Read creates one
                            // even when it sees no fields.
                            var item = Read((global::BuildData.BundleVersion)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.AllBundleVersions(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.AllBundleVersions(), source);
        return obj;
    }

    /// <summary>
    /// Writes fields 1 to 33 in ascending order, then extension data. Field numbers 16 and above
    /// need two-byte headers. For example, Particle at field 20 starts with (20 &lt;&lt; 3) | 2 =
    /// 162, encoded as 0xA2 0x01.
    /// </summary>
    private static void Write(global::BuildData.BuildData obj, global::ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(global::BuildData.BuildData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BuildData.BuildData), obj.GetType());
        {
            // ID is the only BuildData field written unconditionally; every other field below is
            // omitted when it holds its default value.
            int value = obj.ID;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
        }
        {
            string value = obj.Name;
            // Unlike AndroidTextureData.Name, an empty Name is dropped here. The empty string
            // therefore reads back as whatever a new BuildData holds, not necessarily as "".
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.Type;
            // Zero is skipped, so a Type of 0 is absent from the data and reads back as whatever a
            // new BuildData holds. The same applies to every int, bool and float field below.
            if(value != default(int))
            {
                // The Type header is (3 << 3) | 0 = 0x18, so a Type of 5 writes 0x18 0x05.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Kind;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.Level;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // Only zero is skipped. A negative requirement is nonzero, so it is written, using the
            // ten-byte varint form after its header.
            int value = obj.NeedPalaceLevel;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.NeedLord;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.NeedSectionID;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.UpTime;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.UpConsume;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            int value = obj.LordExp;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            string value = obj.Des;
            if(value != null && value != "")
            {
                // Des uses field 12 with the String wire type, header (12 << 3) | 2 = 0x62.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.HangPointOne;
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.matType;
            if(value != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            string value = obj.Icon;
            if(value != null && value != "")
            {
                // Field 15 is the highest number with a one-byte header, (15 << 3) | 2 = 122 =
                // 0x7A. From UpIcon at field 16 onward, every header takes two bytes.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.UpIcon;
            if(value != null && value != "")
            {
                // The UpIcon header is (16 << 3) | 2 = 130, which is the varint 0x82 0x01.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.OpenEffect;
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.LevelUpEffect;
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            // Float lists are written unpacked, with one Fixed32 header per element. The field 19
            // header is (19 << 3) | 5 = 157, the two-byte varint 0x9D 0x01. Three floats therefore
            // take 3 × (2 + 4) = 18 bytes.
            var field = obj.EffectPos;
            if (field != null && field.Count > 0)
            foreach (float subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Fixed32, writer);
                // WriteSingle writes the four IEEE 754 bytes little-endian, so 1.0f becomes 0x00
                // 0x00 0x80 0x3F.
                global::ProtoBuf.ProtoWriter.WriteSingle(subItem, writer);
            }
        }
        {
            string value = obj.Particle;
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            int value = obj.FunctionUINum;
            if(value != default(int))
            {
                // The FunctionUINum header is (21 << 3) | 0 = 168, encoded as 0xA8 0x01.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            bool value = obj.InfoUI;
            // Only true is written, as a varint 1 after the header; false is left off the wire.
            if(value != default(bool))
            {
                // Fields 22 to 27 all have two-byte headers. A true flag therefore takes exactly
                // three bytes, for example 0xB0 0x01 0x01 for InfoUI.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.UpgradeUI;
            if(value != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.GatherUI;
            if(value != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.CreateUI;
            if(value != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.EnterUI;
            if(value != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            bool value = obj.UseItem;
            if(value != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        {
            float value = obj.XOffset;
            // -0f compares equal to default(float), so it is skipped and reads back as the initial
            // value. NaN never compares equal, so it is always written.
            if(value != default(float))
            {
                // The XOffset header is (28 << 3) | 5 = 229, encoded as 0xE5 0x01. An XOffset of
                // 0.5f writes 0xE5 0x01 0x00 0x00 0x00 0x3F, six bytes.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, writer);
            }
        }
        {
            float value = obj.YOffset;
            if(value != default(float))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, writer);
            }
        }
        {
            string value = obj.nameImage;
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            float value = obj.showDelay;
            if(value != default(float))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, writer);
            }
        }
        {
            int value = obj.attr;
            if(value != default(int))
            {
                // The attr header is (32 << 3) | 0 = 256, encoded as 0x80 0x02, followed by the
                // varint value.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        {
            // The field 33 header is (33 << 3) | 5 = 269, encoded as 0x8D 0x02, again one header
            // per float.
            var field = obj.buildPos;
            if (field != null && field.Count > 0)
            foreach (float subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(subItem, writer);
            }
        }
        // Extension data comes after field 33. Unknown records gathered on read are therefore
        // emitted after all known fields, whatever their field numbers.
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Each case assigns directly, so a field present in the data replaces any value already on a
    /// supplied instance. Fields 19 and 33 also accept packed floats.
    /// </summary>
    private static global::BuildData.BuildData Read(global::BuildData.BuildData obj, global::ProtoBuf.ProtoReader source)
    {
        // Known field numbers run from 1 to 33. A header of 0 ends the loop, and any higher number
        // is stored as extension data.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.ID = source.ReadInt32();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Name = source.ReadString();
                    break;
                case 3:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Type = source.ReadInt32();
                    break;
                case 4:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Kind = source.ReadInt32();
                    break;
                case 5:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Level = source.ReadInt32();
                    break;
                case 6:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.NeedPalaceLevel = source.ReadInt32();
                    break;
                case 7:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.NeedLord = source.ReadInt32();
                    break;
                case 8:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.NeedSectionID = source.ReadInt32();
                    break;
                case 9:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.UpTime = source.ReadInt32();
                    break;
                case 10:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.UpConsume = source.ReadInt32();
                    break;
                case 11:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.LordExp = source.ReadInt32();
                    break;
                case 12:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Des = source.ReadString();
                    break;
                case 13:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.HangPointOne = source.ReadString();
                    break;
                case 14:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.matType = source.ReadInt32();
                    break;
                case 15:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Icon = source.ReadString();
                    break;
                case 16:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.UpIcon = source.ReadString();
                    break;
                case 17:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.OpenEffect = source.ReadString();
                    break;
                case 18:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.LevelUpEffect = source.ReadString();
                    break;
                case 19:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    {
                        var list = obj.EffectPos;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<float>();
                        }
                        // Both layouts are accepted. A packed block is one length-delimited field
                        // holding back-to-back 4-byte floats; the unpacked form, which Write
                        // produces, has a header before each float.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            // The length prefix bounds the packed block, and HasSubValue stays
                            // true while bytes remain inside it. A 12-byte block therefore yields
                            // three floats.
                            var tokenEffectPos = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source)) list.Add(source.ReadSingle());
                            global::ProtoBuf.ProtoReader.EndSubItem(tokenEffectPos, source);
                        }
                        else
                        {
                            // Unpacked form: one float per header, gathered while the following
                            // headers repeat field 19.
                            int field = source.FieldNumber;
                            do
                            {
                                // Each unpacked element is a single four-byte float read straight
                                // after its Fixed32 header.
                                list.Add(source.ReadSingle());
                            } while (source.TryReadFieldHeader(field));
                        }
                    }
                    break;
                case 20:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.Particle = source.ReadString();
                    break;
                case 21:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.FunctionUINum = source.ReadInt32();
                    break;
                case 22:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    // A field 22 present on the wire is assigned even when it holds false, which
                    // overrides a true already set on a supplied instance.
                    obj.InfoUI = source.ReadBoolean();
                    break;
                case 23:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.UpgradeUI = source.ReadBoolean();
                    break;
                case 24:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.GatherUI = source.ReadBoolean();
                    break;
                case 25:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.CreateUI = source.ReadBoolean();
                    break;
                case 26:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.EnterUI = source.ReadBoolean();
                    break;
                case 27:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.UseItem = source.ReadBoolean();
                    break;
                case 28:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    // XOffset, YOffset and showDelay are each read as four-byte floats, matching
                    // the Fixed32 headers that Write emits for fields 28, 29 and 31.
                    obj.XOffset = source.ReadSingle();
                    break;
                case 29:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.YOffset = source.ReadSingle();
                    break;
                case 30:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.nameImage = source.ReadString();
                    break;
                case 31:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.showDelay = source.ReadSingle();
                    break;
                case 32:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    obj.attr = source.ReadInt32();
                    break;
                case 33:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    {
                        var list = obj.buildPos;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<float>();
                        }
                        // Same two layouts as EffectPos, here for field 33.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var tokenbuildPos = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source)) list.Add(source.ReadSingle());
                            global::ProtoBuf.ProtoReader.EndSubItem(tokenbuildPos, source);
                        }
                        else
                        {
                            int field = source.FieldNumber;
                            do
                            {
                                list.Add(source.ReadSingle());
                            } while (source.TryReadFieldHeader(field));
                        }
                    }
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildData(), source);
        return obj;
    }

    /// <summary>
    /// Same layout as the texture table, with BuildData elements as field 2. An element's length
    /// prefix is a varint, so a record of 128 to 16383 bytes needs a two-byte prefix.
    /// </summary>
    private static void Write(global::BuildData.BuildDatatable obj, global::ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(global::BuildData.BuildDatatable)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BuildData.BuildDatatable), obj.GetType());
        {
            string value = obj.tname;
            // An empty table name is omitted, just as in the texture table.
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            var field = obj.tlist;
            if (field != null && field.Count > 0)
            foreach (global::BuildData.BuildData subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                // The nested Write emits up to 33 fields plus extension data, and the token lets
                // EndSubItem fill in the length of all of it afterwards.
                Write(subItem, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes tname and the BuildData element records. Each record is decoded in full by the
    /// BuildData Read within the limit set by StartSubItem.
    /// </summary>
    private static global::BuildData.BuildDatatable Read(global::BuildData.BuildDatatable obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildDatatable(), source);
                    obj.tname = source.ReadString();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildDatatable(), source);
                    {
                        var list = obj.tlist;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::BuildData.BuildData>();
                        }
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each record becomes a new BuildData. Fields it does not carry keep
                            // the values a freshly constructed BuildData holds.
                            var item = Read((global::BuildData.BuildData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildDatatable(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BuildDatatable(), source);
        return obj;
    }

    /// <summary>
    /// bundlePath is skipped when null or empty, and version when zero. A BundleVersion holding ""
    /// and 0 with no extension data writes no bytes.
    /// </summary>
    private static void Write(global::BuildData.BundleVersion obj, global::ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(global::BuildData.BundleVersion)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BuildData.BundleVersion), obj.GetType());
        {
            string value = obj.bundlePath;
            if(value != null && value != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            // A version of 0 is not written. It reads back as whatever a new BundleVersion holds,
            // so 0 and "absent" look the same on the wire.
            int value = obj.version;
            if(value != default(int))
            {
                // The version header is (2 << 3) | 0 = 0x10, so version 3 writes 0x10 0x03.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes bundlePath from field 1 and version from field 2. Every other field number is kept
    /// as extension data.
    /// </summary>
    private static global::BuildData.BundleVersion Read(global::BuildData.BundleVersion obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BundleVersion(), source);
                    obj.bundlePath = source.ReadString();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BundleVersion(), source);
                    // A version of 0 sent explicitly by another encoder is still assigned here,
                    // even though this Write would have omitted it.
                    obj.version = source.ReadInt32();
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BundleVersion(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BuildData.BundleVersion(), source);
        return obj;
    }

    /// <summary>
    /// AssetData always carries field 3 (bundleType). Fields 1 and 2 are skipped only when null,
    /// and each dependency string is a separate repeated record.
    /// </summary>
    private static void Write(global::BundleData.AssetData obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The exact-type check runs before any header, so a subclass throws before this record has
        // written any bytes.
        if(obj.GetType() != typeof(global::BundleData.AssetData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BundleData.AssetData), obj.GetType());
        {
            string value = obj.assetPath;
            // Only null is skipped, so an empty asset path is written and reads back as "".
            if(value != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.bundleName;
            if(value != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            global::BundleData.BundleType value = obj.bundleType;
            // The header (3 << 3) | 0 = 0x18 is emitted before the switch has checked the value.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            // Only the eight listed members can be written, and any other value throws. The field
            // 3 header has already been written at that point, so the output stops partway through
            // this record.
            switch (value)
            {
                // Each case writes the member's numeric value. The bytes therefore depend on how
                // BundleType defines World and the rest, not on the member's position in this
                // switch.
                case BundleType.World: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.World, writer); break;
                case BundleType.NGUI: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.NGUI, writer); break;
                case BundleType.UGUI: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.UGUI, writer); break;
                case BundleType.Fx: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Fx, writer); break;
                case BundleType.Prefab: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Prefab, writer); break;
                case BundleType.Texture: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Texture, writer); break;
                case BundleType.Animator: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Animator, writer); break;
                case BundleType.Atlas: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Atlas, writer); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
            }
        }
        {
            var field = obj.normalDependencies;
            // Each string gets its own field 4 header. There is no Count check here, but an empty
            // list still writes nothing because the loop body never runs.
            if (field != null)
            foreach (string subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(subItem, writer);
            }
        }
        {
            var field = obj.baseDependencies;
            if (field != null)
            foreach (string subItem in field)
            {
                // Each baseDependencies string gets header (5 << 3) | 2 = 0x2A, so two entries "x"
                // and "y" write 0x2A 0x01 0x78 0x2A 0x01 0x79.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(subItem, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes the two strings, the enum and both dependency lists. Fields 4 and 5 may arrive in
    /// separate runs, and each run is collected as it comes.
    /// </summary>
    private static global::BundleData.AssetData Read(global::BundleData.AssetData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
                    obj.assetPath = source.ReadString();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
                    obj.bundleName = source.ReadString();
                    break;
                case 3:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
                    {
                        // The cast keeps whatever integer arrived. The switch below checks it
                        // before anything is stored, so obj.bundleType changes only for the values
                        // 1 to 8.
                        var value = (global::BundleData.BundleType)source.ReadInt32();
                        // Read and Write agree only while World through Atlas have the numeric
                        // values 1 through 8 in this order. Write sends (int)member, but Read maps
                        // the fixed numbers 1–8 back to members.
                        switch ((int)value)
                        {
                            case 1: obj.bundleType = BundleType.World; break;
                            case 2: obj.bundleType = BundleType.NGUI; break;
                            case 3: obj.bundleType = BundleType.UGUI; break;
                            case 4: obj.bundleType = BundleType.Fx; break;
                            case 5: obj.bundleType = BundleType.Prefab; break;
                            case 6: obj.bundleType = BundleType.Texture; break;
                            case 7: obj.bundleType = BundleType.Animator; break;
                            case 8: obj.bundleType = BundleType.Atlas; break;
                            // A value such as 0 or 9 throws here. That aborts the whole read, and
                            // obj.bundleType keeps its previous value.
                            default: source.ThrowEnumException(typeof(global::BundleData.BundleType), (int)value); break;
                        }
                    }
                    break;
                case 4:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
                    {
                        var list = obj.normalDependencies;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<string>();
                        }
                        // Strings are collected while the following headers repeat field 4. Field
                        // 5 below follows the same rule.
                        int field = source.FieldNumber;
                        do
                        {
                            // Each record carries exactly one string, so three consecutive field 4
                            // records add three entries in wire order.
                            list.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                case 5:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
                    {
                        var list = obj.baseDependencies;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<string>();
                        }
                        int field = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.AssetData(), source);
        return obj;
    }

    /// <summary>
    /// BundleData always writes fields 5 and 6. Fields 1 and 2 are skipped only when null.
    /// </summary>
    private static void Write(global::BundleData.BundleData obj, global::ProtoBuf.ProtoWriter writer)
    {
        // bundleName and md5 go out before the enum and size. A BundleData with both strings null
        // writes only fields 5 and 6.
        if(obj.GetType() != typeof(global::BundleData.BundleData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BundleData.BundleData), obj.GetType());
        {
            string value = obj.bundleName;
            // bundleName and md5 are skipped only when null. Empty strings are written and read
            // back as "".
            if(value != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            string value = obj.md5;
            if(value != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        {
            global::BundleData.BundleType value = obj.bundleType;
            // The bundleType header is (5 << 3) | 0 = 0x28.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            // Same rule as in AssetData: the field 5 header is written first, and any value
            // outside the eight members throws.
            switch (value)
            {
                case BundleType.World: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.World, writer); break;
                case BundleType.NGUI: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.NGUI, writer); break;
                case BundleType.UGUI: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.UGUI, writer); break;
                case BundleType.Fx: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Fx, writer); break;
                case BundleType.Prefab: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Prefab, writer); break;
                case BundleType.Texture: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Texture, writer); break;
                case BundleType.Animator: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Animator, writer); break;
                case BundleType.Atlas: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Atlas, writer); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
            }
        }
        {
            // bundlesize is always written, even when 0. This differs from the zero-skipping
            // fields of BuildData and BundleVersion.
            int value = obj.bundlesize;
            // The header is (6 << 3) | 0 = 0x30, so a bundlesize of 0 writes 0x30 0x00.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes bundleName, md5, bundleType and bundlesize. A field present more than once
    /// overwrites the earlier value.
    /// </summary>
    private static global::BundleData.BundleData Read(global::BundleData.BundleData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleData(), source);
                    obj.bundleName = source.ReadString();
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleData(), source);
                    obj.md5 = source.ReadString();
                    break;
                // BundleData uses field numbers 1, 2, 5 and 6. Records carrying field 3 or 4 reach
                // the default branch and are kept as extension data.
                case 5:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleData(), source);
                    {
                        // Read validates this value exactly as it does for AssetData field 3. Only
                        // the numbers 1 to 8 are stored, and any other value throws.
                        var value = (global::BundleData.BundleType)source.ReadInt32();
                        switch ((int)value)
                        {
                            case 1: obj.bundleType = BundleType.World; break;
                            case 2: obj.bundleType = BundleType.NGUI; break;
                            case 3: obj.bundleType = BundleType.UGUI; break;
                            case 4: obj.bundleType = BundleType.Fx; break;
                            case 5: obj.bundleType = BundleType.Prefab; break;
                            case 6: obj.bundleType = BundleType.Texture; break;
                            case 7: obj.bundleType = BundleType.Animator; break;
                            case 8: obj.bundleType = BundleType.Atlas; break;
                            default: source.ThrowEnumException(typeof(global::BundleData.BundleType), (int)value); break;
                        }
                    }
                    break;
                case 6:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleData(), source);
                    // A negative size is read back from its ten-byte varint as the same negative
                    // int.
                    obj.bundlesize = source.ReadInt32();
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleData(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleData(), source);
        return obj;
    }

    /// <summary>
    /// The bundle table stores assets as field 1 and bundles as field 2, each element as its own
    /// length-delimited sub-message.
    /// </summary>
    private static void Write(global::BundleData.BundleDatatable obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Unlike the other tables, null is the only list state that is checked. An empty list
        // writes nothing anyway, because the loop body never runs.
        if(obj.GetType() != typeof(global::BundleData.BundleDatatable)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BundleData.BundleDatatable), obj.GetType());
        {
            var field = obj.assets;
            // Every asset is written before any bundle. Read accepts fields 1 and 2 in any order
            // and interleaved.
            if (field != null)
            foreach (global::BundleData.AssetData subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                // AssetData always writes field 3, so every asset sub-message holds at least two
                // bytes.
                Write(subItem, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            var field = obj.bundles;
            if (field != null)
            foreach (global::BundleData.BundleData subItem in field)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                // BundleData always writes fields 5 and 6, so every bundle sub-message holds at
                // least four bytes.
                Write(subItem, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes assets from field 1 and bundles from field 2. Each record is decoded within its own
    /// length limit by the matching nested Read.
    /// </summary>
    private static global::BundleData.BundleDatatable Read(global::BundleData.BundleDatatable obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleDatatable(), source);
                    {
                        var list = obj.assets;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::BundleData.AssetData>();
                        }
                        // Assets are gathered while the following headers repeat field 1; a
                        // different field ends the run.
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each asset record becomes a new AssetData. An out-of-range
                            // bundleType inside it throws and stops the table read.
                            var item = Read((global::BundleData.AssetData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                case 2:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleDatatable(), source);
                    {
                        var list = obj.bundles;
                        if (list == null)
                        {
                            list = new global::System.Collections.Generic.List<global::BundleData.BundleData>();
                        }
                        // Bundles are gathered while the following headers repeat field 2.
                        int field = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each bundle record becomes a new BundleData, created even if the
                            // record is empty.
                            var item = Read((global::BundleData.BundleData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        } while (source.TryReadFieldHeader(field));
                    }
                    break;
                default:
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleDatatable(), source);
                    source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                    break;
            }
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BundleData.BundleDatatable(), source);
        return obj;
    }

    /// <summary>
    /// For example, BundleType.Fx writes 0x08 followed by the varint of (int)Fx.
    /// </summary>
    private static void Write(global::BundleData.BundleType obj, global::ProtoBuf.ProtoWriter writer)
    {
        // A standalone enum is wrapped as field 1 of its own message. Its bytes therefore differ
        // from the same enum stored inside AssetData (field 3) or BundleData (field 5).
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (obj)
        {
            case BundleType.World: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.World, writer); break;
            case BundleType.NGUI: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.NGUI, writer); break;
            case BundleType.UGUI: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.UGUI, writer); break;
            case BundleType.Fx: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Fx, writer); break;
            case BundleType.Prefab: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Prefab, writer); break;
            case BundleType.Texture: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Texture, writer); break;
            case BundleType.Animator: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Animator, writer); break;
            case BundleType.Atlas: global::ProtoBuf.ProtoWriter.WriteInt32((int)BundleType.Atlas, writer); break;
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj); break;
        }
    }
    /// <summary>
    /// Only the wire value decides the result, and the value parameter is ignored. Wire values 1 to
    /// 8 map to the eight members in the order listed; any other number throws.
    /// </summary>
    private static global::BundleData.BundleType Read(global::BundleData.BundleType value, global::ProtoBuf.ProtoReader source)
    {
        // No ReadFieldHeader call comes before this one. The reader must already be positioned at
        // the varint value when this method runs.
        var val = source.ReadInt32();
        switch (val)
        {
            case 1: return BundleType.World;
            case 2: return BundleType.NGUI;
            case 3: return BundleType.UGUI;
            case 4: return BundleType.Fx;
            case 5: return BundleType.Prefab;
            case 6: return BundleType.Texture;
            case 7: return BundleType.Animator;
            case 8: return BundleType.Atlas;
            default: source.ThrowEnumException(typeof(global::BundleData.BundleType), val); break;
        }
        // Reached only if ThrowEnumException returns; it gives the method a value on every path.
        return default(global::BundleData.BundleType);
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
