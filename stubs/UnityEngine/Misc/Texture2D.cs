// Stand-in for Unity's Texture2D: reads the size from a PNG or JPEG header.
using System;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        // False (texture unchanged apart from an 8x8 size, as Unity's error image) when the bytes are neither PNG nor JPEG.
        public bool LoadImage(byte[] data)
        {
            if (data == null || !ReadSize(data, out int w, out int h))
            {
                m_Width = 8;
                m_Height = 8;
                return false;
            }
            m_Width = w;
            m_Height = h;
            return true;
        }

        private static bool ReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = BigEndian(d, 16);
                h = BigEndian(d, 20);
                return true;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
            {
                return false;
            }
            // JPEG: walk the segments to a start-of-frame marker.
            int i = 2;
            while (i + 9 < d.Length && d[i] == 0xFF)
            {
                byte marker = d[i + 1];
                int length = (d[i + 2] << 8) | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }

        private static int BigEndian(byte[] d, int at) => (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3];
    }
}
