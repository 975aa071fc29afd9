// Stand-in for the tool maker's framework (Torrozo.Core.Util.Singleton), which can't be had:
// one lazily created instance per type, also usable as a base class.
using System;

namespace Torrozo.Core.Util
{
    public class Singleton<T> where T : class, new()
    {
        private static readonly Lazy<T> _instance = new Lazy<T>(() => new T());

        public static T Instance
        {
            get { return _instance.Value; }
        }
    }
}
