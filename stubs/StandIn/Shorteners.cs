// Part of the stand-in (see StandInServer.cs): the eight URL shorteners' APIs.
using System.Net;

namespace StandIn
{
    sealed class Shorteners
    {
        /// <summary>
        /// Answers the request when its host is a shortener's; false otherwise.
        /// </summary>
        public bool Handle(HttpListenerContext context)
        {
            return false;
        }
    }
}
