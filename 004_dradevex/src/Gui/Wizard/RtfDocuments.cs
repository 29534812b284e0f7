namespace Gui.Wizard
{
    /// <summary>
    /// The wizard's texts for the user.
    /// </summary>
    public class RtfDocuments
    {
        public static string getLocalString(string key)
        {
            return dradevex.Properties.inst().getLocalString(key);
        }
    }
}
