/*
 * Stand-in for the USecurity package's AES helper, doing real AES-256-CBC: the key is derived from
 * the password with PBKDF2 (SHA-256) and a random salt; salt, IV and cipher text travel together
 * as Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Assets.USecurity
{
    public static class AES
    {
        const int iteracoes = 10000;

        static byte[] Chave(string senha, byte[] sal) =>
            Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(senha), sal, iteracoes, HashAlgorithmName.SHA256, 32);

        public static string Encrypt(string text, string password)
        {
            byte[] sal = RandomNumberGenerator.GetBytes(16);
            using Aes aes = Aes.Create();
            aes.Key = Chave(password, sal);
            aes.GenerateIV();
            byte[] cifra = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            using MemoryStream saida = new MemoryStream();
            saida.Write(sal);
            saida.Write(aes.IV);
            saida.Write(cifra);
            return Convert.ToBase64String(saida.ToArray());
        }

        public static string Decrypt(string text, string password)
        {
            byte[] dados = Convert.FromBase64String(text);
            using Aes aes = Aes.Create();
            aes.Key = Chave(password, dados.AsSpan(0, 16).ToArray());
            byte[] claro = aes.DecryptCbc(dados.AsSpan(32), dados.AsSpan(16, 16));
            return Encoding.UTF8.GetString(claro);
        }
    }
}
