using System;
using System.Text;

namespace PDA_Server
{
	/// <summary>
	/// Encrypts the user passwords handed to the online PDAs and decrypts the ones they send
	/// back, with Encrypter and the same key as ClientHandler.
	/// </summary>
	public class EncrypterFacade
	{
		private const string cryptKey = "REPLACE_WITH_KEY";

		private static EncrypterFacade instance;
		private static object syncInstance = new object();
		private Encrypter encrypter = new Encrypter();

		private EncrypterFacade()
		{
		}

		public static EncrypterFacade Instance
		{
			get
			{
				lock (syncInstance)
				{
					if (instance == null)
					{
						instance = new EncrypterFacade();
					}
					return instance;
				}
			}
		}

		public byte[] encryptString(string text)
		{
			return Encoding.Unicode.GetBytes(encrypter.EncryptString(text, cryptKey));
		}

		public string decryptString(byte[] data)
		{
			return encrypter.Decrypt(Encoding.Unicode.GetString(data), cryptKey);
		}
	}
}
