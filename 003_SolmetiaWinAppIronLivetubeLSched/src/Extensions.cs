/*
 * Adds fluent helpers for any value or sequence. ForEach runs an action per item, optionally with
 * a zero-based index. Let maps a value through a function, and Do runs an action and returns the
 * same value.
 */
using System;
using System.Collections.Generic;

namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    public static class Extensions
    {
        static public void ForEach<T>(this IEnumerable<T> array, Action<T> action)
        {
            foreach(var x in array)
            {
                action(x);
            }
        }
        static public void ForEach<T>(this IEnumerable<T> array, Action<T, int> action)
        {
            int count = 0;
            foreach (var x in array)
            {
                // count++ passes the current index and then increments it, so the first item gets
                // 0.
                action(x, count++);
            } 
        }
        static public TRet Let<TArg, TRet>(this TArg obj, Func<TArg, TRet> action)
        {
            return action(obj);        
        }
        static public T Do<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
