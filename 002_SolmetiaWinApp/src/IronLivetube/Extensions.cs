using System;
using System.Collections.Generic;
using System.Reflection;

namespace Solmetia.WinApp.IronLivetube {
    public static class Extensions {
        /// <summary>
        /// apply action with enumerable
        /// </summary>
        /// <typeparam name="T">type of elements in <paramref name="arr"/></typeparam>
        /// <param name="arr">target array</param>
        /// <param name="action">action to be applied</param>
        public static void ForEach<T>(this IEnumerable<T> arr, Action<T> action) {
            // Runs eagerly, unlike LINQ, and enumerates the sequence exactly once.
            foreach (var item in arr) {
                action(item);
            }
        }

        /// <summary>
        /// apply action with enumerable with like enumerate()
        /// </summary>
        /// <typeparam name="T">type of elements in <paramref name="arr"/></typeparam>
        /// <param name="arr">target array</param>
        /// <param name="action">action to be applied</param>
        public static void ForEach<T>(this IEnumerable<T> arr, Action<T, int> action) {
            // The index is zero-based and counts the items passed so far, e.g. items a, b give (a,
            // 0) then (b, 1).
            var index = 0;
            foreach (var item in arr) {
                action(item, index);
                index++;
            }
        }

        public static TResult Let<TArgument, TResult>(this TArgument obj, Func<TArgument, TResult> action) {
            return action(obj);
        }

        /// <summary>
        /// Copies the fields one by one through MemberwiseClone, so reference fields in the copy
        /// point at the same objects as the original. The copy has the runtime type of obj.
        /// </summary>
        public static T ShallowCopy<T>(this T obj) where T : class {
            return typeof(T).InvokeMember(
                "MemberwiseClone",
                BindingFlags.NonPublic | 
                BindingFlags.Instance | 
                BindingFlags.InvokeMethod,
                null, obj, null) as T;
        }
    }
}
