// Stand-in for the host application's common library (CECommon): the settings profile that the
// host hands to an activity.
namespace CECommon.Settings
{
    /// <summary>The settings of the activity profile being executed.</summary>
    public class SettingsProfile
    {
    }
}
