/*
 * Startup bootstrap action that loads the ReflectionEx plugin through its PluginLoader.
 */
using MvvmCross.Plugins.ReflectionEx;
using MvvmCross.Platform.Plugins;

namespace ColoradoRoads.Droid.Bootstrap
{
    public class ReflectionExPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
