/*
 * Hashes text to a lowercase hex string, with MD5HashCalculator as the concrete form. The string
 * is encoded with Encoding.Default, hashed to 16 bytes and written as 32 hex characters, two per
 * byte. Null or empty input throws.
 */
namespace BaseLibrary {
  using System;
  using System.Linq;
  using System.Security.Cryptography;
  using System.Text;

  public abstract class StringHashCalculator {
    public abstract string CalculateHash(string inputString);
  }

  public class MD5HashCalculator : StringHashCalculator {
    public override string CalculateHash(string inputString) {
      if (string.IsNullOrEmpty(inputString)) {
        throw new ArgumentNullException("inputString");
      }

      var md5 = new MD5CryptoServiceProvider();
      byte[] dataToHash = Encoding.Default.GetBytes(inputString);
      byte[] hash = md5.ComputeHash(dataToHash);

      var sb = new StringBuilder();

      for (var i = 0; i < hash.Length; i++) {
        sb.Append(hash[i].ToString("x2"));
      }

      return sb.ToString();
    }
  }
}
