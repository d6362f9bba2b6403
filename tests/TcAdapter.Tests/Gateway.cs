using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Soa.Client;

namespace TcAdapter.Tests
{
    /// <summary>
    /// Does the gateway host's part for the tests: each test names a stand-in site of its own.
    /// </summary>
    internal static class Gateway
    {
        /// <summary>
        /// Gets the server address of a test's own site.
        /// </summary>
        /// <param name="siteName">The site's name.</param>
        /// <returns>The address.</returns>
        public static string Address(string siteName)
        {
            // A distinct path per site name keeps the state of tests running in parallel apart.
            return "http://tc-tests:7001/" + siteName;
        }

        /// <summary>
        /// Gets a test's own site, to arrange server state as an administrator would.
        /// </summary>
        /// <param name="siteName">The site's name.</param>
        /// <returns>The site.</returns>
        public static Site Site(string siteName)
        {
            // This must match what Connect sends: Server is the address and Instance is "tc", so
            // the site lives at the address plus "/tc".
            return Teamcenter.Soa.Client.Site.Get(Address(siteName) + "/tc");
        }

        /// <summary>
        /// Connects a new adapter to a test's site as the host does.
        /// </summary>
        /// <param name="siteName">The site's name.</param>
        /// <param name="user">The user id.</param>
        /// <param name="password">The password; by default the site's password of the user.</param>
        /// <param name="group">The group, if any.</param>
        /// <param name="role">The role, if any.</param>
        /// <returns>The adapter.</returns>
        public static TcAdapterManager Connect(string siteName, string user = "engineer", string password = null, string group = null, string role = null)
        {
            var adapter = new TcAdapterManager();
            Connect(adapter, siteName, user, password, group, role);
            return adapter;
        }

        /// <summary>
        /// Connects an adapter to a test's site as the host does.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="siteName">The site's name.</param>
        /// <param name="user">The user id.</param>
        /// <param name="password">The password; by default the site's password of the user.</param>
        /// <param name="group">The group, if any.</param>
        /// <param name="role">The role, if any.</param>
        /// <returns>The connection parameters.</returns>
        public static Dictionary<string, string> Connect(TcAdapterManager adapter, string siteName, string user, string password = null, string group = null, string role = null)
        {
            // Group and Role are added only when given. Leaving them out lets the adapter pick the
            // user's defaults and write them back here.
            var parameters = new Dictionary<string, string> { { "Server", Address(siteName) }, { "Instance", "tc" }, { "UserName", user } };
            if (group != null)
            {
                parameters.Add("Group", group);
            }

            if (role != null)
            {
                parameters.Add("Role", role);
            }

            // The default password is the user id followed by "1", for example "engineer" gives
            // "engineer1". EncryptPassword must run before Connect, because it also hands the
            // adapter the key to decrypt with.
            adapter.Connect(parameters, EncryptPassword(adapter, password ?? user + "1"));
            return parameters;
        }

        /// <summary>
        /// Creates a library or project item with revision A and its file, named after it, in the Home folder.
        /// </summary>
        /// <param name="adapter">The connected adapter.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">Library or project.</param>
        /// <param name="fileName">The file's name; by default the name with the TIA extension.</param>
        /// <returns>The object created.</returns>
        public static ITcGatewayObject CreateItem(TcAdapterManager adapter, string name, VersionedObjectType type = VersionedObjectType.LibraryObject, string fileName = null)
        {
            var teamcenterType = type == VersionedObjectType.LibraryObject ? "T4TiaLibrary" : "T4TiaProject";
            // Each call takes fresh ids from the site, so an item created here never reuses ids
            // fetched earlier.
            var ids = adapter.GetItemIdAndRevisionId(teamcenterType);
            var tcObject = new TcGatewayObject { ItemId = ids["ItemId"], RevisionId = ids["RevisionId"], Name = name, Type = type, TeamcenterType = teamcenterType, Comment = "First" };
            // The file's content is the item's name, which FetchObject tests read back.
            tcObject.ArchiveFilePath = WriteFile(fileName ?? name + (type == VersionedObjectType.LibraryObject ? ".zal16" : ".zap16"), name);
            adapter.CreateItem(tcObject);
            return tcObject;
        }

        /// <summary>
        /// Writes a file into a new temporary folder.
        /// </summary>
        /// <param name="fileName">The file's name.</param>
        /// <param name="content">The content.</param>
        /// <returns>The file's path.</returns>
        public static string WriteFile(string fileName, string content)
        {
            // Every call gets a new temporary folder, so two files of the same name, such as
            // Motor.zal16 written twice, never overwrite each other.
            var path = Path.Combine(Directory.CreateTempSubdirectory("tc-tests").FullName, fileName);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Hands the adapter a fresh AES key encrypted with its public key, and encrypts the password with it.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="password">The password.</param>
        /// <returns>The encrypted password.</returns>
        public static byte[] EncryptPassword(ICryptoService adapter, string password)
        {
            // Order matters: import the adapter's public key, hand over the session key, then
            // encrypt with that same Aes instance.
            using (var rsa = new RSACryptoServiceProvider())
            using (var aes = Aes.Create())
            {
                rsa.ImportCspBlob(adapter.GetPublicKey());
                // The IV comes first, then the key. With Aes.Create defaults that is a 16-byte IV
                // and a 32-byte key, 48 bytes in all.
                var ivAndKey = new byte[aes.IV.Length + aes.Key.Length];
                aes.IV.CopyTo(ivAndKey, 0);
                aes.Key.CopyTo(ivAndKey, aes.IV.Length);
                adapter.SetDecryptionKey(rsa.Encrypt(ivAndKey, RSAEncryptionPadding.Pkcs1));
                using (var stream = new MemoryStream())
                {
                    using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    using (var writer = new BinaryWriter(crypto, Encoding.Unicode))
                    {
                        // The length counts chars, not bytes. BinaryWriter writes it as a 4-byte
                        // int, then each char as 2 UTF-16 bytes: "engineer1" gives 4 + 18 = 22
                        // bytes, which PKCS7 pads to 32.
                        writer.Write(password.Length);
                        writer.Write(password.ToCharArray());
                    }

                    // This runs after the CryptoStream is disposed, which flushes the final padded
                    // block. Reading inside the inner using would lose that block.
                    return stream.ToArray();
                }
            }
        }
    }
}
