// Stand-in for RakNet's RakNet.BitStream (C# binding; no RakNet peer is served here): a real bit stream.
//
// Bits are stored most significant bit first, so byte-aligned writes give plain bytes.
// Plain Write: byte = 8 bits; int/uint = 32 bits big-endian (network order, as the length
// prefixes of TcpAgentClient and UIIPServer expect); string = uint16 big-endian byte count +
// UTF-8 bytes; BitStream = every used bit of the other stream.
// Compressed encoding (WriteCompressed/ReadCompressed; every value takes whole bytes, so the
// zero padding of GetData's last byte can never read back as a value):
//   bool       1 byte, 0 or 1
//   byte       1 byte
//   short, int, long   zigzag ((v << 1) ^ (v >> bits-1)) as an unsigned varint: 7 bits a byte,
//              low groups first, high bit set on every byte but the last (at most 3/5/10 bytes)
//   RakString  UTF-8 byte count as a varint, then the bytes
// A read that runs out of data (or meets a malformed value) returns false and leaves the read
// pointer where it was.
// ReadCompressed(ref ...) is here; ReadCompressed(out ...) is in BitStreamOutReads.
using System;
using System.Text;

namespace RakNet
{
    public class BitStream : IDisposable
    {
        private byte[] data = new byte[64];
        private uint numberOfBitsUsed;
        private uint readOffset;

        public BitStream()
        {
        }

        public void Reset()
        {
            numberOfBitsUsed = 0;
            readOffset = 0;
        }

        public void ResetReadPointer()
        {
            readOffset = 0;
        }

        public void ResetWritePointer()
        {
            numberOfBitsUsed = 0;
        }

        /// <summary>Replaces the content with a copy of input; every byte counts as written, reading starts at 0.</summary>
        public void SetData(byte[] input)
        {
            int length = input == null ? 0 : input.Length;
            data = new byte[Math.Max(length, 64)];
            if (length > 0)
                Buffer.BlockCopy(input, 0, data, 0, length);
            numberOfBitsUsed = (uint)length * 8;
            readOffset = 0;
        }

        /// <summary>Moves the write position (in bits); later writes go from there and it becomes the used length.</summary>
        public void SetWriteOffset(uint offset)
        {
            EnsureCapacity(offset);
            numberOfBitsUsed = offset;
            if (readOffset > numberOfBitsUsed)
                readOffset = numberOfBitsUsed;
        }

        /// <summary>A copy of the used bytes (the last one padded with zero bits).</summary>
        public byte[] GetData()
        {
            uint length = GetNumberOfBytesUsed();
            byte[] result = new byte[length];
            Buffer.BlockCopy(data, 0, result, 0, (int)length);
            uint tail = numberOfBitsUsed & 7;
            if (tail != 0)
                result[length - 1] &= (byte)(0xFF << (int)(8 - tail));
            return result;
        }

        public uint GetNumberOfBytesUsed()
        {
            return (numberOfBitsUsed + 7) >> 3;
        }

        public void Dispose()
        {
            data = new byte[64];
            numberOfBitsUsed = 0;
            readOffset = 0;
        }

        // ---- plain writes ----

        public void Write(byte value)
        {
            WriteBits(value, 8);
        }

        public void Write(int value)
        {
            WriteBits((uint)value, 32);
        }

        public void Write(uint value)
        {
            WriteBits(value, 32);
        }

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            if (bytes.Length > ushort.MaxValue)
                throw new ArgumentException("string longer than 65535 bytes", nameof(value));
            WriteBits((ulong)bytes.Length, 16);
            for (int i = 0; i < bytes.Length; i++)
                WriteBits(bytes[i], 8);
        }

        public void Write(BitStream other)
        {
            if (other == null)
                return;
            uint bits = other.numberOfBitsUsed;
            EnsureCapacity(numberOfBitsUsed + bits);
            byte[] source = other.data;
            uint pos = 0;
            while (pos < bits)
            {
                int take = (int)Math.Min(8u, bits - pos);
                WriteBits(PeekBits(source, pos, take), take);
                pos += (uint)take;
            }
        }

        // ---- compressed writes ----

        public void WriteCompressed(bool value)
        {
            WriteBits(value ? 1UL : 0UL, 8);
        }

        public void WriteCompressed(byte value)
        {
            WriteBits(value, 8);
        }

        public void WriteCompressed(short value)
        {
            WriteVarint((ushort)((value << 1) ^ (value >> 15)));
        }

        public void WriteCompressed(int value)
        {
            WriteVarint((uint)((value << 1) ^ (value >> 31)));
        }

        public void WriteCompressed(long value)
        {
            WriteVarint((ulong)((value << 1) ^ (value >> 63)));
        }

