using System.Security.Cryptography;
using System.Text;

public static class Encoders
{
	/// <summary>
	/// MD5 of the UTF-8 bytes of text, as 32 lower-case hex digits.
	/// </summary>
	public static string Md5Sum(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
