using System;
using System.IO;
using Xunit;

namespace ColoradoRoads.Tests
{
    public class ConsoleHostTests
    {
        [Fact]
        public void StartsOnAnEmptySettingsFileWithTheI70ScreenAndItsTabs()
        {
            var output = new StringWriter();
            var input = new StringReader("quit\n");
            // Console.In and Console.Out are process-wide, so the old streams are kept here and
            // put back in the finally block. Otherwise a failing run would leave later tests
            // reading this "quit" reader and writing into this StringWriter.
            var (oldIn, oldOut) = (Console.In, Console.Out);
            Console.SetIn(input);
            Console.SetOut(output);
            try
            {
                // Path.GetTempFileName creates an empty file, so the host starts with no stored
                // values.
                ConsoleHost.Program.Main(new[] { Path.GetTempFileName() });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }

            // The host's whole session is read back as one string after Main returns, so each
            // check below only needs the text to appear somewhere in it.
            var text = output.ToString();
            Assert.Contains("=== I-70 Travel Info ===", text);
            Assert.Contains("--- Info tab ---", text);
            Assert.Contains("--- RoadWorks tab ---", text);
            Assert.Contains("--- Favorites tab ---", text);
            // The server's I-70 notifications, road work segments and diagram.
            Assert.Contains("Title: Chain law, Id: 14", text);
            Assert.Contains("Title: Aspen Ridge to Elk Meadow", text);
            Assert.Contains("TrafficLevel: Stopped", text);
        }
    }
}
