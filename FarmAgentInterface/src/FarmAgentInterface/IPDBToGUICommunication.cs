namespace FarmAgentInterface
{
	public interface IPDBToGUICommunication
	{
		/// <summary>
		/// Login on PDB side.
		/// </summary>
		/// <returns>returns true if the login becomes accepted</returns>
		bool login(string login, object callback);
		string getMyLogin();
		void connectionCheck();
	}
}
