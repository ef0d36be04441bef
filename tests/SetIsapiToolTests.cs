using System.IO;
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
            string commands = WriteCommands(dir, $"echo one > '{output}'", $"echo two >> '{output}'");
            Assert.True(SetIsapiTool.Shellone(commands));
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(output));
        }

        [Fact]
        public void Shellone_ErrorStreamGivesFalse()
        {
            string commands = WriteCommands(Directory.CreateTempSubdirectory().FullName, "echo bad 1>&2");
            Assert.False(SetIsapiTool.Shellone(commands));
        }
    }
}
