// Stand-in for UnityEngine's Texture and Texture2D (engine stand-in: a size, and PNG bytes that carry it; no pixels kept).
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        private int m_Width = 100;
        private int m_Height = 100;

        public int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    public class Texture2D : Texture
    {
        /// A placeholder texture is 100 x 100.
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// A real PNG of this size (8-bit RGBA, every pixel transparent black).
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            PutInt(header, 0, width);
            PutInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                // Each row is a zero filter byte and zeroed pixels, so the image is blank whatever
                // was set, unlike Unity, which encodes the texture's own pixels.
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// Takes the size from a PNG's header; false (and no change) for anything else.
        public bool LoadImage(byte[] data)
        {
            // Only the size in a PNG header is read here; Unity also accepts JPG data and replaces
            // the pixels with the decoded image.
            if (data == null || data.Length < 24 || data[0] != 137 || Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
            {
                return false;
            }
            width = GetInt(data, 16);
            height = GetInt(data, 20);
            return true;
        }

        private static void WriteChunk(MemoryStream png, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)~crc);
            png.Write(tail, 0, 4);
        }

        private static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static int GetInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
