/*
 * Runs the host over the console streams and returns its exit code.
 */
using System;

namespace ZooHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return new Runner(args).Run(Console.In, Console.Out, Console.Error);
        }
    }
}
