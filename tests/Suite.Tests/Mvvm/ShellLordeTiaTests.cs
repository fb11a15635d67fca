using LordeTia.Shell.ViewModels;
using Xunit;

namespace Suite.Tests.Mvvm
{
    public class ShellLordeTiaTests
    {
        [Fact]
        public void The_shell_shows_the_version_as_the_release_without_its_last_number()
        {
            var shell = new ShellViewModel();

            Assert.Equal(3, shell.Versao.Split('.').Length);
            Assert.StartsWith(shell.Versao + ".", shell.Release);
        }
    }
}
