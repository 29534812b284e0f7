/*
 * Reads and writes string settings addressed by section and name.
 */
namespace dradevex
{
	public interface IValueSource
	{
		string getString(
			string section,
			  string name);
		void setString(
			string section,
		 string name,
		 string value);
	}
}
