/*
 * Runs Semweb.Program.Main from the SemwebConsole assembly by reflection, with the console
 * redirected, and checks that the printed store count is 9.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class SemwebTests
    {
        [Fact]
        public void MainFillsTheStoreAndPrintsItsCount()
        {
            MethodInfo main = Assembly.Load("SemwebConsole").GetType("Semweb.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            StringWriter output = new StringWriter();
            TextWriter consoleOut = Console.Out;
            TextReader consoleIn = Console.In;
            Console.SetOut(output);
            // Console input holds one empty line, so a read from the console in Main gets that
            // line instead of waiting.
            Console.SetIn(new StringReader(Environment.NewLine));
            try
            {
                // Main is static and nonpublic, so it is invoked with a null target and an empty
                // argument array. Any exception it throws arrives wrapped in a
                // TargetInvocationException.
                main.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // The console is restored even when Main throws, so later tests write to the real
                // console.
                Console.SetOut(consoleOut);
                Console.SetIn(consoleIn);
            }

            Assert.Contains("Store count : 9", output.ToString());
        }
    }
}
