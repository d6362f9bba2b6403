using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Siemens.Automation.TcGateway.Basic
{
    /// <summary>
    /// Converts between plain and secure strings.
    /// </summary>
    public class SecureStringConverter
    {
        /// <summary>
        /// Reads a secure string.
        /// </summary>
        /// <param name="secureString">The secure string.</param>
        /// <returns>Its plain text, or null.</returns>
        public string ConvertToString(SecureString secureString)
        {
            if (secureString == null)
            {
                return null;
            }

            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// Makes a read-only secure string.
        /// </summary>
        /// <param name="plainString">The plain text.</param>
        /// <returns>The secure string, or null.</returns>
        public SecureString ConvertToSecureString(string plainString)
        {
            if (plainString == null)
            {
                return null;
            }

            var secureString = new SecureString();
            foreach (var character in plainString)
            {
                secureString.AppendChar(character);
            }

            secureString.MakeReadOnly();
            return secureString;
        }
    }
}
