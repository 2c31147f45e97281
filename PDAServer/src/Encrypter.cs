/*
 * Encrypts and decrypts strings with a 32-round block cipher that works on two 32-bit words and a
 * 128-bit key. FormatKey turns the key string into four uints. EncryptString passes the UTF-16
 * bytes of the text through Code, two bytes per block, and joins each encrypted word as text.
 * Decrypt parses that text back in 4-character groups, runs Decode and rebuilds the string.
 */
using System;
using System.Text;

namespace PDA_Server
{
	public class Encrypter
	{
		public Encrypter()
		{
		}

		/// <summary>
		/// Encrypts a string with the provided key
		/// </summary>
		/// <param name="Data">Data to be encrypted</param>
		/// <param name="Key">16 character key to be used.</param>
		/// <returns></returns>
		public string EncryptString(string Data, string Key)
		{
			if (Data.Length == 0) throw new ArgumentException("Data must be at least 1 character in length.");

			uint [] k = FormatKey(Key);

			// An odd-length string gets a trailing '\0', which Decrypt strips again.
			if (Data.Length % 2 != 0) Data += '\0';

			byte[] b = Encoding.Unicode.GetBytes(Data);     // Converts the data into bytes

			string sTemp = string.Empty;
			uint[] x = new uint[2];
			for (int i = 0; i < b.Length; i += 2)
			{
				// Encrypt it
				x[0] = b[i];
				x[1] = b[i + 1];        
				Code(x, k);

				// Convert it into characters
				sTemp += GeneralFunctions.ConvertUIntToString(x[0]) +
					GeneralFunctions.ConvertUIntToString(x[1]);
			}

			return sTemp;

		}

		public string Decrypt(string Data, string Key)
		{
			uint [] k = FormatKey(Key);
			int iTemp = 0;
			uint[] x = new uint[2];
			// Every 8 characters hold one block and give back two bytes, so 16 characters yield 4
			// bytes, which is two UTF-16 characters.
			byte[] b = new byte[Data.Length / 8 * 2];
			int i;			

			for (i = 0; i < Data.Length; i += 8)
			{
				x[0] = GeneralFunctions.ConvertStringToUInt(Data.Substring(i,4));
				x[1] = GeneralFunctions.ConvertStringToUInt(Data.Substring(i+4, 4));
				Decode(x, k);
				b[iTemp++] = (byte)x[0];
				b[iTemp++] = (byte)x[1];
			}

			string sTemp = Encoding.Unicode.GetString(b, 0, b.Length);
			if (sTemp[sTemp.Length - 1] == 0) sTemp = sTemp.Substring(0, sTemp.Length - 1);
			return sTemp;
		}
		

		public uint [] FormatKey(string Key)
		{
			if (Key.Length == 0) throw new ArgumentException("Key must be between 1 and 16 characters in length");

			// A short key is padded with spaces and a long one is cut, so "abc" becomes "abc" plus
			// 13 spaces and splits into four 4-character chunks.
			Key = Key.PadRight(16, ' ').Substring(0, 16);

			uint [] iKey = new uint[4];
			int i2 = 0;

			// Convert each 4 character chunk into a uint, and store it in the key.
			for(int i = 0; i < Key.Length; i+= 4)            
				iKey[i2++] = GeneralFunctions.ConvertStringToUInt(Key.Substring(i, 4));

			return iKey;
		}


		private void Code(uint [] v, uint [] k)
		{
			uint y = v[0];
			uint z = v[1];

			uint sum = 0;
			uint delta = 0x9E3779B9;
			uint n = 32;

			while (n-- > 0)
			{
				// Since + binds tighter than ^, this is ((z<<4 ^ z>>5) + z) ^ (sum + k[sum & 3]).
				// Uint arithmetic wraps.
				y += (z << 4 ^ z >> 5) + z ^ sum + k[sum & 3];
				sum += delta;
				z += (y << 4 ^ y >> 5) + y ^ sum + k[sum >> 11 & 3];
			}

			v[0] = y;
			v[1] = z;
		}

		private void Decode(uint [] v, uint [] k)
		{
			uint y = v[0];
			uint z = v[1];

			uint n = 32;
			// Thirty-two additions of 0x9E3779B9 wrap to 0xC6EF3720, so Decode starts from Code's
			// final sum and undoes the rounds in reverse.
			uint sum = 0xC6EF3720;
			uint delta = 0x9E3779B9;

			while(n-- > 0)
			{
				z -= (y << 4 ^ y >> 5) + y ^ sum + k[sum >> 11 & 3];
				sum = sum - delta;
				y -= (z << 4 ^ z >> 5) + z ^ sum + k[sum & 3];
			}

			v[0] = y;
			v[1] = z;
		}
	}
}
