// Replacement for the AES helper of the utility library the game used to encrypt its save files:
// real AES-CBC (System.Security.Cryptography) with a key derived from password, salt, hash name and
// iterations (PBKDF2), the initial vector's ASCII bytes, and Base64 text out. Own code.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.Encryption
{
    public static class AESEncryption
    {
        static Aes Create(string password, string salt, string hashAlgorithm, int passwordIterations, string initialVector, int keySize)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), Encoding.ASCII.GetBytes(salt),
                passwordIterations, new HashAlgorithmName(hashAlgorithm.ToUpperInvariant()), keySize / 8);
            aes.IV = Encoding.ASCII.GetBytes(initialVector);
            return aes;
        }

        /// <summary>The text encrypted, as Base64.</summary>
        public static string Encrypt(string plainText, string password, string salt, string hashAlgorithm,
            int passwordIterations, string initialVector, int keySize)
        {
            using (Aes aes = Create(password, salt, hashAlgorithm, passwordIterations, initialVector, keySize))
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV));
            }
        }

        /// <summary>The Base64 cipher text decrypted; throws (FormatException, CryptographicException)
        /// when it is not such a text made with the same values.</summary>
        public static string Decrypt(string cipherText, string password, string salt, string hashAlgorithm,
            int passwordIterations, string initialVector, int keySize)
        {
            using (Aes aes = Create(password, salt, hashAlgorithm, passwordIterations, initialVector, keySize))
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, aes.IV));
            }
        }
    }
}
