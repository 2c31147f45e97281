/*
 * Lets the main server window open only after a serial key checks out against this machine's
 * network adapter addresses, and only if no other process of the same name is running. Main first
 * tries the key stored in licens.lic beside the executable. If that file is missing or its key
 * fails, Main loops on SerialForm until a key validates and then writes that key back to
 * licens.lic. SerialForm shows a system key built from the first nonblank adapter address with its
 * colons removed. Validation tries every address GetMACAddress returns, which come from WMI or,
 * where WMI throws NotImplementedException, from the .NET network interface list. Any exception in
 * Main's body ends in an error dialog.
 */
using System;
using System.Collections; 
using System.Windows.Forms; 
using System.IO;
using System.Xml;
using System.Management;
using System.Net.NetworkInformation;
using PDA_Server;

namespace FenneRel {
	public class RunPDAServer
	{
		[STAThread]
		static void Main() 
		{
			try
			{
                //our new licens control
                bool licensOk = false;
                // The path is tied to the application's base directory, not the working directory,
                // so starting the program from another folder still finds the same license file.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "licens.lic");
                if ( File.Exists(path) )
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);                    
                    // Reads the document's root element named Key, which is the same shape the
                    // writer below produces.
                    string key = doc["Key"].InnerText;
                    licensOk = ValidateSerialKey(key);                    
                    if ( !licensOk ) 
                    {
                        MessageBox.Show("Invalidate serial key", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
                // Reached when the file is missing or its stored key failed; in the second case
                // the old file is overwritten by the newly accepted key.
                if ( !licensOk )
                {
                    ArrayList macs = GetMACAddress();
                    string mac = "";
                    foreach ( string aMac in macs )
                        if ( aMac.Trim().Length > 0 )
                        {
                            mac = aMac;
                            break;
                        }
                    // With no usable address, a fixed address is shown, so the system key the user
                    // sees matches the one ValidateSerialKey tries when the adapter list is empty.
                    if ( mac.Trim().Length == 0)
                        mac = "AA:BB:CC:DD:EE:FF";
                    //ask for serial
                    bool accepted = false;
                    string theSerial = "";
                    // Only a validated key or leaving the dialog ends the loop; closing the form
                    // without Ok gives a result other than OK and exits the process with code 1.
                    while ( !accepted )
                    {
                        SerialForm dlgSerial = new SerialForm(MacAddressToSystemKey(mac));
                        if ( dlgSerial.ShowDialog() == DialogResult.OK )
                        {
                            theSerial = dlgSerial.SerialKey;
                            accepted = ValidateSerialKey(theSerial);
                            if ( !accepted )
                            {
                                MessageBox.Show("Invalidate serial key", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        else
                            Environment.Exit(1);
                    }
                    //write the licens file
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(path, System.Text.Encoding.UTF8);                    
                    // Writes a single root element Key with no namespace, which is exactly what
                    // Main reads back through doc["Key"] on the next start.
                    xmlTextWriter.WriteElementString("Key", "", theSerial);
                    xmlTextWriter.Flush();
                    xmlTextWriter.Close();
                }
				// Registered only after licensing, so exceptions during the license steps are
				// handled by the catch around Main's body instead.
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);  

                // The returned array includes this process, so a length above one means another
                // copy is already running; matching is by process name only.
                System.Diagnostics.Process[] runningCopies = System.Diagnostics.Process.GetProcessesByName("FenneRel");
                if (runningCopies.Length > 1)
                {
                    ErrorMessageForm errorMessageForm = new ErrorMessageForm("PDAServer error", "There is already a PDAServer running.\n\nThis PDAServer will now close.");
                    errorMessageForm.ShowDialog();
                } 
                else 
                {
				    Application.Run(new MainForm());
                }
			} 
			catch (Exception e)
			{
                ErrorMessageForm error = new ErrorMessageForm("PDAServerError", "Main has caught an Exception.\n" + e.Message);
                error.ShowDialog();
			}
		}
        //-----------------------------------------------------------------------
        // Check the serial key against the mac addresses of the network cards.
        //-----------------------------------------------------------------------
        private static bool ValidateSerialKey(string serialKey)
        {
            //first test the right mac
            if ( GetMACAddress().Count > 0 )
            {
                // Returns on the first address the key validates against, so a key issued for any
                // IP-enabled adapter on the machine is accepted.
                foreach ( string mac in GetMACAddress() )
                    if ( ValidateSerialKey(serialKey, MacAddressToSystemKey(mac)) )
                    {
                        return true;
                    }
            }
            else if ( ValidateSerialKey(serialKey, MacAddressToSystemKey("AA:BB:CC:DD:EE:FF")) )
                return true;           
            return false;
        }
        private static bool ValidateSerialKey(string serialKey, string macAddress)
        {
            // The validator takes the address first and the serial second, the reverse of this
            // method's parameter order.
            bool licenseOk = LicensCore.SerialValidator.ValidateSerialKey(macAddress, serialKey);
            return licenseOk;
        }

        //-----------------------------------------------------------------------
        // Convert mac address to system key
        //-----------------------------------------------------------------------
        private static string MacAddressToSystemKey(string macAddress)
        {
            string systemKey = "";
            char[] macChars = macAddress.ToCharArray(0, macAddress.Length);
            // Drops only colons, so "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E"; letter case and
            // any other separators pass through unchanged.
            for ( int cntr = 0; cntr < macChars.Length; cntr++ )
            {
                if ( macChars[cntr] ==  ':' )
                    continue;
                systemKey += macChars[cntr];

            }
            return systemKey;
        }
        //-----------------------------------------------------------------------
        // Convert key char
        //-----------------------------------------------------------------------
        private static char ConvertChar(char inputChar, int offset) 
        {
            // Parses one hex digit and shifts it up from 'a': '3' with offset 0 gives 3 + 97 =
            // 100, which is 'd'; a non-hex character makes Convert throw FormatException.
            int integer = Convert.ToInt32(inputChar.ToString(), 16);
            return Convert.ToChar(integer + offset + 97);
        }
        //---------------------------------------------------------------------
        // Get mac address
        //---------------------------------------------------------------------
        private static ArrayList GetMACAddress()
        {
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
                ArrayList alName = new ArrayList();
                foreach ( ManagementObject mo in mos.Get() )
                {
                    // Keeps only adapters that are IP-enabled and report an address, so disabled
                    // or virtual entries without a MAC are left out.
                    if ( (bool)mo["IPEnabled"] == true && mo["MacAddress"] != null ) 
                    { 
                        alName.Add((string)mo["MacAddress"]);
                    }
                }
                return alName;
            }
            catch (NotImplementedException)
            {
                // No WMI (Mono): the adapters that are up, in WMI's form "00:1A:2B:3C:4D:5E".
                ArrayList alName = new ArrayList();
                foreach ( NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces() )
                    if ( nic.OperationalStatus == OperationalStatus.Up && nic.GetPhysicalAddress().GetAddressBytes().Length > 0 )
                        alName.Add(BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes()).Replace('-', ':'));
                return alName;
            }
        }

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
            // ExceptionObject.ToString includes the exception type and stack trace, not just the
            // message that Main's own catch shows.
            ErrorMessageForm error = new ErrorMessageForm("PDAServerError", "Main has caught an UnhandledException.\n" + e.ExceptionObject.ToString());
            error.ShowDialog();

		}
	}
}
