// Stand-in for BestHTTP's string helpers (BestHTTP.Extensions.Extensions): the MD5 the game signs its
// server requests with, as lower-case hex of the string's UTF-8 bytes.
using System.Security.Cryptography;
using System.Text;

namespace BestHTTP.Extensions
{
    public static class Extensions
    {
        public static string CalculateMD5Hash(this string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            var sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
