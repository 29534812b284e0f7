/*
 * Composites 256-pixel tiles into one 24-bit RGB bitmap sized from the tile counts given to the
 * constructor. addTiled draws each decoded tile at its grid position. Dispose writes the finished
 * image to the destination path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace dradevex
{
    public class SingleImageTileContainer : ITileContainer, IDisposable
    {
        private System.Drawing.Bitmap mDestBitmap;
        private System.Drawing.Graphics mDestGraphics;
        private string dstFileName;
        public Dictionary<string, string> getProperties()
        {            
            // No properties are reported; callers get null, not an empty dictionary.
            return null;
        }

        public SingleImageTileContainer(string dst_file_name, int tiled_count_x, int tiled_count_y)
        {
            this.dstFileName = dst_file_name;

            // For example, 4 × 3 tiles give a 1024 × 768 bitmap.
            this.mDestBitmap = new System.Drawing.Bitmap(tiled_count_x*256, tiled_count_y*256,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            this.mDestGraphics = System.Drawing.Graphics.FromImage(this.mDestBitmap);
        }

        #region ITileContainer Members

        public void addTiled(MemoryStream dataStream, int x, int y)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(dataStream))
            {
                // Tile (2, 1) is drawn with its top-left corner at pixel (512, 256).
                mDestGraphics.DrawImage(image, new System.Drawing.Point(x * 256, y * 256));
            }
        }

        public string getFileName()
        {

            return dstFileName;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The file is written only here, so Dispose must follow the last addTiled.
            this.mDestBitmap.Save(this.dstFileName);
        }

        #endregion
    }
}
