/*
 * Startup bootstrap action that loads the Settings plugin through its PluginLoader.
 */
using Cheesebaron.MvxPlugins.Settings;
using MvvmCross.Platform.Plugins;

namespace ColoradoRoads.Droid.Bootstrap
{
    public class SettingsPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {

    }
}
