/*
 * Converts between image pixel points and world coordinates, both directions.
 */
using System.Drawing;

namespace dradevex.gui
{
    public interface ICoordinateConverter
    {
        Coordinate convertImageToWorld(Point imageCoordinate);
        Point convertWorldToImage(Coordinate worldCoordinate);
    }
}
