// Stand-in for MvvmCross 5 (not served by any registry here): the linker attribute of its JSON
// plugin.
using System;

namespace MvvmCross.Plugins.Json
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
