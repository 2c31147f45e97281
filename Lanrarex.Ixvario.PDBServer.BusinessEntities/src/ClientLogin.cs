using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The user name and password a client logs in or acts with, and the kind of client.
    /// </summary>
    [Serializable]
    public class ClientLogin
    {
        public ClientLogin(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; set; }
        public string Password { get; set; }
        public LOGIN_TYPE Login_type { get; set; }
    }
}
