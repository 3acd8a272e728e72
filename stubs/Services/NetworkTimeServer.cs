// Stand-in for the network time server that the game asks for the current time. It answers from
// this machine's clock; no address is contacted.
using System;

namespace CibaNet
{
    public static class NetworkTimeServer
    {
        /// <summary>Asks for the current time; the answer comes back through the callback.</summary>
        public static void Request(Action<bool, DateTime> onAnswer)
        {
            onAnswer(true, DateTime.Now);
        }
    }
}
