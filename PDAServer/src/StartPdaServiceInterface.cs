namespace PDA_Server
{
    using System;
    using System.Collections;
    using System.Configuration;
    using Model;
    using Belikov.GenuineChannels;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting;
    using Belikov.GenuineChannels.GenuineTcp;


    /// <summary>
    /// Sets up the remoting channel that the PDAs connect to.
    /// </summary>
    public class StartPdaServiceInterface
    {
        /// <summary>
        /// Singleton
        /// </summary>
        private static StartPdaServiceInterface instance = null;

        /// <summary>
        /// Used for thread safety.
        /// </summary>
        public static object syncInstance = new object ();

        /// <summary>
        /// The port the server channel is registered on, -1 if none could be registered.
        /// </summary>
        private int serverPort = 8888;

        /// <summary>
        /// Defines if the log is written or not. True = logging; False = Nothing written in log.
        /// </summary>
        public static bool logIsActive = false;

        /// <summary>
        /// Singleton constructor
        /// </summary>
        private StartPdaServiceInterface ()
        {
            // Reads the DNS configuration section.
            ConfigurationSettings.GetConfig ("DNS");
        }

        /// <summary>
        /// The single instance.
        /// </summary>
        public static StartPdaServiceInterface Instance
        {
            get
            {
                // Locked on every access, so concurrent first calls still create only one
                // instance.
                lock (syncInstance)
                {
                    if (instance == null)
                        instance = new StartPdaServiceInterface();

                    return instance;
                }
            }
        }

        public int ServerPort
        {
            // Holds 8888 until setupNetworkConnections runs, even though no channel is registered
            // before then.
            get{return serverPort;}
            set{serverPort =value;}
        }

        public void setupNetworkConnections()
        {
            this.createPdbServerChannel();
        }

        //CODE FOR GENUINE TCP SERVER
        private void createPdbServerChannel()
        {
            // Tries ports 8888 to 8897 in order and keeps the first where both the channel and the
            // service register. For example, if 8888 and 8889 are taken, i = 2 gives port 8890. If
            // all ten attempts fail, ServerPort becomes -1.
            Hashtable hashtable = new Hashtable();

            for (int i = 0; i < 10; i++)
            {
                try
                {
                    hashtable = new Hashtable ();
                    hashtable["name"] = "GTCPPdbServer";
                    // Channel properties are passed as strings; for example, i = 1 gives "8889".
                    hashtable["port"] = (8888 + i) + "";
                    hashtable["ConnectTimeOut"] = "120000";
                    hashtable["MaxQueuedItems"] = "1000000";
                    hashtable["NoSizeChecking"] = "true";

                    BinaryServerFormatterSinkProvider binarySinkProvider = 
                        (BinaryServerFormatterSinkProvider) GenuineUtility.GetDefaultServerSinkChain();


                    GenuineTcpChannel genuineTcpChannel = new GenuineTcpChannel(
                        hashtable, null, binarySinkProvider);
                    ChannelServices.RegisterChannel(genuineTcpChannel);

                    WellKnownServiceTypeEntry pdbSingletonReferenceGTCP = new
                        WellKnownServiceTypeEntry(typeof(PdaServerInterface), 
                        "ImportExportServerTCP", WellKnownObjectMode.Singleton);

                    // Singleton mode means one PdaServerInterface object serves every PDA under
                    // the URI "ImportExportServerTCP".
                    RemotingConfiguration.RegisterWellKnownServiceType(
                        pdbSingletonReferenceGTCP);

                    this.ServerPort = 8888 + i;
                    return;
                }
                catch (Exception ex)
                {
                    // A failure only goes to the console, and the loop moves on to the next port.
                    Console.WriteLine (ex.Message);
                }
            }
            this.ServerPort = -1;
        }
    }
}
