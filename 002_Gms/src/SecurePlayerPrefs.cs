/*
 * Stores strings and ints in PlayerPrefs under the uppercase hex MD5 of the caller's key, with
 * each value passed through DESEncryption using a caller-supplied password. Ints are saved as
 * their decimal text in the same string slot, so a value written by SetInt can be read by
 * GetString with the same password. Every reader hashes the key in the same way, so the plain key
 * is never written to PlayerPrefs.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public static class SecurePlayerPrefs
{
	public static void SetString(string key, string value, string password) {    
		var enc = new DESEncryption ();
		string keyMD5 = GenerateMD5 (key);
		string value_enc = enc.Encrypt (value,password);
		PlayerPrefs.SetString (keyMD5, value_enc);
  }

	public static string	GetString(string key, string password){
		string keyMD5 = GenerateMD5 (key);
		string value = "";
		// A missing entry gives an empty string.
		if (PlayerPrefs.HasKey (keyMD5)){
			DESEncryption enc = new DESEncryption ();
			string value_enc = PlayerPrefs.GetString (keyMD5);
			string out_string;
			enc.TryDecrypt(value_enc,password,out out_string);
			value = out_string;
		}
		return value;
	}

	public static void SetInt(string key, int value_int, string password) {
		string value =  value_int.ToString ();
		var enc = new DESEncryption ();
		string keyMD5 = GenerateMD5 (key);
		string value_enc = enc.Encrypt (value,password);
		PlayerPrefs.SetString (keyMD5, value_enc);
	}

	public static int 	GetInt(string key, string password){
		string keyMD5 = GenerateMD5 (key);
		// A missing entry gives 0. Otherwise the decrypted text is parsed, so it must have been
		// written as decimal text; text that does not decrypt or parse gives 0 too.
		if (PlayerPrefs.HasKey (keyMD5)) {
			DESEncryption enc = new DESEncryption ();
			string value_enc = PlayerPrefs.GetString (keyMD5);
			string out_string;
			enc.TryDecrypt (value_enc, password, out out_string);
			int value_int;
			int.TryParse (out_string, out value_int);
			return value_int;
		}
		return 0; 	
	}

	public static string GetString(string key, string defaultValue, string password){
		
		// HasKey hashes the key too, so the default comes back only when the hashed entry is
		// absent.
		if(HasKey(key)){
			return GetString(key,password);
		}
		return defaultValue;
	}

	public static bool HasKey(string key){
		string keyMD5 = GenerateMD5 (key);
		return PlayerPrefs.HasKey (keyMD5);
	}

	private static string GenerateMD5(string text) {
        MD5 md5 = MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(text);
        byte[] hash = md5.ComputeHash(inputBytes);
 
        // convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // X2 writes two uppercase hex digits per byte, so the 16-byte hash becomes 32
            // characters.
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }
}
