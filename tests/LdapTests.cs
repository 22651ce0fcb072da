using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Program.Tests
{
    /// <summary>Starts the LDAP stand-in (stubs/ldap/slapd) once for the tests that search the domain.</summary>
    public class LdapFixture : IDisposable
    {
        public LdapFixture() { Runner.Tool("bash", "stubs/ldap/slapd start", Runner.Root); }
        public void Dispose() { Runner.Tool("bash", "stubs/ldap/slapd stop", Runner.Root); }
    }

    [CollectionDefinition("ldap")]
    public class LdapCollection : ICollectionFixture<LdapFixture> { }

    [Collection("ldap")]
    public class LdapTests
    {
        const string JdoeGroups = "cn=SP Admins,ou=Users,dc=norrezo,dc=local|cn=Backup Operators,ou=Users,dc=norrezo,dc=local";

        [Fact]
        public void GetUserGroupWritesTheUsersGroups()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Run(run, "NorreZoGetUserGroup.exe", "127.0.0.1 jdoe", out string output));

            Assert.Equal("2", output.Trim());
            Assert.Equal(JdoeGroups, File.ReadAllText(Path.Combine(run, "groups.txt")).Trim());
        }

        [Fact]
        public void GetUserGroupWritesNoFileWithoutGroupsOrUser()
        {
            string run = Runner.NewRunDir();

            Runner.Run(run, "NorreZoGetUserGroup.exe", "127.0.0.1 jdoe", out _);
            Runner.Run(run, "NorreZoGetUserGroup.exe", "127.0.0.1 nobody", out _);
            Assert.False(File.Exists(Path.Combine(run, "groups.txt")));
            Runner.Run(run, "NorreZoGetUserGroup.exe", "127.0.0.1 guest1", out _);

            Assert.False(File.Exists(Path.Combine(run, "groups.txt")));
        }

        [Fact]
        public void GetUserGroupMatchesMetacharactersLiterally()
        {
            string run = Runner.NewRunDir();

            Runner.Run(run, "NorreZoGetUserGroup.exe", "127.0.0.1 \"sp*\"", out _);

            Assert.Equal("cn=SP Admins,ou=Users,dc=norrezo,dc=local", File.ReadAllText(Path.Combine(run, "groups.txt")).Trim());
        }

        [Fact]
        public void UPProcProxyRunsGetUserGroupAsTheAccount()
        {
            string run = Runner.NewRunDir();
            string groups = Path.Combine(run, "groups.txt");

            Assert.Equal(0, Runner.Run(run, "UPProcProxy.exe", "\"NORREZO\\administrator\" \"Passw0rd!\" jdoe 127.0.0.1", out _));

            var wait = Stopwatch.StartNew();
            while (!File.Exists(groups) && wait.Elapsed.TotalSeconds < 60) Thread.Sleep(200);
            Thread.Sleep(500);
            Assert.Equal(JdoeGroups, File.ReadAllText(groups).Trim());
        }

        [Fact]
        public void AveAccountManagerReportsTheAccountAndItsGroupType()
        {
            string run = Runner.NewRunDir();
            Directory.CreateDirectory(Path.Combine(run, "Other", "Usage"));

            Runner.Run(run, "AveAccountManager.exe", "127.0.0.1 jdoe", out string user);
            Runner.Run(run, "AveAccountManager.exe", "127.0.0.1 \"SP Admins\"", out string group);

            Assert.Contains("found=\"true\" userName=\"jdoe\" userDomain=\"NORREZO\" />", user);
            Assert.Contains("found=\"true\" userName=\"SP Admins\" userDomain=\"NORREZO\" groupType=\"GLOBALSECURITY\" />", group);
            Assert.True(File.Exists(Path.Combine(run, "Other", "Usage", "NorreZo_System.dat")));
        }

        [Fact]
        public void AveAccountManagerReportsAnUnknownAccountAsNotFound()
        {
            string run = Runner.NewRunDir();
            Directory.CreateDirectory(Path.Combine(run, "Other", "Usage"));

            Runner.Run(run, "AveAccountManager.exe", "127.0.0.1 nobody", out string output);

            Assert.EndsWith("found=\"false\" />", output.Trim());
        }
    }
}
