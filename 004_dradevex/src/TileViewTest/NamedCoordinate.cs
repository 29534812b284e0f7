/*
 * Plain data holder pairing a display name with a coordinate.
 */
using System;

namespace TileViewTest
{
    public class NamedCoordinate
    {
        public NamedCoordinate(){ }

        public dradevex.Coordinate Position { get; set; }

        public String Name { get; set; }
    }
}
