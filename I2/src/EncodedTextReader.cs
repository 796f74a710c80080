/// <summary>
/// XORs the bytes in place with a 64-byte repeating key, decodes them as UTF-8, and returns the
/// text before the first marker character.
/// </summary>
public class EncodedTextReader
{
	public static string DecryptString(byte[] key, byte[] data)
	{
		for (int i = 0; i < data.Length; i++)
		{
			data[i] = (byte)(data[i] ^ key[i % 64]);
		}
		string text = System.Text.Encoding.UTF8.GetString(data);
		return text.Substring(0, text.IndexOf('\uE44F')); 
	}
}
