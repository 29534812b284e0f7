/*
 * Writes each tile as a separate PNG file into a two-level folder tree under a directory named
 * after the destination file, without its extension. The constructor creates that base folder.
 * addTiled derives the subfolder from the tile's column and row, then writes the stream there. The
 * column and row counts start at zero, grow only through addTiled and are reported by
 * getProperties.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace dradevex
{
    public class DirectoryTileContainer : ITileContainer, IDisposable
    {
        string basedir;
        int TiledCountX;
        int TiledCountY;

        /// <summary>
        /// Counts reflect only tiles added so far, so read these after the last addTiled.
        /// </summary>
        public Dictionary<string, string> getProperties()
        {
            Dictionary<string,string> props = new Dictionary<string, string>();
            props.Add("tileddelimiter", TiledDelimiter.ToString());
            props.Add("tiledcolumns", TiledCountX.ToString());
            props.Add("tiledrows", TiledCountY.ToString());

            return props;
        }

        int TiledDelimiter = 20;
        public DirectoryTileContainer(string dst_file_name, int tiled_count_x, int tiled_count_y)
        {
            basedir = Path.Combine(Path.GetDirectoryName(dst_file_name), Path.GetFileNameWithoutExtension(dst_file_name));
            if(!Directory.Exists(basedir)) Directory.CreateDirectory(basedir);
        }

        #region ITileContainer Members

        public void addTiled(MemoryStream dataStream, int x, int y)
        {            
            // Counts are one past the highest index seen, so x = 4 gives 5 columns.
            if (x + 1 > TiledCountX) TiledCountX = x + 1;
            if (y + 1 > TiledCountY) TiledCountY = y + 1;

            int td=TiledDelimiter;
            int td2=TiledDelimiter*5;
        
            // With delimiter 20 (td2 = 100), tile x = 250, y = 45 goes to "2_0\12_2\" as
            // map250_45.png.
            string suffix=string.Format("{0}_{1}\\{2}_{3}\\", (x / td2), (y / td2), (x/td), (y/ td));
            string filename = string.Format("map{0:G}_{1:G}.png", x, y);
            string dir = Path.Combine(basedir, suffix);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            
            XZipTileContainer.memStream2File(dataStream, Path.Combine(dir, filename));
        }

        public string getFileName()
        {
            return basedir;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }


        #endregion
    }
}
