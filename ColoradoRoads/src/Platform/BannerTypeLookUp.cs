/*
 * Base for lookups that map a banner type to an object, with subclasses supplying both the map and
 * the fallback value.
 */
using System.Collections.Generic;
using ColoradoRoads.Enums;

namespace ColoradoRoads.Platform
{
    public abstract class BannerTypeLookUp : IBannerTypeLookUp
    {
        protected abstract Dictionary<BannerType,object> Map { get; }

        protected abstract object Default { get; }

        public virtual object GetBannerType (BannerType type)
        {
            object model = null;
            // A null Map makes the comparison false, so a missing map and an unmapped type both
            // fall back to Default.
            if ( Map? .TryGetValue(type,out model) == true)
            {
                return model;
            }
            else
            {
                return Default;
            }
        }
    }
}
