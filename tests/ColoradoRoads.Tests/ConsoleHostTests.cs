using System;
using System.IO;
using Xunit;

namespace ColoradoRoads.Tests
{
    public class ConsoleHostTests
    {
        [Fact]
        public void TypedLinesOpenTheMenuAnAlertPageAndARow()
        {
            var output = new StringWriter();
            var input = new StringReader("run ShowMenuCommand\nselect 7\nselect 2\nselect 99\nfly\nquit\n");
            var (oldIn, oldOut) = (Console.In, Console.Out);
            Console.SetIn(input);
            Console.SetOut(output);
            try
            {
                ConsoleHost.Program.Main(new[] { Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json") });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }

            var text = output.ToString();
            Assert.Contains("=== I-70 Travel Info ===", text);
            Assert.Contains("--- Favorites tab ---", text);
            Assert.Contains("=== Menu ===", text);
            Assert.Contains("ScreenTitle: Incidents", text);
            Assert.Contains("=== Road Details ===", text);
            Assert.Contains("There is no row 99.", text);
            Assert.Contains("Type: run <Command> [row]", text);
        }
    }
}
