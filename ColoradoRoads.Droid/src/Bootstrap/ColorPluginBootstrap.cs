/*
 * Each class ties one MvvmCross plugin loader into startup by deriving from
 * MvxPluginBootstrapAction with that loader as the type argument. The class bodies are empty
 * because the generic base does the loading. Adding or removing a plugin means adding or removing
 * one such class.
 */
using MvvmCross.Platform.Plugins;

namespace ColoradoRoads.Droid.Bootstrap
{
	public class ColorPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Color.PluginLoader>
	{
	}

	public class FilePluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
	{
	}

	public class LocationPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Location.PluginLoader>
	{
	}

	public class MessengerPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
	{
	}

	public class NetworkPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Network.PluginLoader>
	{
	}

	public class VisibilityPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Visibility.PluginLoader>
	{
	}

	public class WebBrowserPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.WebBrowser.PluginLoader>
	{
	}

	public class JsonPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
	{
	}

	public class DownloadCachePluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
	{
	}
}
