// Stand-in for RakNet's RakNet.RakString (C# binding): a mutable string holder that message
// fields keep and BitStream.ReadCompressed fills in place. Converts to and from string both ways.
using System.Text;

namespace RakNet
{
    public class RakString
    {
        private string value = string.Empty;

        public RakString()
        {
        }

        /// <summary>Replaces the content with str.</summary>
        public void CopyData(string str)
        {
            value = str ?? string.Empty;
        }

        /// <summary>Length in bytes of the UTF-8 text.</summary>
        public uint GetLength()
        {
            return (uint)Encoding.UTF8.GetByteCount(value);
        }

        public override string ToString()
        {
            return value;
        }

        public static implicit operator string(RakString rakString)
        {
            return rakString == null ? null : rakString.value;
        }

        public static implicit operator RakString(string str)
        {
            RakString result = new RakString();
            result.CopyData(str);
            return result;
        }
    }
}