        public void WriteCompressed(RakString value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value == null ? string.Empty : value.ToString());
            WriteVarint((ulong)bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
                WriteBits(bytes[i], 8);
        }

        // ---- compressed reads (ref form; the out form is BitStreamOutReads) ----

        public bool ReadCompressed(ref bool value)
        {
            uint start = readOffset;
            ulong raw;
            if (!TryReadBits(8, out raw))
                return false;
            if (raw > 1)
            {
                readOffset = start;
                return false;
            }
            value = raw != 0;
            return true;
        }

        public bool ReadCompressed(ref byte value)
        {
            ulong raw;
            if (!TryReadBits(8, out raw))
                return false;
            value = (byte)raw;
            return true;
        }

        public bool ReadCompressed(ref short value)
        {
            ulong raw;
            if (!TryReadVarint(16, out raw))
                return false;
            ushort u = (ushort)raw;
            value = (short)((u >> 1) ^ -(u & 1));
            return true;
        }

        public bool ReadCompressed(ref int value)
        {
            ulong raw;
            if (!TryReadVarint(32, out raw))
                return false;
            uint u = (uint)raw;
            value = (int)(u >> 1) ^ -(int)(u & 1);
            return true;
        }

        public bool ReadCompressed(ref long value)
        {
            ulong raw;
            if (!TryReadVarint(64, out raw))
                return false;
            value = (long)(raw >> 1) ^ -(long)(raw & 1);
            return true;
        }

        /// <summary>Fills the given RakString in place.</summary>
        public bool ReadCompressed(RakString value)
        {
            uint start = readOffset;
            ulong length;
            if (!TryReadVarint(32, out length))
                return false;
            if (length > (numberOfBitsUsed - readOffset) / 8)
            {
                readOffset = start;
                return false;
            }
            byte[] bytes = new byte[length];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)PeekBits(data, readOffset, 8);
                readOffset += 8;
            }
            if (value != null)
                value.CopyData(Encoding.UTF8.GetString(bytes));
            return true;
        }

        // ---- bit level ----

        private void WriteVarint(ulong value)
        {
            while (value >= 0x80)
            {
                WriteBits((value & 0x7F) | 0x80, 8);
                value >>= 7;
            }
            WriteBits(value, 8);
        }

        /// <summary>Reads a varint of at most bits significant bits; false (pointer restored) when short or too wide.</summary>
        private bool TryReadVarint(int bits, out ulong value)
        {
            uint start = readOffset;
            value = 0;
            for (int shift = 0; shift < bits; shift += 7)
            {
                ulong next;
                if (!TryReadBits(8, out next))
                    break;
                ulong group = next & 0x7F;
                if (shift + 7 > bits && (group >> (bits - shift)) != 0)
                    break;
                value |= group << shift;
                if ((next & 0x80) == 0)
                    return true;
            }
            readOffset = start;
            value = 0;
            return false;
        }

        private bool TryReadBits(int count, out ulong value)
        {
            value = 0;
            if ((ulong)readOffset + (ulong)count > numberOfBitsUsed)
                return false;
            int left = count;
            while (left > 0)
            {
                int take = Math.Min(8, left);
                value = (value << take) | PeekBits(data, readOffset, take);
                readOffset += (uint)take;
                left -= take;
            }
            return true;
        }

        /// <summary>Writes the low count bits of value, most significant first.</summary>
        private void WriteBits(ulong value, int count)
        {
            EnsureCapacity(numberOfBitsUsed + (uint)count);
            while (count > 0)
            {
                int byteIndex = (int)(numberOfBitsUsed >> 3);
                int used = (int)(numberOfBitsUsed & 7);
                int free = 8 - used;
                int take = Math.Min(free, count);
                int chunk = (int)((value >> (count - take)) & ((1UL << take) - 1));
                int shift = free - take;
                int mask = ((1 << take) - 1) << shift;
                data[byteIndex] = (byte)((data[byteIndex] & ~mask) | (chunk << shift));
                numberOfBitsUsed += (uint)take;
                count -= take;
            }
        }

        /// <summary>Reads count (at most 8) bits at bit position pos without moving anything.</summary>
        private static ulong PeekBits(byte[] source, uint pos, int count)
        {
            ulong result = 0;
            for (int i = 0; i < count; i++)
            {
                uint p = pos + (uint)i;
                int bit = (source[p >> 3] >> (7 - (int)(p & 7))) & 1;
                result = (result << 1) | (uint)bit;
            }
            return result;
        }

        private void EnsureCapacity(uint bits)
        {
            uint bytes = (bits + 7) >> 3;
            if (bytes <= data.Length)
                return;
            int size = data.Length;
            while (size < bytes)
                size *= 2;
            Array.Resize(ref data, size);
        }
    }
}
