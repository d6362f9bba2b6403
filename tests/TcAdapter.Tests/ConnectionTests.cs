/*
 * Each test connects a TcAdapterManager to a site whose name no other test uses, through the
 * Gateway helper, so server state does not carry over between tests. The tests cover the
 * credentials and Group and Role values after connecting, browsing folders one level at a time,
 * and filtering the project list. A refused connection surfaces as TcGatewayAdapterException and
 * leaves IsConnected false. A group, role or volume problem surfaces as TcGatewayAdapterWarning,
 * and the session stays open.
 */
using System.Linq;
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.TcAdapter;
using Xunit;

namespace TcAdapter.Tests
{
    /// <summary>
    /// Key exchange, connect, the Home folder and the user's projects.
    /// </summary>
    public class ConnectionTests
    {
        [Fact]
        public void ConnectFillsInGroupAndRoleAndDisconnectEndsTheSession()
        {
            var adapter = new TcAdapterManager();
            // No group or role is passed, and Gateway.Connect returns the same dictionary it gave
            // adapter.Connect, so the Group and Role entries read below must have been added by
            // the adapter during connect.
            var parameters = Gateway.Connect(adapter, "connect", "engineer");

            Assert.True(adapter.IsConnected);
            Assert.True(adapter.IsTcServerUTF8Enabled());
            Assert.Equal("Engineering", parameters["Group"]);
            Assert.Equal("Designer", parameters["Role"]);
            Assert.True(adapter.Disconnect());
            Assert.False(adapter.IsConnected);
        }

        [Fact]
        public void HomeFolderAndItsSubfolders()
        {
            var adapter = Gateway.Connect("folders");

            // Null asks for the root, and each returned folder passed back in yields its children.
            var home = adapter.GetTeamCenterFolderHierarchy(null);
            var libraries = adapter.GetTeamCenterFolderHierarchy(home).Children;
            var drives = adapter.GetTeamCenterFolderHierarchy(libraries[0]).Children;

            Assert.Equal("Home", home.FolderName);
            Assert.Equal(new[] { "Libraries", "Projects" }, libraries.Select(f => f.FolderName));
            // Assert.Same requires the child's Parent to be the very instance passed in, not an
            // equal copy.
            Assert.Same(home, libraries[0].Parent);
            Assert.Equal("Drives", Assert.Single(drives).FolderName);
        }

        [Fact]
        public void ProjectsLeaveOutInactiveAndUnprivilegedOnes()
        {
            var adapter = Gateway.Connect("projects");

            var projects = adapter.GetProjects();

            Assert.Equal("Packaging Line", Assert.Single(projects, p => p.Key == "P100").Value);
            // Together with the predicate check above, this requires P100 to be the only project
            // returned.
            Assert.Single(projects);
        }

        [Fact]
        public void WrongPasswordIsAConnectionError()
        {
            var adapter = new TcAdapterManager();

            // Overrides the default password, which for engineer is "engineer1".
            var error = Assert.Throws<TcGatewayAdapterException>(() => Gateway.Connect(adapter, "password", "engineer", "wrong"));

            Assert.Equal("ConnectionError", error.MessageId);
            Assert.False(adapter.IsConnected);
        }

        [Theory]
        [InlineData("Engineering", "Technician", "Designer")]
        [InlineData("Sales", null, "Designer")]
        public void GroupOrRoleTheUserLacksWarnsAfterConnecting(string group, string role, string defaultRole)
        {
            var adapter = new TcAdapterManager();

            // The first row names a role the user lacks, and the second a group with no role. Both
            // rows expect connect to complete, throw the warning, and leave the default role in
            // ConnectionCredentials.
            var warning = Assert.Throws<TcGatewayAdapterWarning>(() => Gateway.Connect(adapter, "role", "engineer", null, group, role));

            Assert.Equal("RoleWarning", warning.MessageId);
            Assert.True(adapter.IsConnected);
            Assert.Equal(defaultRole, adapter.ConnectionCredentials["Role"]);
        }

        [Fact]
        public void UserWithoutVolumeWarns()
        {
            var adapter = new TcAdapterManager();

            var warning = Assert.Throws<TcGatewayAdapterWarning>(() => Gateway.Connect(adapter, "volume", "guest"));

            Assert.Equal("TcVolumeNullWarning", warning.MessageId);
            Assert.True(adapter.IsConnected);
        }

        [Theory]
        [InlineData(10, "TcClientMajorVersionGreaterError")]
        [InlineData(12, "TcClientMajorVersionLesserError")]
        public void ServerOfAnotherMajorVersionIsRefused(int serverMajorVersion, string messageId)
        {
            // The server's major version is arranged on the site before the adapter connects, and
            // each row pairs it with the error id the test expects.
            Gateway.Site("version" + serverMajorVersion).ServerMajorVersion = serverMajorVersion;
            var adapter = new TcAdapterManager();

            var error = Assert.Throws<TcGatewayAdapterException>(() => Gateway.Connect(adapter, "version" + serverMajorVersion, "engineer"));

            Assert.Equal(messageId, error.MessageId);
            Assert.False(adapter.IsConnected);
        }

        [Fact]
        public void CallBeforeConnectIsANoConnectionError()
        {
            // The adapter was never connected.
            var error = Assert.Throws<TcGatewayAdapterException>(() => new TcAdapterManager().GetProjects());

            Assert.Equal("NoConnectionError", error.MessageId);
        }
    }
}
