using System;
using System.IO;

namespace FarmAgentEngine
{
    /// <summary>
    /// Klasa za pisanje logova u fajl.
    /// </summary>
    public class LogToFile
    {
        // Naziv fajla za ispis gresaka - radi konzistencije sve log poruke bi trebalo
        // da idu u jedan fajl.
        private const String logFile = "FA.log";

        // Putanja do naseg faila - hocemo da svi logovi pisu u istom, tekucem
        // direktorijumu.
        private String path;


        // Jedinstvena instanca ove klase - singlton objekat.
        private static LogToFile instance = null;

        // Konstruktor je privatan kako bi imali samo jednu jedinstvenu
        // instancu ove klase - singlton objekat.
        private LogToFile()
        {
            // The directory is captured once, at first use of Instance; later changes to the
            // working directory do not move the log file.
            path = Environment.CurrentDirectory;
        }

        // Vraca referencu na instancu ove klase - singlton objekat.
        // Buduci da je metoda staticka koristi objekat koji takodje
        // mora da bude staticki.
        private static Object syncObj = new Object();
        public static LogToFile Instance
        {
            get
            {
                // Creation happens inside the lock so concurrent first callers cannot build two
                // instances.
                lock (syncObj)
                {
                    if (instance == null)
                    {
                        instance = new LogToFile();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Metoda za pisanje log poruka u fajl.
        /// </summary>
        /// <param name="text">Poruka koja se upisuje u fajl.</param>
        public void logToFile(String text)
        {
            // Any failure is caught and printed to the console, so logging never throws to the
            // caller.
            try
            {
                // Serializes writers in this process so two messages never open the file at once;
                // other processes are not covered.
                lock (this)
                {
                    // insanca za pisenje u fajl
                    StreamWriter sw = null;

                    // instanca klase FileInfo za proveru postojanja fajla
                    FileInfo f = new FileInfo(path + "\\" + logFile);
                    // CreateText and AppendText both leave the file ready for appending when it is
                    // missing.
                    if (!f.Exists)
                    {
                        // Ako ne postoji fajl, pravi se novi.
                        sw = f.CreateText();
                    }
                    else
                    {
                        // U suprotanom, poruka se dodaje na kraj postojeceg fajla.
                        sw = f.AppendText();
                    }

                    // Upisivanje poruke u fajl.
                    sw.WriteLine(text);
                    // Closing after every message flushes it to disk, so nothing stays buffered
                    // between calls.
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                // Ako se desio iznenadan izuzetak, ispisuje se trenutni status na konzolu.
                Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
            }
        }
    }
}
