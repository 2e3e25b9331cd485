// Stand-in for RakNet's RakNet.BitStream (C# binding): the ReadCompressed(out ...) form.
// C# cannot overload on ref against out, so the ref form is on BitStream and this form is an
// extension in namespace RakNet (every caller of it has `using RakNet;`). Same encoding, same
// rule: false when the data runs out, the read pointer then stays put and value is default.
namespace RakNet
{
    public static class BitStreamOutReads
    {
        public static bool ReadCompressed(this BitStream stream, out bool value)
        {
            value = false;
            return stream.ReadCompressed(ref value);
        }

        public static bool ReadCompressed(this BitStream stream, out byte value)
        {
            value = 0;
            return stream.ReadCompressed(ref value);
        }

        public static bool ReadCompressed(this BitStream stream, out short value)
        {
            value = 0;
            return stream.ReadCompressed(ref value);
        }

        public static bool ReadCompressed(this BitStream stream, out int value)
        {
            value = 0;
            return stream.ReadCompressed(ref value);
        }

        public static bool ReadCompressed(this BitStream stream, out long value)
        {
            value = 0;
            return stream.ReadCompressed(ref value);
        }
    }
}
