// Stand-in for the tool maker's framework log (Aitex.Core.RT.Log.LOG), which can't be had:
// errors go to standard error.
using System;

namespace Aitex.Core.RT.Log
{
    public static class LOG
    {
        public static void Error(string message, int skipFrames)
        {
            Console.Error.WriteLine("ERROR | " + message);
        }
    }
}
