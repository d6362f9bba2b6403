/*
 * Runs the gateway adapter from the command line. It builds connection parameters from the
 * arguments, connects with an encrypted password, prints the session's group, role, projects and
 * the folders under the starting folder, then disconnects. EncryptPassword is evaluated as an
 * argument of Connect, so the adapter is given its decryption key before Connect receives the
 * password bytes. Connect warnings are printed and the run goes on; any adapter error ends the run
 * with exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.TcAdapter;

namespace GatewayHost
{
    /// <summary>
    /// Does the gateway host's part: creates the adapter, exchanges the key, connects, browses and disconnects.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Connects with: server instance user password [group [role]].
        /// </summary>
        /// <param name="args">The command line.</param>
        /// <returns>0 on success, 1 on an adapter error.</returns>
        public static int Main(string[] args)
        {
            // Fewer than four arguments give exit code 2, which is separate from the 1 used for
            // adapter errors.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: GatewayHost server instance user password [group [role]]");
                return 2;
            }

            var adapter = new TcAdapterManager();
            // The password (args[3]) is kept out of this dictionary and reaches Connect only in
            // encrypted form.
            var parameters = new Dictionary<string, string> { { "Server", args[0] }, { "Instance", args[1] }, { "UserName", args[2] } };
            if (args.Length > 4)
            {
                parameters.Add("Group", args[4]);
            }

            // Role is read from the sixth argument only, so a role can be given only when a group
            // is also given.
            if (args.Length > 5)
            {
                parameters.Add("Role", args[5]);
            }

            try
            {
                // This inner try catches only warnings, so after a warning the code still reads
                // the credentials and browses.
                try
                {
                    adapter.Connect(parameters, EncryptPassword(adapter, args[3]));
                }
                catch (TcGatewayAdapterWarning warning)
                {
                    Console.WriteLine("Warning: " + warning.Message + (warning.InnerException == null ? string.Empty : " (" + warning.InnerException.Message + ")"));
                }

                Console.WriteLine("Group: " + adapter.ConnectionCredentials["Group"]);
                Console.WriteLine("Role: " + adapter.ConnectionCredentials["Role"]);
                foreach (var project in adapter.GetProjects())
                {
                    Console.WriteLine("Project: " + project.Key + " " + project.Value);
                }

                // Passing null gets the starting folder; the second call passes that folder back
                // to list its Children.
                var home = adapter.GetTeamCenterFolderHierarchy(null);
                foreach (var folder in adapter.GetTeamCenterFolderHierarchy(home).Children)
                {
                    Console.WriteLine("Folder: " + home.FolderName + "/" + folder.FolderName);
                }

                adapter.Disconnect();
                return 0;
            }
            catch (TcGatewayAdapterException exception)
            {
                Console.Error.WriteLine("Error: " + exception.Message + (exception.InnerException == null ? string.Empty : " (" + exception.InnerException.Message + ")"));
                return 1;
            }
        }

        /// <summary>
        /// Hands the adapter a fresh AES key encrypted with its public key, and encrypts the password with it.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="password">The password.</param>
        /// <returns>The encrypted password: its length, then its UTF-16 characters.</returns>
        private static byte[] EncryptPassword(ICryptoService adapter, string password)
        {
            using (var rsa = new RSACryptoServiceProvider())
            using (var aes = Aes.Create())
            {
                rsa.ImportCspBlob(adapter.GetPublicKey());
                // The buffer is the IV followed by the key; with a 16-byte IV and a 32-byte key,
                // it is 48 bytes and the key starts at offset 16.
                var ivAndKey = new byte[aes.IV.Length + aes.Key.Length];
                aes.IV.CopyTo(ivAndKey, 0);
                aes.Key.CopyTo(ivAndKey, aes.IV.Length);
                adapter.SetDecryptionKey(rsa.Encrypt(ivAndKey, RSAEncryptionPadding.Pkcs1));

                using (var stream = new MemoryStream())
                {
                    // The writer and the CryptoStream are disposed before ToArray, so the final
                    // padded block is written to the stream first.
                    using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    using (var writer = new BinaryWriter(crypto, Encoding.Unicode))
                    {
                        // The length is written as a 4-byte int and then two bytes per character,
                        // so "abc" gives 10 plaintext bytes, which become 16 encrypted bytes after
                        // block padding.
                        writer.Write(password.Length);
                        writer.Write(password.ToCharArray());
                    }

                    return stream.ToArray();
                }
            }
        }
    }
}
