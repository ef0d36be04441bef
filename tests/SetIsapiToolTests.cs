/*
 * Tests Shellone by writing shell command lines to a temporary file and passing its path,
 * expecting true with the lines run in order, and false when a line writes to the error stream.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace IsaiTool.Tests
{
    public class SetIsapiToolTests
    {
        private static string WriteCommands(string dir, params string[] lines)
        {
            string commands = Path.Combine(dir, "commands.txt");
            File.WriteAllLines(commands, lines);
            return commands;
        }

        [Fact]
        public void Shellone_RunsEachLineInOrder()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string output = Path.Combine(dir, "out.txt");
            // The second line appends, so the file holds "one" then "two" only if both lines ran
            // in that order.
            string commands = WriteCommands(dir, $"echo one > '{output}'", $"echo two >> '{output}'");
            Assert.True(SetIsapiTool.Shellone(commands));
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(output));
        }

        [Theory]
        [InlineData("echo bad 1>&2")]
        [InlineData("yes x | head -n 100000 1>&2")] // more than a pipe holds
        public void Shellone_ErrorStreamGivesFalse(string line)
        {
            string commands = WriteCommands(Directory.CreateTempSubdirectory().FullName, line);
            // A worker task with a 30-second wait turns a hang into a failed assertion.
            Task<bool> run = Task.Run(() => SetIsapiTool.Shellone(commands));
            Assert.True(run.Wait(30000), "Shellone did not return");
            Assert.False(run.Result);
        }
    }
}
