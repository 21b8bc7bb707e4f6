/*
 * Hashes text for the score upload: the string is UTF-8 encoded, MD5-hashed, and returned as 32
 * lowercase hex characters with the dashes of BitConverter's output removed.
 */
using System;
using System.Text;
using UnityEngine;

public class Md5
{
    // Methods
    public Md5()
    {
    }

    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] bytes = encoding.GetBytes(strToEncrypt);
        System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] inArray = provider.ComputeHash(bytes);
        return BitConverter.ToString(inArray).ToLower().Replace("-", "");
    }
}
