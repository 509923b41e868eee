/*
 * Takes a photo path and an output directory from the command line. It writes a rotated JPEG copy
 * through ImageHelper and a PNG of the metadata that Metadata draws, then prints the results. The
 * exit code is 1 when fewer than two arguments are given and 0 otherwise.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using FunkcjeUniwersalneFoto;

namespace Przyklad
{
    /// <summary>
    /// Przykład użycia biblioteki: Przyklad.exe zdjecie.jpg katalog_wyjsciowy
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Użycie: Przyklad.exe zdjecie.jpg katalog_wyjsciowy");
                return 1;
            }
            // Output names come from the input's base name: for "foto.jpg" and "wyj" the files are
            // wyj/foto_obrocone.jpg and wyj/foto_metadane.png. CreateDirectory does nothing if the
            // directory already exists.
            string nazwa = Path.GetFileNameWithoutExtension(args[0]);
            Directory.CreateDirectory(args[1]);

            // Obrót zdjęcia według orientacji EXIF
            RotateFlipType flip = ImageHelper.RotateImageByExifOrientationData(args[0], Path.Combine(args[1], nazwa + "_obrocone.jpg"), ImageFormat.Jpeg);
            Console.WriteLine("Obrót: " + flip);

            // Rysowanie metadanych zdjęcia
            using (Bitmap obraz = new Bitmap(400, 1000))
            using (Graphics g = Graphics.FromImage(obraz))
            {
                g.Clear(Color.White);
                // The clip rectangle covers the whole 400×1000 white bitmap, so DrawMetadata
                // paints into the image instead of a window.
                Metadata.DrawMetadata(args[0], new PaintEventArgs(g, new Rectangle(0, 0, obraz.Width, obraz.Height)));
                string png = Path.Combine(args[1], nazwa + "_metadane.png");
                obraz.Save(png, ImageFormat.Png);
                Console.WriteLine("Metadane: " + png);
            }
            return 0;
        }
    }
}
