using System;
using UnityEngine;
using System.Security.Cryptography;  
using System.Text; 

/// <summary>
/// MD5 helpers. The caller creates the hasher with CreatorMd5 and passes it into each call.
/// </summary>
public class AMD5
{
    
    #region 构建
    //内部用
    protected static AMD5 _instance;
    /// <summary>
    /// 获取当前类型的实例化对象
    /// </summary>
    /// <returns></returns>
    public static AMD5 GetInstance()
    {
        if (_instance == null)
        {
            _instance = new AMD5();
        }
        return _instance;
    }



    // Creates an MD5 hash from the input.
    public MD5 CreatorMd5()
    {
        // Each call returns a new MD5 object, which the caller is responsible for disposing.
        return MD5.Create();
    }

     // Hash an input string and return the hash as
    // a 32 character hexadecimal string.
    public string GetMD5Hash(MD5 md5Hash, string input)
    {

        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            // "x2" gives two lowercase hex digits per byte, for example 10 becomes "0a", so 16
            // bytes yield 32 characters.
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    // Verify a hash against a string.
    public bool VerifyMD5Hash(MD5 md5Hash, string input, string hash)
    {
        // Hash the input.
        string hashOfInput = GetMD5Hash(md5Hash, input);

        // Create a StringComparer an comare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        // The comparison ignores case, so a hash written in uppercase hex still matches.
        if (0 == comparer.Compare(hashOfInput, hash))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
 
}
