/*
 * Keeps a static table of strings keyed by int and records what kind of code first reached the
 * type. The static constructor sizes the table, then sorts the caller's frame into one CallerKind
 * flag and adds a branch-dependent value to checkValue. GetString answers from the table through
 * LookupTable.Find. BinaryStreamReader reads little-endian integers and byte runs from a stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static partial class IntegrityChecker
{
    private static int headerValue;
    private static BinaryStreamReader reader;
    private static byte[] data;
    private static LookupTable cache;
    private static int checkValue;
    private static CallerKind callerKind;
    private static short version;
    private static int flags;
    private static byte[] key;

    /// <summary>
    /// Runs once before first use; the table is built before the caller check, so GetString has a
    /// table whichever branch runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IntegrityChecker()
    {
        int seed = 1339873191;
        int offset = -1126715474 - seed;
        cache = new LookupTable(1126715595 + seed + offset);

        int depth = 1;
        // Skipping one frame leaves this constructor out; depth then drops to 0, so GetFrame(0) is
        // the nearest frame beyond it and the later depth terms add nothing.
        StackTrace trace = new StackTrace(depth, false);
        depth--;

        StackFrame frame = trace.GetFrame(depth);
        int value = -~-~~-(-~~-~((821028858 ^ seed) - offset)) ^ -~~-~-(-~-~~(-802709060 - seed + offset));
        MethodBase method = frame == null ? null : frame.GetMethod();

        if (frame != null)
        {
            value ^= -~-~~-(-~~((362549167 ^ seed) - offset));
        }
        Type callerType = method == null ? null : method.DeclaringType;

        // Tested in order: RuntimeMethodHandle as declaring type means a reflective call, null
        // means unknown, another assembly means external and anything else internal; each sets one
        // flag and folds its own constant into value.
        if (callerType == typeof(RuntimeMethodHandle))
        {
            value ^= (488506233 + seed ^ offset) + depth;
            callerKind = CallerKind.Reflection | callerKind;
        }
        else if (callerType == null)
        {
            callerKind |= CallerKind.Unknown;
            value ^= -~~-~-~-~((589730025 ^ seed) - offset);
        }
        else if (callerType.Assembly != typeof(IntegrityChecker).Assembly)
        {
            callerKind = CallerKind.External | callerKind;
            value ^= -135015609 + seed ^ offset;
        }
        else
        {
            callerKind = CallerKind.Internal | callerKind;
            value ^= ~-(-~~-~-~(-1126739513 - seed - offset)) - depth;
        }
        checkValue += value;
    }

    [Flags]
    private enum CallerKind
    {
        Reflection = 1,
        Unknown = 2,
        External = 4,
        Internal = 8
    }

    /// <summary>
    /// The string table is not part of this source, so nothing fills the cache and every id gives null.
    /// </summary>
    internal static string GetString(int id)
    {
        return cache.Find(id);
    }

    /// <summary>
    /// Open-addressing map from int keys to strings with linear probing; a slot is free while its
    /// value is null, and a power-of-two size makes key &amp; (length - 1) a valid index even for
    /// negative keys, e.g. -1 &amp; 15 = 15.
    /// </summary>
    internal sealed class LookupTable
    {
        private Slot[] slots;
        private int count;

        public LookupTable()
        {
            this.slots = new Slot[16];
        }

        /// <summary>
        /// Uses the smallest power of two from 16 up that reaches twice the capacity, so the table
        /// starts at most half full: 20 becomes 40 and size runs 16, 32, 64. A doubled capacity
        /// that turns negative, or a size shift that overflows, leaves 16.
        /// </summary>
        public LookupTable(int capacity)
        {
            int size = 16;
            capacity <<= 1;

            for (; size < capacity && size > 0; size <<= 1)
            {
            }

            if (size < 0)
            {
                size = 16;
            }
            this.slots = new Slot[size];
        }

        public int GetCount()
        {
            return this.count;
        }

        /// <summary>
        /// Doubles the array and reinserts each stored pair with the same probing, recounting as it
        /// goes; if doubling overflows it returns and the table keeps filling at its current size.
        /// </summary>
        private void Grow()
        {
            Slot[] oldSlots = this.slots;
            int oldLength = oldSlots.Length;
            int newLength = oldLength * 2;

            if (newLength <= 0)
            {
                return;
            }
            Slot[] newSlots = new Slot[newLength];
            int newCount = 0;
            for (int i = 0; i < oldLength; i++)
            {
                string value = oldSlots[i].value;

                if (value != null)
                {
                    int slotKey = oldSlots[i].key;
                    int index = slotKey & newLength - 1;

                    while (true)
                    {
                        if (newSlots[index].value == null)
                        {
                            newSlots[index].value = value;
                            newSlots[index].key = slotKey;
                            newCount++;

                            break;
                        }
                        index++;

                        if (index >= newLength)
                        {
                            index = 0;
                        }
                    }
                }
            }
            this.slots = newSlots;
            this.count = newCount;
        }

        /// <summary>
        /// Walks from the home slot, wrapping at the end, until it finds a matching key or a null
        /// value; the key test comes first, so an unused slot, whose key is 0 by default, answers
        /// Find(0) with null.
        /// </summary>
        public string Find(int key)
        {
            Slot[] table = this.slots;
            int length = table.Length;
            int index = key & length - 1;
            string result = null;

            while (true)
            {
                if (table[index].key == key)
                {
                    result = table[index].value;
                    break;
                }

                if (table[index].value == null)
                {
                    break;
                }
                index++;

                if (index >= length)
                {
                    index = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// An existing key only gets its value replaced; a new key fills the first free slot and
        /// grows the table once count passes half the length, e.g. on the ninth key in 16 slots.
        /// </summary>
        public void Insert(int key, string value)
        {
            Slot[] table = this.slots;
            int length = table.Length;
            int threshold = length >> 1;
            int index = key & length - 1;

            while (true)
            {
                int slotKey = table[index].key;
                bool isEmpty = table[index].value == null;

                if (slotKey == key || isEmpty)
                {
                    table[index].value = value;

                    if (isEmpty)
                    {
                        table[index].key = key;
                        this.count++;

                        if (this.count > threshold)
                        {
                            Grow();
                        }
                    }
                    return;
                }
                index++;

                if (index >= length)
                {
                    index = 0;
                }
            }
        }

        internal struct Slot
        {
            public int key;
            public string value;
        }
    }

    /// <summary>
    /// Reads through a reusable 4-byte buffer; after Close the stream field is null and reads fail.
    /// </summary>
    private sealed class BinaryStreamReader
    {
        private Stream stream;
        private byte[] buffer;

        public BinaryStreamReader(Stream input)
        {
            this.stream = input;
            this.buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return this.stream;
        }

        public short ReadInt16()
        {
            this.FillBuffer(2);
            return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32()
        {
            this.FillBuffer(4);
            // The fourth byte shifted by 24 reaches the sign bit, so four 0xFF bytes give -1.
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Count must be 1 to 4 to fit the buffer; Read is repeated because it may return fewer
        /// bytes than asked, and end of stream throws on either path.
        /// </summary>
        private void FillBuffer(int count)
        {
            int total = 0;
            int read = 0;

            if (count == 1)
            {
                read = this.stream.ReadByte();
                if (read == -1)
                {
                    this.ThrowEndOfStream();
                }
                this.buffer[0] = (byte)read;
                return;
            }

            do
            {
                read = this.stream.Read(this.buffer, total, count - total);

                if (read == 0)
                {
                    this.ThrowEndOfStream();
                }
                total += read;

            } while (total < count);
        }

        /// <summary>
        /// The field is cleared before closing, so a second Close does nothing.
        /// </summary>
        public void Close()
        {
            Stream current = this.stream;
            this.stream = null;

            if (current != null)
            {
                current.Close();
            }
            this.buffer = null;
        }

        /// <summary>
        /// Running out of data is not an error here: the array is trimmed to what arrived, so
        /// asking for 10 with 6 left returns 6, and count 0 gives an empty array.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] result = new byte[count];
            int total = 0;

            do
            {
                int read = this.stream.Read(result, total, count);

                if (read == 0)
                {
                    break;
                }
                total += read;
                count -= read;

            } while (count > 0);

            if (total != result.Length)
            {
                byte[] trimmed = new byte[total];
                Buffer.BlockCopy(result, 0, trimmed, 0, total);
                result = trimmed;
            }
            return result;
        }
    }
}
