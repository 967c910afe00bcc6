using System.Configuration;

namespace TORDABEX.Galaxy.Common.Properties
{
    /// <summary>
    /// Adds the HasToSendEvent_&lt;EventType&gt; settings that the application's configuration file
    /// lists, which GalaxyEventTypes reads; an event type with no such setting follows
    /// DevMode_AddNotFoundEventByDefault.
    /// </summary>
    public sealed partial class CommonSettings
    {
        public CommonSettings()
        {
            ClientSettingsSection section = ConfigurationManager.GetSection("applicationSettings/" + typeof(CommonSettings).FullName) as ClientSettingsSection;
            if (section == null)
            {
                return;
            }
            SettingsAttributeDictionary attributes = new SettingsAttributeDictionary { { typeof(ApplicationScopedSettingAttribute), new ApplicationScopedSettingAttribute() } };
            foreach (SettingElement setting in section.Settings)
            {
                if (setting.Name.StartsWith("HasToSendEvent_"))
                {
                    Properties.Add(new SettingsProperty(setting.Name, typeof(string), Properties["DevMode_Enable"].Provider, true, setting.Value.ValueXml.InnerText, SettingsSerializeAs.String, attributes, false, false));
                }
            }
        }
    }
}
