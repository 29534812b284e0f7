namespace dradevex.gui
{
    /// <summary>The place chosen in RegionSelection; CenterLocation is null when none was chosen.</summary>
    public class AreaAndCenter
    {
        public INamedLocation CenterLocation;
    }
}
