using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using JalleTec;
using Xunit;

namespace LIS.Tests.Libraries
{
    public class JalleTecTests
    {
        // AlleNia stores scatter bitmaps GZip-compressed; PicManager decompresses them into a fixed
        // buffer and reads the image from the returned length.
        [Fact]
        public void CompressedBitmapDecompressesIntoCallerBuffer()
        {
            MemoryStream bmp = new MemoryStream();
            new Bitmap(64, 48).Save(bmp, ImageFormat.Bmp);
            byte[] stored = GZip.Compress(bmp.ToArray());

            byte[] picData = new byte[62767];
            int len = GZip.DeCompress(stored, picData);

            Assert.Equal(bmp.Length, len);
            Assert.Equal(new Size(64, 48), Image.FromStream(new MemoryStream(picData, 0, len)).Size);
        }

        [Fact]
        public void DecompressStopsAtBufferEnd()
        {
            byte[] stored = GZip.Compress(new byte[1000]);
            Assert.Equal(100, GZip.DeCompress(stored, new byte[100]));
        }
    }
}
