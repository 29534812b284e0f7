using System.Collections.Generic;
using System;


namespace dradevex
{
	/// <summary>
	/// Class for renering a coordinate inside a string
	/// Can be configured to your liking ;)
	/// </summary>
	class CoordinateRenderer
	{
		/// <summary>
		/// Holds the destination format of the coordinate
		/// </summary>
		public DestinationFormat Format { get; set; }
	
		/// <summary>
		/// Default constructor
		/// </summary>
		public CoordinateRenderer()
		{
			Format = DestinationFormat.DD_MM_SS_SS;
		}
		
		/// <summary>
		/// Converts the given coordinate for rendering
		/// </summary>
		/// <param name="coord">Coordinate to render</param>
		/// <returns>Rendered coordinate as string</returns>
		public string ToString(Coordinate coord)
		{
			return ToString(coord, Format);
		}
		
		/// <summary>
		/// Returns a list of all format and their descriptions
		/// </summary>
		/// <returns>List of formats and descriptions</returns>
		public static FormatAndDescription[] GetFormats()
		{
			return new FormatAndDescription[]
			           {
			           	new FormatAndDescription(DestinationFormat.DD_DDDDDD,"DD.DDDDDD°"),
			           	new FormatAndDescription(DestinationFormat.DD_MM_MMMM,"DD°MM.MMMM''"),
			           	new FormatAndDescription(DestinationFormat.DD_MM_SS,"DD°MM'SS''"),
			           	new FormatAndDescription(DestinationFormat.DD_MM_SS_SS,"DD°MM'SS.SS''"),
			           };
		}
		
		/// <summary>
		/// Converts the specified coordinate into the given format
		/// </summary>
		/// <param name="coord">Coordinate to convert</param>
		/// <param name="format">Format to convert to</param>
		/// <returns>Rendered coordinate string</returns>
		public static string ToString(Coordinate coord, DestinationFormat format)
		{
			if(coord == null)
			{
				return "";
			}
			
			return "B: " + ToString(coord.getLatitude(),format) + " L: " + ToString(coord.getLongitude(),format);
		}
		
		/// <summary>
		/// Renders a value into a string
		/// </summary>
		/// <param name="value">Value to render</param>
		/// <param name="format">Destinationformat</param>
		/// <returns>String data</returns>
		private static string ToString(double value,DestinationFormat format)
		{
			if (value < 0) return "-" + ToString(-value, format);
			switch(format)
			{
				case DestinationFormat.DD_DDDDDD:
					return string.Format("{0:00.000000}°",value);

				case DestinationFormat.DD_MM_MMMM:
			    {
			        int intVal = (int)value;
			        double fraction = (value - intVal) * 60.0;
			        return string.Format("{0:00}°{1:00.0000}'", intVal, fraction);
			    }

				case DestinationFormat.DD_MM_SS:
			    {
			        int dd = (int)value;
			        double ff = (value - dd) * 60.0;
			        int mm = (int)ff;
			        ff = (ff - mm) * 60.0;
			        return string.Format("{0:00}°{1:00}'{2:00}''", dd, mm, (int)(ff + 1e-6));
			    }

				case DestinationFormat.DD_MM_SS_SS:
			    {
			        int dd = (int)value;
			        double ff = (value - dd) * 60.0;
			        int mm = (int)ff;
			        ff = (ff - mm) * 60.0;
			        return string.Format("{0:00}°{1:00}'{2:00.00}''", dd, mm, ff);
			    }

				default:
					return value.ToString();
			}
		}
		
		/// <summary>
		/// Defines all available format destinations
		/// </summary>
		public enum DestinationFormat
		{
			DD_DDDDDD,
			DD_MM_MMMM,
			DD_MM_SS,
			DD_MM_SS_SS,
		}
		
		/// <summary>
		/// Small helper class for format and description
		/// </summary>
		public class FormatAndDescription
		{
			/// <summary>
			/// Gets the format of this object
			/// </summary>
			public DestinationFormat Format { get; private set; }
			/// <summary>
			/// Gets the description of this object
			/// </summary>
			public string Description { get; private set; }
		
			/// <summary>
			/// Default constructor
			/// </summary>
			/// <param name="format">Format of this object</param>
			/// <param name="description">Description of this object</param>
			public FormatAndDescription(DestinationFormat format, string description)
			{
				this.Format = format;
				this.Description = description;
			}
		
			/// <summary>
			/// Converts this object to string
			/// </summary>
			/// <returns>Description string</returns>
			public override string ToString()
			{
				return this.Description;
			}
		}
	}
}
