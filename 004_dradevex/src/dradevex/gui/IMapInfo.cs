namespace dradevex.gui
{
    //provide some info about map border or scale of images to real coordinates
    public interface IMapInfo
    {
        double getScale();
    }
}
