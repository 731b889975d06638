/*
 * Encrypts strings to Base64 and back with Rijndael, deriving key and IV from a password with
 * PBKDF2 so that decrypt reproduces the same values. Both methods must derive in the same way: the
 * same salt rule, with the key read before the IV.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace SiteMonitorE.Common
{
	public class EncDec
	{
		public const string _pass = "<encryption-password>";
		public EncDec()
		{
		}
		public static string encrypt(string plainText, string pw)
		{
			// The salt comes only from the password's length, so passwords of equal length share a
			// salt; pw must not be null.
			byte[] saltBytes = ASCIIEncoding.UTF8.GetBytes(pw.Length.ToString(f.ao(769296137)));
			Rfc2898DeriveBytes k2 = new Rfc2898DeriveBytes(pw, saltBytes);
			// Key and IV are read in turn from one derived stream: 32 bytes give a 256-bit key and
			// the next 16 a 128-bit IV. Swapping the order would make existing ciphertext
			// undecryptable.
			byte[] Key = k2.GetBytes(32);
			byte[] IV = k2.GetBytes(16);
			if (plainText == null || plainText.Length <= 0)
				throw new ArgumentNullException("plainText");
			if (Key == null || Key.Length == 0)
				throw new ArgumentNullException("Key");
			if (IV == null || IV.Length == 0)
				throw new ArgumentNullException("IV");
			MemoryStream msEncrypt = null;
			CryptoStream csEncrypt = null;
			StreamWriter swEncrypt = null;
			RijndaelManaged rjCSP = null;

			try
			{
				rjCSP = new RijndaelManaged();
				rjCSP.Key = Key;
				rjCSP.IV = IV;

				// Create an encrytor to perform the stream transform.
				ICryptoTransform encryptor = rjCSP.CreateEncryptor(rjCSP.Key, rjCSP.IV);

				// Create the streams used for encryption.
				msEncrypt = new MemoryStream();
				csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
				swEncrypt = new StreamWriter(csEncrypt);

				//Write all data to the stream.
				swEncrypt.Write(plainText);
				swEncrypt.Flush();
				// FlushFinalBlock writes the padded last block; without it the output would be cut
				// short.
				csEncrypt.FlushFinalBlock();
			}
			finally
			{
				// Clean things up.

				// Close the streams.
				if (swEncrypt != null) swEncrypt.Close();
				if (csEncrypt != null) csEncrypt.Close();
				// ToArray below still works on the closed MemoryStream.
				if (msEncrypt != null) msEncrypt.Close();

				// Clear the RijndaelManaged object.
				if (rjCSP != null) rjCSP.Clear();
			}
			// Return the encrypted bytes from the memory stream.
			return Convert.ToBase64String(msEncrypt.ToArray());
		}

		public static string decrypt(string cipherStr, string pw)
		{
			// Input that is not valid Base64 throws FormatException before any key derivation.
			byte[] cipherText = Convert.FromBase64String(cipherStr);
			byte[] saltBytes = ASCIIEncoding.UTF8.GetBytes(pw.Length.ToString(f.ao(769296137)));
			Rfc2898DeriveBytes k2 = new Rfc2898DeriveBytes(pw, saltBytes);
			byte[] Key = k2.GetBytes(32);
			byte[] IV = k2.GetBytes(16);
			if (cipherText == null || cipherText.Length == 0)
				throw new ArgumentNullException("cipherText");
			if (Key == null || Key.Length == 0)
				throw new ArgumentNullException("Key");
			if (IV == null || IV.Length == 0)
				throw new ArgumentNullException("IV");
			MemoryStream msDecrypt = null;
			CryptoStream csDecrypt = null;
			StreamReader srDecrypt = null;
			RijndaelManaged rjCSP = null;
			string plainText = null;
			try
			{
				rjCSP = new RijndaelManaged();
				rjCSP.Key = Key;
				rjCSP.IV = IV;
				ICryptoTransform decryptor = rjCSP.CreateDecryptor(rjCSP.Key, rjCSP.IV);
				msDecrypt = new MemoryStream(cipherText);
				csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
				srDecrypt = new StreamReader(csDecrypt);
				// A wrong password or altered ciphertext typically fails here with a
				// CryptographicException when the padding is checked.
				plainText = srDecrypt.ReadToEnd();
			}
			finally
			{
				if (srDecrypt != null)
					srDecrypt.Close();
				if (csDecrypt != null)
					csDecrypt.Close();
				if (msDecrypt != null)
					msDecrypt.Close();
				if (rjCSP != null)
					rjCSP.Clear();
			}
			return plainText;
		}

	
	}
}
