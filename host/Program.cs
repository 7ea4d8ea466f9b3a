using System;

namespace Host
{
    // The start of the program: it will do Unity's part for the game's scripts.
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
