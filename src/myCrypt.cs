/*
 * Turns strings into Base64 DES ciphertext and back, using the same fixed bytes as both key and
 * IV. Encrypt encodes the text as UTF-8, encrypts it through a CryptoStream into memory and
 * Base64-encodes the result. Decrypt reverses each step, so only text from Encrypt with the same
 * Skey decrypts correctly.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Random = UnityEngine.Random;

public class myCrypt
{
    /// <summary>
    /// DES needs an 8-byte key and IV, so these ASCII bytes must be exactly that long.
    /// </summary>
    static byte[] Skey = Encoding.ASCII.GetBytes("CHANGEME");
   
    public static string Encrypt(string p_data)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Skey;
        des.IV = Skey;
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(), CryptoStreamMode.Write);
       
        byte[] inText = Encoding.UTF8.GetBytes(p_data.ToCharArray());
        
        cryptoStream.Write(inText, 0, inText.Length);
        // FlushFinalBlock writes the padded last block; without it, the output would be missing
        // its final bytes.
        cryptoStream.FlushFinalBlock();
        
        return Convert.ToBase64String(memoryStream.ToArray());
    }

    public static string Decrypt(string p_data)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Skey;
        des.IV = Skey;
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(), CryptoStreamMode.Write);

        // Input that is not Base64 throws FormatException here, and a wrong key or damaged data
        // usually makes FlushFinalBlock throw on padding.
        byte[] inText = Convert.FromBase64String(p_data);
        cryptoStream.Write(inText, 0, inText.Length);
        cryptoStream.FlushFinalBlock();

        return Encoding.UTF8.GetString(memoryStream.ToArray());
    }
}
