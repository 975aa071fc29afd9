// Stand-in for the tool maker's data center (Torrozo.Core.RT.DataCenter), which can't be had:
// values are published by module and name as getters, and Poll calls the getter. There is no
// database here, so FLAG.SaveDB changes nothing.
using System;
using System.Collections.Concurrent;

namespace Torrozo.Core.RT.DataCenter
{
    public class SubscriptionAttribute : Attribute
    {
        public enum FLAG
        {
            None,
            SaveDB
        }
    }

    public static class DATA
    {
        private static readonly ConcurrentDictionary<string, Func<object>> _getters = new ConcurrentDictionary<string, Func<object>>();

        public static void Subscribe(string module, string name, Func<object> getter, SubscriptionAttribute.FLAG flag = SubscriptionAttribute.FLAG.None)
        {
            _getters[module + "." + name] = getter;
        }

        public static object Poll(string module, string name)
        {
            return _getters.TryGetValue(module + "." + name, out var getter) ? getter() : null;
        }
    }
}
