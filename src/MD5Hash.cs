/*
 * Returns the lowercase hex MD5 digest of a string's UTF-8 bytes, always 32 characters, two per
 * hash byte.
 */
using System.Security.Cryptography;
using System.Text;

public class MD5Hash{
	public static string GetHash (string input){
		MD5 md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
		StringBuilder sb = new StringBuilder();
		for(int i = 0; i < hash.Length; i++){
			sb.Append(hash[i].ToString("x2"));
		}
		return sb.ToString();
	}
}
