using zaltalin.Gui.property;

namespace ralnoVan.settings.groups
{
    /// <summary>
    /// settings group: user data
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// login data
        /// </summary>
        [Configurable(Name="Login Daten")]
        public LoginData LoginData { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        public UserData()
        {
            LoginData = new LoginData();
        }
    }

    /// <summary>
    /// Login data itself
    /// </summary>
    public class LoginData {
        /// <summary>
        /// name
        /// </summary>
        [Configurable(Name="Benutzername")]
        public string UserName { get; set; }

        /// <summary>
        /// password
        /// </summary>
        [Configurable(Name="Passwort", Password=true)]
        public string Password { get; set; }
    }
}
