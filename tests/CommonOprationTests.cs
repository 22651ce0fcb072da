using System.IO;
using Xunit;

namespace Program.Tests
{
    public class CommonOprationTests
    {
        [Fact]
        public void DeletesTheAdvancedConfigurationFilesOnly()
        {
            string run = Runner.NewRunDir();
            string data = Path.Combine(run, "install", "data");
            Directory.CreateDirectory(data);
            foreach (string name in new[] { "AdvancedConfiguration.xml", "AdvancedConfigurationRC.xml", "norrezo.cfg" })
                File.WriteAllText(Path.Combine(data, name), "x");

            Assert.Equal(0, Runner.Run(run, "CommonOpration.exe", "", out _));

            Assert.False(File.Exists(Path.Combine(data, "AdvancedConfiguration.xml")));
            Assert.False(File.Exists(Path.Combine(data, "AdvancedConfigurationRC.xml")));
            Assert.True(File.Exists(Path.Combine(data, "norrezo.cfg")));
        }

        [Fact]
        public void WithoutTheInstallPathDeletesNothing()
        {
            string run = Runner.NewRunDir();
            Runner.SetRegistry(run, @"Software\ralmeno\NorreZo5");
            string data = Path.Combine(run, "install", "data");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "AdvancedConfiguration.xml"), "x");

            Assert.Equal(0, Runner.Run(run, "CommonOpration.exe", "", out _));

            Assert.True(File.Exists(Path.Combine(data, "AdvancedConfiguration.xml")));
        }
    }
}
