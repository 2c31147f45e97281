/*
 * Log-on request. The constructor fixes RequestType to LogOn and stores the user name, password,
 * farm id and controller id through setters that only store values.
 */
namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
	/// <summary>
	/// Summary description for PdaRequestLogOn.
	/// </summary>
	public class PdaRequestLogOn : PdaRequestObject
	{
		/// <summary>
		/// The empty-string defaults apply only before the constructor runs. The constructor
		/// overwrites them with whatever is passed, null included.
		/// </summary>
		private string	username			= "";
		private string	password			= "";
		private	int		farmId;
		private int		processControllerId;

		public PdaRequestLogOn(string			userName,
							   string			password,
							   int				farmId,
							   int				processControllerId)
		{
			RequestType							= RequestType.LogOn;
			UserName							= userName;
			Password							= password;
			FarmId								= farmId;
			ProcessControllerId					= processControllerId;
		}

		#region UserName
		public string UserName
		{
			get
			{
				return username;
			}
			set
			{
				username						= value;
			}
		}
		#endregion

		#region Password
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password						= value;
			}
		}
		#endregion

		#region FarmId
		public int FarmId
		{
			get
			{
				return farmId;
			}
			set
			{
				farmId							= value;
			}
		}
		#endregion

		#region ProcessControllerId
		public int ProcessControllerId
		{
			get
			{
				return processControllerId;
			}
			set
			{
				processControllerId					= value;
			}
		}
		#endregion
	}
}
