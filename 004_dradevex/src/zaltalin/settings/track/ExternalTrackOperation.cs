using zaltalin.Gui.property;

namespace zaltalin.settings.track
{
    /// <summary>
    /// A command line the user runs on a track; only enabled operations are offered.
    /// </summary>
    [Configurable(Name = "Operation")]
    public class ExternalTrackOperation
    {
        [Configurable(Name = "Aktiv")]
        public bool IsEnabled { get; set; }

        [Configurable(Name = "Name")]
        public string DisplayName { get; set; } = "";

        [Configurable(Name = "Kommandozeile")]
        public string CommandLine { get; set; } = "";
    }
}
