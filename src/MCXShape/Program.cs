using System;

namespace MCXShape
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            return 0;
        }
    }
}
