/*
 * Paints a list of every property item stored in an image file onto the Graphics of a paint event,
 * then adds the equipment make when the file has one. The bitmap is opened only to take its items
 * and is closed before any drawing starts.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FunkcjeUniwersalneFoto
{
    public class Metadata
    {
        public static void DrawMetadata(string fileName, PaintEventArgs e)
        {
            PropertyItem[] propItems;
            // The items are taken before the bitmap is disposed, so the file is not held open
            // while drawing.
            using (Bitmap myBitmap = new Bitmap(fileName))
                propItems = myBitmap.PropertyItems;


            using (Font myFont = new Font("Arial", 8))
            using (SolidBrush myBrush = new SolidBrush(Color.Black))
            {
                // Every line is drawn at x 0 and moves down one font height, so each item takes
                // four lines; with three items the make line lands at 12 font heights.
                int x = 0;
                int y = 0;
                int propertyIdIndex = 0;

                foreach (PropertyItem propItem in propItems)
                {
                    e.Graphics.DrawString("Property Item " + propertyIdIndex.ToString(),
                                          myFont, myBrush, x, y);

                    y += myFont.Height;

                    e.Graphics.DrawString("   iD: 0x" + propItem.Id.ToString("x"),
                                          myFont, myBrush, x, y);

                    y += myFont.Height;
                    e.Graphics.DrawString("   type: " + propItem.Type.ToString(),
                                          myFont, myBrush, x, y);

                    y += myFont.Height;
                    e.Graphics.DrawString("   length: " + propItem.Len.ToString() + " bytes",
                                          myFont, myBrush, x, y);

                    y += myFont.Height;
                    propertyIdIndex += 1;
                }

                // An image without this tag, or with no value bytes, stops after the item list.
                PropertyItem makeItem = Array.Find(propItems, p => p.Id == 0x010F);
                if (makeItem == null || makeItem.Value == null)
                    return;

                // Convert the Equipment Make property item to a string.
                string makeOfEquipment = (new System.Text.ASCIIEncoding()).GetString(makeItem.Value);
                // Drawn at the y left after the loop, just below the last item's length line.
                e.Graphics.DrawString("The equipment make is " + makeOfEquipment + ".",
                    myFont, myBrush, x, y);
            }
        }
    }       
}   
