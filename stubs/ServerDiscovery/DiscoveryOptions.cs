// Stand-in for the discovery library's settings (Quest.ServerDiscovery.Engine.Configuration), which
// cannot be had here: the options that the plug-in's pages show, kept in one XML file.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quest.ServerDiscovery.Engine.Configuration.Logins;

namespace Quest.ServerDiscovery.Engine.Configuration.Logins
{
    public enum LoginType { Windows, SqlServer }

    public class Login
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}

namespace Quest.ServerDiscovery.Engine.Configuration
{
    /// <summary>
    /// The discovery settings. Instance is loaded from DiscoveryUserFolder on first read, with the
    /// defaults below when no settings are stored there.
    /// </summary>
    public class DiscoveryOptions
    {
        public const string DiscoveryAppName = "Server Discovery";
        private const string OptionsFileName = "DiscoveryOptions.xml";
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DiscoveryOptions));
        private static DiscoveryOptions instance;

        public DiscoveryOptions()
        {
            ShowWizardOnStartup = true;
            ShowWelcomeWizardPage = true;
            ShowFinishWizardPage = true;
            UseCurrentLoginForWinAuth = true;
            UseCurrentLoginForSQLAuth = true;
            WindowsLogins = new List<Login>();
            SQLLogins = new List<Login>();
            DomainSearchTimeout = 60;
            EnablePing = true;
            PingTimeout = 300;
        }

        /// <summary>
        /// The folder of the settings and the log; it ends with a path separator.
        /// </summary>
        public static string DiscoveryUserFolder { get; private set; }

        public static DiscoveryOptions Instance
        {
            get
            {
                if (instance == null)
                {
                    string file = DiscoveryUserFolder + OptionsFileName;
                    if (File.Exists(file))
                        using (FileStream stream = File.OpenRead(file))
                            instance = (DiscoveryOptions)serializer.Deserialize(stream);
                    else
                        instance = new DiscoveryOptions();
                }
                return instance;
            }
        }

        public bool ShowWizardOnStartup { get; set; }

        public bool ShowWelcomeWizardPage { get; set; }

        public bool ShowFinishWizardPage { get; set; }

        public bool DontRemoveMissingServersFromBaseline { get; set; }

        public bool UseCurrentLoginForWinAuth { get; set; }

        public bool UseWindowsLoginsList { get; set; }

        public List<Login> WindowsLogins { get; set; }

        public bool UseCurrentLoginForSQLAuth { get; set; }

        public bool UseSQLLoginsList { get; set; }

        public List<Login> SQLLogins { get; set; }

        public int DomainSearchTimeout { get; set; }

        public bool EnablePing { get; set; }

        public int PingTimeout { get; set; }

        public bool AutoTrySQLLogins { get; set; }

        /// <summary>
        /// Sets the folder and creates it. Another folder than before drops the loaded Instance.
        /// </summary>
        public static void SetDiscoveryUserFolder(string folder)
        {
            folder = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (folder != DiscoveryUserFolder)
                instance = null;
            DiscoveryUserFolder = folder;
            Directory.CreateDirectory(folder);
        }

        public static void SaveDiscoveryOptions()
        {
            using (FileStream stream = File.Create(DiscoveryUserFolder + OptionsFileName))
                serializer.Serialize(stream, Instance);
        }
    }
}
