using System;
using System.Collections;
using Model;

namespace PDA_Server
{

    /// <summary>
    /// One shared registry; reads lock pdbNodesHT.SyncRoot.
    /// </summary>
    public class PdbNodeHolderBC
    {
        private static PdbNodeHolderBC instance = null;
        private static object syncInstance = new object();

        private Hashtable pdbNodesHT = new Hashtable();
        private Queue eventQueue = new Queue();

        /// <summary>
        /// Singleton construct func.
        /// </summary>
        private PdbNodeHolderBC()
        {
        }

        /// <summary>
        /// Returns the singleton
        /// </summary>
        public static PdbNodeHolderBC Instance
        {
            get
            {
                // Locking every get keeps two threads from each creating an instance on first use.
                lock (syncInstance)
                {
                    //is there no instance?
                    if (instance == null)
                    {
                        instance = new PdbNodeHolderBC();

                    }

                    return instance;
                }
            }
        }

        /// <summary>
        /// Holds all pdbnodes. Uses the pdbId as key
        /// </summary>
        public Hashtable AllPdbNodesHT
        {
            get
            {
                lock (pdbNodesHT.SyncRoot)
                {
                    // Clone is a shallow copy: callers may add or remove entries without touching
                    // the registry, but the PdbNode objects are still shared.
                    return (Hashtable)pdbNodesHT.Clone();
                }
            }
        }

        /// <summary>
        /// Gets a pdbnode from hastable, using pdbId as key
        /// </summary>
        /// <param name="pdbId">unique id of pdbnode</param>
        /// <returns>a pdbnode</returns>
        public PdbNode getPdbNode(int pdbId)
        {
            lock (pdbNodesHT.SyncRoot)
            {
                // Hashtable returns null for a missing key, so an unknown pdbId gives null rather
                // than an exception. The int key is boxed, so it only matches entries stored under
                // int keys.
                return (PdbNode)pdbNodesHT[pdbId];
            }
        }

        public void serverCommunicatorPdbChanged(object sender, EventArgs e)
        {
            lock (eventQueue)
            {


            }
        }
    }
}
