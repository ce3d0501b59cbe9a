// Stand-in web server for the outside servers the programs call (see README). Placeholder entry
// point; the server itself is written in StandInServer.cs.
namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
