/*
 * Reads the EXIF orientation tag of an image, turns its value into a RotateFlipType and applies
 * that turn to the pixels. The path overload loads a bitmap, hands it to the Image overload, and
 * writes the target file only when a turn was applied. Both overloads return the turn they used.
 */
using System;
using System.Linq;
using System.Drawing.Imaging;
using System.Drawing;

namespace FunkcjeUniwersalneFoto
{
    public static class ImageHelper
    {
        //pod sourceFilePath zapisujemy sciezke do pliku zrodlowego

        public static RotateFlipType RotateImageByExifOrientationData(string sourceFilePath, string targetFilePath, ImageFormat targetFormat, bool updateExifData = true)
        {
            // The bitmap is disposed when this block ends, so saving must happen inside it.
            using (Bitmap b = new Bitmap(sourceFilePath))
            {
                RotateFlipType flip = RotateImageByExifOrientationData(b, updateExifData);

                // When no turn is needed no target file is written; the caller can tell from the
                // returned RotateNoneFlipNone.
                if (flip != RotateFlipType.RotateNoneFlipNone)
                    b.Save(targetFilePath, targetFormat);

                return flip;
            }
        }

        public static RotateFlipType RotateImageByExifOrientationData(Image img, bool updateExifData = true)
        {
            const int ExifOrientationID = 0x0112;

            RotateFlipType flip = RotateFlipType.RotateNoneFlipNone;

            // Images without the tag are left untouched and yield RotateNoneFlipNone.
            if (img.PropertyIdList.Contains(ExifOrientationID))
            {
                // Only the first byte of the tag's value is read and mapped.
                flip = GetRotateFlipTypeByExifOrientationData(img.GetPropertyItem(ExifOrientationID).Value[0]);

                if (flip != RotateFlipType.RotateNoneFlipNone)
                {
                    img.RotateFlip(flip);

                    // Removing the tag after rotating keeps a viewer from applying the same turn a
                    // second time.
                    if (updateExifData)
                        img.RemovePropertyItem(ExifOrientationID);
                }
            }

            return flip;
        }

        public static RotateFlipType GetRotateFlipTypeByExifOrientationData(int orientation)
        {
            // Values 1 to 8 each map to one turn; for example 6 gives Rotate90FlipNone, while 0 or
            // anything above 8 falls to the default and means no change.
            switch (orientation)
            {
                case 1:
                    return RotateFlipType.RotateNoneFlipNone;
                case 2:
                    return RotateFlipType.RotateNoneFlipX;
                case 3:
                    return RotateFlipType.Rotate180FlipNone;
                case 4:
                    return RotateFlipType.Rotate180FlipX;
                case 5:
                    return RotateFlipType.Rotate90FlipX;
                case 6:
                    return RotateFlipType.Rotate90FlipNone;
                case 7:
                    return RotateFlipType.Rotate270FlipX;
                case 8:
                    return RotateFlipType.Rotate270FlipNone;
                default:
                    return RotateFlipType.RotateNoneFlipNone;
            }
        }
    }
}
