/*
 * Declares two attributes: a marker with no data, and one carrying a section name set when
 * constructed.
 */
namespace dradevex
{
	public class StoreAndLoadPropertyAttribute : System.Attribute
	{
		public StoreAndLoadPropertyAttribute()
		{
		}
	}

	public class StoreAndLoadSection : System.Attribute
	{
		public StoreAndLoadSection(string section_name)
		{
			SectionName = section_name;
		}

		public string SectionName { get; set; }
	}
}
