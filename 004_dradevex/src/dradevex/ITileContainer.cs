/*
 * Contract for a target that takes tile data streams at x,y positions, with a file name and
 * properties.
 */
using System.Collections.Generic;
using System.IO;

namespace dradevex
{
    public interface ITileContainer
    {
        void addTiled(MemoryStream dataStream, int x, int y);
        string getFileName();
        Dictionary<string, string> getProperties();
    }
}
