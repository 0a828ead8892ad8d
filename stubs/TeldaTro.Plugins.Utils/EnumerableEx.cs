// Stand-in for the maker's unpublished TeldaTro.Plugins.Utils: the enumerable helpers that the
// core and the Droid views call, written from those callers.
using System;
using System.Collections.Generic;
using MvvmCross.Platform.IoC;

namespace TeldaTro.Plugins.Utils
{
    public static class EnumerableEx
    {
        public static void ForEach<T>(this IEnumerable<T> This, Action<T> action)
        {
            foreach (var item in This)
            {
                action(item);
            }
        }

        public static void ForEach<T>(this IEnumerable<T> This, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in This)
            {
                action(item, index++);
            }
        }

        /// <summary>
        /// Puts one item of <paramref name="other"/> after every <paramref name="step"/> items of
        /// this list, in order, while both last; the rest of this list follows unchanged.
        /// </summary>
        public static List<T> MergeWith<T>(this List<T> This, List<T> other, int step)
        {
            var result = new List<T>();
            var next = 0;
            for (var i = 0; i < This.Count; i++)
            {
                result.Add(This[i]);
                if ((i + 1) % step == 0 && next < other.Count)
                {
                    result.Add(other[next++]);
                }
            }

            return result;
        }

        /// <summary>
        /// Registers each class under its interfaces, a new instance for every resolve.
        /// </summary>
        public static void RegisterAsMultiInstance(this IEnumerable<MvxTypeExtensions.ServiceTypeAndImplementationTypePair> This)
        {
            This.RegisterAsDynamic();
        }
    }
}
