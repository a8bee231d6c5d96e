/// <summary>
/// Contract for password-based string encryption, where TryDecrypt reports failure through its
/// return value.
/// </summary>
public interface IEncryption 
{
    string Encrypt(string plainText, string password);
    bool TryDecrypt(string cipherText, string password, out string plainText);
}
