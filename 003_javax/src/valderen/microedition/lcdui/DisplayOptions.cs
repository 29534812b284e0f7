/*
 * Holds static display options for a MIDlet. The orientation setter has an empty body.
 */
namespace valderen.microedition.lcdui
{
	using javax.microedition.midlet;

	/// <summary>
	/// Zusatzoptionen zur Displayeinstellung.
	/// </summary>
	public class DisplayOptions
	{
        public static void setRequestedOrientationMode(MIDlet midlet, int mode)
        {
            
        }
	}
}
