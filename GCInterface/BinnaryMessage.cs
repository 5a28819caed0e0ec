/*
 * Write and Read serialize a message by reflection. GetFields lists the concrete type's public
 * instance fields in metadata-token order, and WriteValue or ReadValue encodes each one, so both
 * ends must have the same fields in the same order. Enums, bool, int, long, ulong, DateTime and
 * TimeSpan are written bare. Every other type first gets a bool flag telling null from a value.
 * After the flag comes a BinaryWriter string, an array as its length then its elements, or any
 * other object as its own fields, recursively. The id is not part of the body; the framing code
 * writes it in front.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Base of every message exchanged with the hub and the game servers. A message writes and
    /// reads all its public instance fields, in declaration order; a field marked NonSerialized
    /// stays on this side.
    /// </summary>
    public abstract class BinnaryMessage
    {
        /// <summary>
        /// Private, so GetFields never returns it and it never reaches the body; on the reading
        /// side the subclass constructor sets it again.
        /// </summary>
        private readonly BinnaryMessageID m_PayLoad;

        protected BinnaryMessage(BinnaryMessageID aPayLoad)
        {
            m_PayLoad = aPayLoad;
        }

        /// <summary>
        /// The id that tells the receiver which message class to build.
        /// </summary>
        public BinnaryMessageID PayLoad
        {
            get { return m_PayLoad; }
        }

        /// <summary>
        /// Writes the message's fields.
        /// </summary>
        public void Write(BinaryWriter aWriter)
        {
            WriteFields(aWriter, this);
        }

        /// <summary>
        /// Reads the message's fields, in the order Write wrote them.
        /// </summary>
        public void Read(BinaryReader aReader)
        {
            ReadFields(aReader, this);
        }

        /// <summary>
        /// GetFields alone promises no order. Sorting by MetadataToken gives the writer and the
        /// reader the same sequence, so they agree field by field.
        /// </summary>
        private static FieldInfo[] GetFields(Type aType)
        {
            FieldInfo[] lFields = aType.GetFields(BindingFlags.Public | BindingFlags.Instance);
            Array.Sort(lFields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            return lFields;
        }

        private static void WriteFields(BinaryWriter aWriter, object aObject)
        {
            foreach (FieldInfo lField in GetFields(aObject.GetType()))
            {
                // A NonSerialized field is skipped on both sides, so on the reader it keeps
                // whatever the constructor or initializer gave it.
                if (!lField.IsNotSerialized)
                {
                    WriteValue(aWriter, lField.FieldType, lField.GetValue(aObject));
                }
            }
        }

        private static void ReadFields(BinaryReader aReader, object aObject)
        {
            foreach (FieldInfo lField in GetFields(aObject.GetType()))
            {
                if (!lField.IsNotSerialized)
                {
                    lField.SetValue(aObject, ReadValue(aReader, lField.FieldType));
                }
            }
        }

        private static void WriteValue(BinaryWriter aWriter, Type aType, object aValue)
        {
            if (aType.IsEnum)
            {
                // Enums travel as an Int32, so MoveLst.NOTHING goes out as -1 and comes back
                // through Enum.ToObject.
                aWriter.Write(Convert.ToInt32(aValue));
            }
            else if (aType == typeof(bool))
            {
                aWriter.Write((bool)aValue);
            }
            else if (aType == typeof(int))
            {
                aWriter.Write((int)aValue);
            }
            else if (aType == typeof(long))
            {
                aWriter.Write((long)aValue);
            }
            else if (aType == typeof(ulong))
            {
                aWriter.Write((ulong)aValue);
            }
            else if (aType == typeof(DateTime))
            {
                // ToBinary packs the DateTime's Kind with its ticks, and FromBinary on the reading
                // side restores both.
                aWriter.Write(((DateTime)aValue).ToBinary());
            }
            else if (aType == typeof(TimeSpan))
            {
                aWriter.Write(((TimeSpan)aValue).Ticks);
            }
            else
            {
                // Reference types start with a flag that tells null from a value.
                aWriter.Write(aValue != null);
                // A null writes only the false flag, and the reader returns null after that one
                // byte.
                if (aValue == null)
                {
                    return;
                }
                if (aType == typeof(string))
                {
                    aWriter.Write((string)aValue);
                }
                else if (aType.IsArray)
                {
                    Array lArray = (Array)aValue;
                    // The count goes first so the reader knows how many elements follow. An int[3]
                    // takes the flag, then 4 + 3 × 4 = 16 bytes.
                    aWriter.Write(lArray.Length);
                    foreach (object lItem in lArray)
                    {
                        WriteValue(aWriter, aType.GetElementType(), lItem);
                    }
                }
                else
                {
                    // Any other type is written as its own public fields, the same way, like
                    // PlayerData inside MsgAddNewPlayer.
                    WriteFields(aWriter, aValue);
                }
            }
        }

        /// <summary>
        /// Mirrors WriteValue branch for branch, so a type added to one side must be added to the
        /// other in the same place.
        /// </summary>
        private static object ReadValue(BinaryReader aReader, Type aType)
        {
            if (aType.IsEnum)
            {
                return Enum.ToObject(aType, aReader.ReadInt32());
            }
            if (aType == typeof(bool))
            {
                return aReader.ReadBoolean();
            }
            if (aType == typeof(int))
            {
                return aReader.ReadInt32();
            }
            if (aType == typeof(long))
            {
                return aReader.ReadInt64();
            }
            if (aType == typeof(ulong))
            {
                return aReader.ReadUInt64();
            }
            if (aType == typeof(DateTime))
            {
                return DateTime.FromBinary(aReader.ReadInt64());
            }
            if (aType == typeof(TimeSpan))
            {
                return TimeSpan.FromTicks(aReader.ReadInt64());
            }
            if (!aReader.ReadBoolean())
            {
                return null;
            }
            if (aType == typeof(string))
            {
                return aReader.ReadString();
            }
            if (aType.IsArray)
            {
                // Every element takes at least one byte (a bool, or the null flag of a reference),
                // which is why the remaining byte count bounds any valid length.
                int lLength = aReader.ReadInt32();
                // A length past what is left of the frame can only come from bad data.
                if (lLength < 0 || lLength > aReader.BaseStream.Length - aReader.BaseStream.Position)
                {
                    throw new InvalidDataException("Bad array length " + lLength);
                }
                Array lArray = Array.CreateInstance(aType.GetElementType(), lLength);
                for (int i = 0; i < lLength; i++)
                {
                    lArray.SetValue(ReadValue(aReader, aType.GetElementType()), i);
                }
                return lArray;
            }
            // A message needs its constructor for its id; plain data has all its fields read.
            object lObject = typeof(BinnaryMessage).IsAssignableFrom(aType)
                ? Activator.CreateInstance(aType)
                : FormatterServices.GetUninitializedObject(aType);
            // A message's constructor has already set its id. GetUninitializedObject runs no
            // constructor or field initializer, so a NonSerialized field of plain data stays at
            // its default.
            ReadFields(aReader, lObject);
            return lObject;
        }
    }
}
