/*
 * Serializable user record with an id, a name, and a password held either as a string or as bytes.
 * Which form is filled depends on the constructor used, and the other form keeps its default.
 */
using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for UserData.
	/// </summary>
	[Serializable]
	public class UserData
	{
		private int		userId;
		private string	userName			= "";
		private	string	password			= "";
		/// <summary>
		/// Stays null unless the byte-array constructor or setter assigns it. In that case the
		/// string password stays empty.
		/// </summary>
		private byte[]  encryptedPassword	= null;
		

		#region Password
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password			= value;
			}
		}
		#endregion

		#region UserName
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName			= value;
			}
		}
		#endregion

		#region UserId
		public int UserId
		{
			get
			{
				return userId;
			}
			set
			{
				userId			= value;
			}
		}
		#endregion

		#region EncryptedPassword
		public byte[] EncryptedPassword
		{
			get
			{
				return encryptedPassword;
			}
			set
			{
				encryptedPassword		= value;
			}
		}
		#endregion

		public UserData()
		{
			// default constructor
		}

		/// <summary>
		/// Fills the string password and leaves EncryptedPassword null.
		/// </summary>
		public UserData(int				userId,
						string			userName,
						string			password)
		{
			UserId							= userId;
			UserName						= userName;
			Password						= password;
		}

		/// <summary>
		/// Stores the byte array reference as given and leaves Password as the empty string.
		/// </summary>
		public UserData(int				userId,
						string			userName,
						Byte[]			password)
		{
			UserId							= userId;
			UserName						= userName;
			EncryptedPassword				= password;
		}
	}
}
