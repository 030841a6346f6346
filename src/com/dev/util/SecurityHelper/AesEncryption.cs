/*
 * Encrypts and decrypts strings with AES, using a key and IV derived once from a password and salt
 * in the constructor and reused by every call. Encrypt turns UTF-8 text into Base64 ciphertext,
 * and Decrypt reverses it. A value only round-trips through an instance built from the same
 * password and salt. Both methods return null on null input or on any exception instead of
 * throwing.
 */
namespace com.dev.util.SecurityHelper
{
    using UnityEngine;
    using System.Security.Cryptography;
    using System.Text;
    using System.IO;
    using System;

    public class AesEncryption
    {
        private AesManaged aes;

        public AesEncryption(string password, string saltKey)
        {
            int iterations = 100;

            // PBKDF2 with HMAC-SHA1 over the UTF-8 salt. Successive GetBytes calls continue one
            // output stream, so the key takes the first bytes and the IV the bytes after them.
            var key = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(saltKey), iterations);
            this.aes = new AesManaged();
            // AesManaged defaults to a KeySize of 256 bits, so this takes 32 bytes, and the IV
            // then takes BlockSize 128 / 8 = 16 bytes.
            this.aes.Key = key.GetBytes(this.aes.KeySize / 8);
            this.aes.IV = key.GetBytes(this.aes.BlockSize / 8);
        }

        public string Encrypt(string plain)
        {
            if (plain != null)
            {
                try
                {
                    string encrypted = string.Empty;
                    using (MemoryStream mStream = new MemoryStream())
                    {
                        using (var encryptCrypto = new CryptoStream(mStream, this.aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            byte[] toEncrypt = Encoding.UTF8.GetBytes(plain);
                            encryptCrypto.Write(toEncrypt, 0, toEncrypt.Length);
                            // Flushing writes the final padded block before the buffer is read.
                            // Without it the last block would be missing from the Base64 output.
                            encryptCrypto.FlushFinalBlock();
                            encrypted = Convert.ToBase64String(mStream.ToArray());
                        }
                    }
                    return encrypted;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public string Decrypt(string encrypted)
        {
            if (encrypted != null)
            {
                try
                {
                    string plain = string.Empty;
                    using (MemoryStream mStream = new MemoryStream())
                    {
                        using (var decryptCrypto = new CryptoStream(mStream, this.aes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            // Malformed Base64 throws here, and wrong padding after decryption
                            // throws at the flush. The catch turns either into null.
                            byte[] toDecrypt = Convert.FromBase64String(encrypted);
                            decryptCrypto.Write(toDecrypt, 0, toDecrypt.Length);
                            decryptCrypto.FlushFinalBlock();
                            var bytes = mStream.ToArray();
                            plain = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                        }
                    }
                    return plain;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

    }
}
