// Part of the stand-in (see StandInServer.cs): the live site, the wiki, the feed, the error report.
using System.Net;

namespace StandIn
{
    sealed class LiveSite
    {
        public LiveSite(string worldPath)
        {
        }

        /// <summary>
        /// Answers the request when its host is one this part serves; false otherwise.
        /// </summary>
        public bool Handle(HttpListenerContext context)
        {
            return false;
        }
    }
}
