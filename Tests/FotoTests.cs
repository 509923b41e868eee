/*
 * Builds small JPEG files in the temp folder, optionally with a hand-made Exif segment, and checks
 * the ImageHelper rotation helpers and Metadata drawing against them. ZdjecieZExif is the shared
 * fixture: each test chooses an orientation and optionally the tag under which the text is stored.
 * The rotation tests compare returned RotateFlipType values and swapped dimensions. The drawing
 * test measures how far down the drawn metadata reaches. Temp files are created by each call and
 * are not deleted here.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FunkcjeUniwersalneFoto;
using Xunit;

namespace Tests
{
    public class FotoTests
    {
        /// <summary>
        /// Zapisuje JPEG z segmentem APP1 Exif (tekst pod znacznikiem, domyślnie Make, i Orientation), gdy orientacja > 0.
        /// </summary>
        public static string ZdjecieZExif(int orientacja, byte znacznik = 0x0F)
        {
            byte[] jpeg;
            // A 40x20 bitmap is used, so any 90 or 270 degree rotation shows up as a 20x40 result.
            using (var b = new Bitmap(40, 20))
            using (var ms = new MemoryStream())
            {
                b.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            var plik = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".jpg");
            var dane = new List<byte>(jpeg);
            if (orientacja > 0)
            {
                var tiff = new List<byte> { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 2, 0,
                    znacznik, 0x01, 2, 0, 5, 0, 0, 0, 38, 0, 0, 0,
                    0x12, 0x01, 3, 0, 1, 0, 0, 0, (byte)orientacja, 0, 0, 0,
                    0, 0, 0, 0 };
                tiff.AddRange(Encoding.ASCII.GetBytes("Test\0"));
                // The length field counts its own two bytes plus the six bytes of "Exif\0\0",
                // hence 8 + tiff.Count. The TIFF block here is 41 bytes, so the length is 49 and
                // fits in the low byte.
                var app1 = new List<byte> { 0xFF, 0xE1, 0, (byte)(8 + tiff.Count) };
                app1.AddRange(Encoding.ASCII.GetBytes("Exif\0\0"));
                app1.AddRange(tiff);
                // Index 2 places the segment straight after the JPEG start-of-image marker.
                dane.InsertRange(2, app1);
            }
            File.WriteAllBytes(plik, dane.ToArray());
            return plik;
        }

        [Fact]
        public void ObrotWedlugExif()
        {
            foreach (int orientacja in new[] { 6, 8 })
            using (var img = new Bitmap(ZdjecieZExif(orientacja)))
            {
                // For orientations 6 and 8 the in-memory image must be rotated to 20x40, and the
                // orientation property must be removed from it.
                Assert.NotEqual(RotateFlipType.RotateNoneFlipNone, ImageHelper.RotateImageByExifOrientationData(img));
                Assert.Equal(new Size(20, 40), img.Size);
                Assert.DoesNotContain(0x0112, img.PropertyIdList);
            }
        }

        [Fact]
        public void PlikZapisanyTylkoPoObrocie()
        {
            var cel = Path.GetTempFileName();
            // GetTempFileName creates an empty file, so it is deleted first; otherwise the
            // File.Exists check below could not show that nothing was written.
            File.Delete(cel);
            // Orientation 1 needs no change, so the call returns RotateNoneFlipNone and must leave
            // no output file.
            Assert.Equal(RotateFlipType.RotateNoneFlipNone, ImageHelper.RotateImageByExifOrientationData(ZdjecieZExif(1), cel, ImageFormat.Jpeg));
            Assert.False(File.Exists(cel));
            Assert.Equal(RotateFlipType.Rotate90FlipNone, ImageHelper.RotateImageByExifOrientationData(ZdjecieZExif(6), cel, ImageFormat.Jpeg));
            using (var img = new Bitmap(cel))
                Assert.Equal(new Size(20, 40), img.Size);
        }

        [Fact]
        public void RegulaOrientacji()
        {
            // Index i is the orientation value passed in. Values 0 and 9 fall outside 1 to 8 and
            // give no rotation. For example, 6 maps to Rotate90FlipNone and 8 to
            // Rotate270FlipNone.
            var oczekiwane = new[] { RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipX,
                RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate180FlipX, RotateFlipType.Rotate90FlipX,
                RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX, RotateFlipType.Rotate270FlipNone, RotateFlipType.RotateNoneFlipNone };
            for (int i = 0; i < oczekiwane.Length; i++)
                Assert.Equal(oczekiwane[i], ImageHelper.GetRotateFlipTypeByExifOrientationData(i));
        }

        [Fact]
        public void RysowanieMetadanych()
        {
            // Orientation 0 writes no Exif segment at all, so nothing may be drawn.
            Assert.Equal(-1, Rysuj(ZdjecieZExif(0)));
            // wiersz producenta tylko ze znacznika Make, nie z opisu (0x010E)
            Assert.True(Rysuj(ZdjecieZExif(6)) > Rysuj(ZdjecieZExif(6, 0x0E)));
        }

        /// <summary>
        /// Najniższy zamalowany wiersz rysunku metadanych, -1 gdy nic nie narysowano.
        /// </summary>
        private static int Rysuj(string plik)
        {
            // Draws on a white 200x800 canvas, with the clip rectangle set to the whole canvas.
            using (var obraz = new Bitmap(200, 800))
            using (var g = Graphics.FromImage(obraz))
            {
                g.Clear(Color.White);
                Metadata.DrawMetadata(plik, new PaintEventArgs(g, new Rectangle(0, 0, 200, 800)));
                // Scans from the bottom row upward and returns the first row holding any non-white
                // pixel. A larger result therefore means the text reaches further down.
                for (int y = 799; y >= 0; y--)
                    for (int x = 0; x < 200; x++)
                        if (obraz.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                            return y;
                return -1;
            }
        }
    }
}
