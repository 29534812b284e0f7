namespace dradevex {
	/// <summary>A position on the earth in degrees (WGS84).</summary>
	public class WorldCoordinate {
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}
