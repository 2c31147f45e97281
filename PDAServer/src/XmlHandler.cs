/*
 * Keeps the server's connection settings (a PDB server id, a farm id and an IP address) and
 * converts farm data between XML strings and pen, pen log, sow and section objects. StartHolder
 * fills the settings from PDAServerSetup.xml in the program's startup folder, and SaveSettings
 * writes the current property values back to that file. The two Create methods parse incoming XML
 * into ArrayLists of PenLog or Pen objects and return an empty list if anything fails. The Make
 * methods build documents with an XML declaration and a Data root, reading pens from
 * PenHolder.Instance and section data from PDBHandler.Instance or the caller.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace PDA_Server
{
    /// <summary>
    /// One shared object reached through Instance; its settings fields live for the whole process,
    /// so values set by StartHolder or the property setters are what SaveSettings later writes.
    /// </summary>
    public class XmlHandler
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static XmlHandler instance;
        private int userDataPDBServerId;
        private int farmId;
        /// <summary>
        /// Absolute path under the executable's folder, joined with a backslash; StartHolder reads
        /// this file and SaveSettings rewrites it.
        /// </summary>
        private string pDAServerSetupXmlFile = Application.StartupPath + @"\PDAServerSetup.xml";
        private string penLogsXmlFile = Application.StartupPath + @"\PenLogs.xml";
        /// <summary>
        /// Stays empty until StartHolder reads the IP element or the setter is called.
        /// </summary>
        private string selectedIpAddr = "";       
        // Logger
        private Logger logger = Logger.Instance; 

        /// <summary>
        /// Private so that the only way to get an object is through Instance.
        /// </summary>
        private XmlHandler()
        {
        }

        public static XmlHandler Instance
        {
            get
            {
                // Lazy creation: the first caller builds the object, later callers get the same
                // one.
                if (instance == null)
                {
                    instance = new XmlHandler();
                }
                return instance;
            }
        }

        public string SelectedIpAddr
        {
            get { return selectedIpAddr; }
            set { selectedIpAddr = value; }
        }

        public int UserDataPDBServerId
        {
            get { return userDataPDBServerId; }
            set { userDataPDBServerId = value; }
        }

        public int FarmId
        {
            get { return farmId; }
            set { farmId = value; }
        }

        /// <summary>
        /// Loads the settings from the setup file into the fields. With no file present, it logs a
        /// line and throws a plain Exception with no message, so the caller must catch it.
        /// Exceptions from parsing are not caught here either. For example, a missing
        /// UserDataPDBServer or IP element makes Item(0) return null and InnerText throw. A
        /// non-numeric id makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        public void StartHolder()
        {
            if (File.Exists(pDAServerSetupXmlFile))
            {
                XmlDocument xmlObj = new XmlDocument();
                xmlObj.Load(pDAServerSetupXmlFile);

                // Retrieving UserDataPDBServer and select it as the PDBServer to connect.
                userDataPDBServerId = Convert.ToInt32(xmlObj.GetElementsByTagName("UserDataPDBServer").Item(0).InnerText);
                // Retrieving Ip address.
                selectedIpAddr = xmlObj.GetElementsByTagName("IP").Item(0).InnerText;

                // Retrieve UserDataFarmId and select it as the farmId to connect
                XmlNodeList farmIdXmlElements = xmlObj.GetElementsByTagName("UserDataFarmId");
                // UserDataFarmId is optional: a setup file without it gets farm 1, while a file
                // containing the element with text 3 gets farm 3. Only the first such element in
                // the document is used.
                if (farmIdXmlElements != null && farmIdXmlElements.Count > 0)
                {
                    farmId = Convert.ToInt32(xmlObj.GetElementsByTagName("UserDataFarmId").Item(0).InnerText);
                }
                else
                {
                    farmId = 1;
                }
            }
            else
            {
                logger.LogALineToErrorFile("File PDAServerSetup.xml not found!");
                throw (new Exception());
            }
        }

        /// <summary>
        /// Writes the three settings under a PDAServerSetup root, using the same tag names that
        /// StartHolder reads. The attribute is cleared first because a successful save leaves the
        /// file read-only. File.SetAttributes throws if the file does not exist, so the file must
        /// already be there; in that case the error is logged and nothing is written. All failures
        /// are logged and swallowed, so the caller cannot tell whether the save worked.
        /// </summary>
        public void SaveSettings()
        {
            XmlTextWriter textWriter = null;
            try
            {
                // Setting file attribute
                File.SetAttributes(pDAServerSetupXmlFile, FileAttributes.Normal);

                // Created file if it not already exists. Encoding UTF-8.
                textWriter = new XmlTextWriter(pDAServerSetupXmlFile, Encoding.UTF8);   
                
                // When indenting create and write elements.
                textWriter.Formatting = Formatting.Indented;
                // XmlTextWriter replaces any earlier content of the file, so the document is
                // rebuilt in full from the current property values on each save.
                textWriter.WriteStartDocument();
                textWriter.WriteStartElement("PDAServerSetup");

                // Writing the UserDataPDBServer.
                textWriter.WriteStartElement("UserDataPDBServer");
                // Writes the properties rather than the fields; they return the same values.
                textWriter.WriteString(UserDataPDBServerId.ToString());
                textWriter.WriteEndElement();

                // Writing the UserDataFarmId.
                textWriter.WriteStartElement("UserDataFarmId");
                textWriter.WriteString(FarmId.ToString());
                textWriter.WriteEndElement();

                // Writing the IP.
                textWriter.WriteStartElement("IP");
                textWriter.WriteString(SelectedIpAddr.ToString());
                textWriter.WriteEndElement();

                // Finishing file
                textWriter.WriteEndElement();
                textWriter.WriteEndDocument();

                // Write to file and close it.
                textWriter.Flush();
                // The writer must be closed before the file is marked read-only again, because the
                // open writer still holds the file.
                textWriter.Close();

                // Setting file attribute
                File.SetAttributes(pDAServerSetupXmlFile, FileAttributes.ReadOnly);
            }
            catch (Exception e)
            {
                logger.LogALineToErrorFile("SaveSettings in XmlHandler failed to save into the PDAServerSetup.xml file.");
                logger.LogALineToErrorFile(e.Message + e.StackTrace);
                // The writer is null when SetAttributes or the constructor threw. If the failure
                // came after the attribute was cleared, the file stays writable and may hold a
                // partial document.
                if (textWriter != null)
                {
                    textWriter.Close();
                }
            }
        }

        /// <summary>
        /// Turns an XML string of PenLog elements into PenLog objects. Each field is taken from a
        /// document-wide list of elements with that tag, matched by index. This relies on every
        /// PenLog having each child exactly once and on no other elements using those tag names.
        /// Any missing child, unparsable number or malformed XML throws, and the catch returns an
        /// empty list. A partial list is never returned.
        /// </summary>
        public ArrayList CreatePenLogObjects(string xmlString)
        {
            ArrayList retval = new ArrayList();
            try
            {
                XmlDocument xmlObj = new XmlDocument();
                // With no resolver, the parser does not fetch any external DTDs or entities that
                // the incoming string refers to.
                xmlObj.XmlResolver = null;
                xmlObj.InnerXml = xmlString;
                PenLog penLog;

                // Create the number of PenLog objects equal to Number of PenLog elements in the list.
                int listCount = xmlObj.GetElementsByTagName("PenLog").Count;

                // Move all PenLogs into Object
                XmlNodeList penIdList = xmlObj.GetElementsByTagName("PenId");
                // These lists are parallel to the PenLog list. Index i in each one belongs to the
                // i-th PenLog in document order.
                XmlNodeList sowIdList = xmlObj.GetElementsByTagName("SowId");
                XmlNodeList noOfDeadList = xmlObj.GetElementsByTagName("NoOfDead");
                XmlNodeList avgWeightDeadList = xmlObj.GetElementsByTagName("AvgWeightOfDead");
                XmlNodeList noOfMovedList = xmlObj.GetElementsByTagName("NoOfMoved");
                XmlNodeList avgWeightMovedList = xmlObj.GetElementsByTagName("AvgWeightOfMoved");
                XmlNodeList movedToIdList = xmlObj.GetElementsByTagName("MovedToId");
                XmlNodeList movedToNodeIdList = xmlObj.GetElementsByTagName("MovedToNodeId");
                XmlNodeList movedFromNodeIdList = xmlObj.GetElementsByTagName("MovedFromNodeId");
                XmlNodeList timeStampList = xmlObj.GetElementsByTagName("TimeStamp");

                // Counts down from the last index, so the result is in reverse document order.
                // With three PenLog elements, indices 2, 1 and 0 are read and the list is [third,
                // second, first]. A string written by MakePenLogsXmlString therefore comes back in
                // the opposite order from the list that produced it.
                while (listCount > 0)
                {
                    // Create new PenLog object.
                    penLog = new PenLog();

                    // Put values from XmlHandler class to PenLog object.
                    penLog.PenId = Convert.ToInt32(penIdList.Item(listCount - 1).InnerText);
                    penLog.SowId = sowIdList.Item(listCount - 1).InnerText;
                    penLog.NoOfDead = Convert.ToInt32(noOfDeadList.Item(listCount - 1).InnerText);
                    penLog.AvgWeightOfDead = Convert.ToDouble(avgWeightDeadList.Item(listCount - 1).InnerText);
                    penLog.NoOfMoved = Convert.ToInt32(noOfMovedList.Item(listCount - 1).InnerText);
                    penLog.AvgWeightOfMoved = Convert.ToDouble(avgWeightMovedList.Item(listCount - 1).InnerText);
                    penLog.MovedToId = Convert.ToInt32(movedToIdList.Item(listCount - 1).InnerText);
                    penLog.MovedToNodeId = Convert.ToInt32(movedToNodeIdList.Item(listCount - 1).InnerText);
                    penLog.MovedFromNodeId = Convert.ToInt32(movedFromNodeIdList.Item(listCount - 1).InnerText);
                    penLog.TimeStamp = timeStampList.Item(listCount - 1).InnerText;

                    // Adding the penLog to arraylist.
                    retval.Add(penLog);

                    // Decrement list counter.
                    listCount--;
                }
                return retval;
            }
            catch (Exception e)
            {
                logger.LogALineToErrorFile("CreatePenLogObjects in XmlHandler failed to create PenLog objects.");
                logger.LogALineToErrorFile(e.Message + e.StackTrace);
                // Drops any objects built before the failing element, so callers see either all
                // pens logs or none.
                retval.Clear();
                return retval;
            }
        }

        // Function for handling xml pen data. It takes the xmlString as argument.
        public ArrayList CreatePenNodeObjects(string xmlString)
        {
            // Parses Pen elements the same way CreatePenLogObjects parses pen logs: parallel
            // document-wide tag lists read by index, in reverse document order, with an empty list
            // on any failure. Only the fields assigned below are set. Elements such as Mixture or
            // PenDays, which MakePensXmlString writes, are not read here.
            ArrayList retval = new ArrayList();
            try
            {
                XmlDocument xmlObj = new XmlDocument();
                xmlObj.XmlResolver = null;
                xmlObj.InnerXml = xmlString;
                Pen pen;

                // Create the number of Pen-objects equal to Number of Pen-elements in the list.
                XmlNodeList xmlNodeList = xmlObj.GetElementsByTagName("Pen");
                // The number of Pen elements decides how many objects are built. The tag lists
                // below must each contain at least that many entries, or Item returns null and the
                // loop throws.
                int listCount = xmlNodeList.Count;

                // Move all pens into Pen-objects
                XmlNodeList penNameList = xmlObj.GetElementsByTagName("Name");
                // GetElementsByTagName matches whole names, so the Days list does not pick up
                // PenDays elements, and NodeId does not pick up MovedToNodeId.
                XmlNodeList penDaysList = xmlObj.GetElementsByTagName("Days");
                XmlNodeList penWeightList = xmlObj.GetElementsByTagName("Weight");
                XmlNodeList penNoOfSowsList = xmlObj.GetElementsByTagName("NoOfSows");
                XmlNodeList penNoOfPigsList = xmlObj.GetElementsByTagName("NoOfPigs");
                XmlNodeList penDeviationList = xmlObj.GetElementsByTagName("Deviation");
                XmlNodeList penDeviationDaysList = xmlObj.GetElementsByTagName("DeviationDays");
                XmlNodeList penDeviationPercentList = xmlObj.GetElementsByTagName("DeviationPercent");
                XmlNodeList penFixedQuantityList = xmlObj.GetElementsByTagName("FixedQuantity");
                XmlNodeList penValveStatusList = xmlObj.GetElementsByTagName("ValveStatus");
                XmlNodeList penCurveIdList = xmlObj.GetElementsByTagName("CurveId");
                XmlNodeList penGroupIdList = xmlObj.GetElementsByTagName("GroupId"); 
                XmlNodeList penNodeIdList = xmlObj.GetElementsByTagName("NodeId");

                // The pen id comes from the first attribute of each Pen element, whatever its
                // name. MakePensXmlString writes id as the only attribute, so it is the first.
                while (listCount > 0)
                {
                    // Create new pen-object.
                    pen = new Pen();

                    // Put values from XmlHandler class to Pen-object.
                    pen.Id = Convert.ToInt32(xmlNodeList.Item(listCount - 1).Attributes[0].InnerText);
                    pen.Name = penNameList.Item(listCount - 1).InnerText;
                    pen.Days = Convert.ToInt32(penDaysList.Item(listCount - 1).InnerText);
                    pen.Weight = Convert.ToDouble(penWeightList.Item(listCount - 1).InnerText);
                    pen.NoOfSows = Convert.ToInt32(penNoOfSowsList.Item(listCount - 1).InnerText);
                    pen.NoOfPigs = Convert.ToInt32(penNoOfPigsList.Item(listCount - 1).InnerText);
                    // Convert.ToChar needs exactly one character. An empty or longer Deviation
                    // text throws, and the whole result comes back empty.
                    pen.Deviation = Convert.ToChar(penDeviationList.Item(listCount - 1).InnerText);
                    pen.DeviationDays = Convert.ToInt32(penDeviationDaysList.Item(listCount - 1).InnerText);
                    pen.DeviationPercent = Convert.ToInt32(penDeviationPercentList.Item(listCount - 1).InnerText);
                    pen.FixedQuantity = Convert.ToDouble(penFixedQuantityList.Item(listCount - 1).InnerText);
                    // Any integer casts to the enum, even one that is not a named member, so
                    // unexpected values pass through unchecked.
                    pen.ValveStatus = (FEEDINGVALVE_STATUS)Convert.ToInt32(penValveStatusList.Item(listCount - 1).InnerText);
                    pen.Curve_ID = Convert.ToInt32(penCurveIdList.Item(listCount - 1).InnerText);
                    pen.Group_ID = Convert.ToInt32(penGroupIdList.Item(listCount - 1).InnerText);
                    // The NodeId element maps to PcId, matching how MakePensXmlString writes PcId.
                    pen.PcId = Convert.ToInt32(penNodeIdList.Item(listCount - 1).InnerText);

                    // Adding the pen-object to Pen-Arraylist.
                    retval.Add(pen);

                    // Decrement list-counter.
                    listCount--;
                }
                return retval;
            }
            catch (Exception e)
            {
                logger.LogALineToErrorFile("CreatePenObjects in XmlHandler failed to create Pen objects.");
                logger.LogALineToErrorFile(e.Message + e.StackTrace);
                retval.Clear();
                return retval;
            }
        }
        
        // Makes xml string of pens in PenHolder
        public string MakePensXmlString()
        {   
            // Section objects to find the Section Units
            Hashtable sections = PDBHandler.Instance.GetAllSections();
            // Enumerator to browse through Holder.
            IDictionaryEnumerator enumerator = PenHolder.Instance.PenNodeList.GetEnumerator();

            // Builds one Pen element with an id attribute and a fixed set of children for every
            // pen in PenHolder's PenNodeList. The pens come out in that table's enumeration order,
            // which is not sorted by id. doc.FirstChild is the declaration and its NextSibling is
            // the Data root. LastChild is the Pen just appended, and LastChild.LastChild is the
            // child just appended, so each child must be appended before its text is set. An empty
            // holder yields just the declaration and an empty Data element.
            Pen penObj;
            XmlNode element, theAttributeNode;
            string ns;

            // Creating new XmlDocument.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement("Data"));

            // Looping through Holder.
            while (enumerator.MoveNext())
            {
                // Getting the next Pen object.
                penObj = (Pen)enumerator.Value;
                
                // Adding new penElement under Data element.
                doc.FirstChild.NextSibling.AppendChild(doc.CreateElement("Pen"));

                // Creating a node with the Id-attribute.
                element = doc.FirstChild.NextSibling.LastChild;
                // No prefix named Pen is declared in this document, so no namespace is found and
                // the id attribute is written unqualified.
                ns = element.GetNamespaceOfPrefix("Pen");
                theAttributeNode = doc.CreateNode(XmlNodeType.Attribute, "id", ns);
                theAttributeNode.Value = penObj.Id.ToString();
                element.Attributes.SetNamedItem(theAttributeNode);

                //NAME
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Name"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.Name;

                //DAYS
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Days"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.Days).ToString();

                //WEIGHT
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Weight"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.Weight).ToString();

                //NUMBER OF SOWS
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("NoOfSows"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.NoOfSows).ToString();

                //NUMBER OF PIGS
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("NoOfPigs"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.NoOfPigs).ToString();

                //MIXTURE
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Mixture"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.Mixture.ToString();

                //DEVIATION
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Deviation"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.Deviation.ToString();

                //DEVIATION DAYS
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("DeviationDays"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.DeviationDays).ToString();

                //DEVIATION PERCENT
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("DeviationPercent"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.DeviationPercent).ToString();

                //Distibution quantity kg (= Proposed Feed)
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("DistributionQuantityKg"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.DistributionQuantityKg).ToString();

                //Percent of max daily quantity (feed restriction)
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("PercentOfMaxDailyQuantity"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.PercentOfMaxDailyQuantity).ToString();

                //Pen Days
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("PenDays"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.PenDays).ToString();

                //Section Summation unit
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Section_SummationUnit"));
                // The whole lookup is skipped only when GetAllSections gives null. A pen whose
                // Section_Id is not a key in the table gets null from the Hashtable. Reading
                // SummationUnit on that null throws, and nothing in this method catches it.
                if(sections != null)
                {
                    // The section's SummationUnit is written in its integer form, looked up by the
                    // pen's own Section_Id.
                    doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = Convert.ToInt32(((Section)sections[penObj.Section_Id]).SummationUnit).ToString();
                }
                else
                {
                    // -1 is written when no section table is available.
                    doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = "-1";
                }

                //Summation
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Summation"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.Summation).ToString();

                //FIXED QUANTITY
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("FixedQuantity"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (penObj.FixedQuantity).ToString();

                //VALVE STATUS
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("ValveStatus"));
                // The valve status is written as its integer value, which CreatePenNodeObjects
                // casts back to FEEDINGVALVE_STATUS.
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = Convert.ToInt32(penObj.ValveStatus).ToString();

                //MULTIPHASE MIXTURE
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("MultiphaseMixture"));
                // Already a string, so it is assigned directly without ToString.
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.MultiphaseMixture;

                //SECTION ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SectionId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.Section_Id.ToString();

                //CURVE ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("CurveId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.Curve_ID.ToString();

                //GROUP ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("GroupId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.Group_ID.ToString();

                //NODE ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("NodeId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penObj.PcId.ToString();
            }

            // Returning xml-document as a string.
            return doc.InnerXml;
        }

        /// <summary>
        /// Lists the sows per pen. Only pens whose SowHT holds at least one entry get a PenId
        /// element, carrying the pen id as an attribute and one SowRegNum child per sow. Pens
        /// without sows are left out entirely. The order of pens and of sows follows hashtable
        /// enumeration, not id order.
        /// </summary>
        public string MakeSowsXmlString()
        {
            // Enumerator to browse through Holder.
            IDictionaryEnumerator enumerator = PenHolder.Instance.PenNodeList.GetEnumerator();
            IDictionaryEnumerator enumeratorSow;

            Pen penObj;
            Sow sowObj;

            XmlNode element, theAttributeNode;
            string ns;

            // Creating new XmlDocument.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement("Data"));

            // Looping through Holder.
            while (enumerator.MoveNext())
            {
                // Getting the next Pen object.
                penObj = (Pen)enumerator.Value;
                
                // Adding new penElement under Data element.
                if (penObj.SowHT.Count > 0)
                {
                    // The element is named PenId even though it groups a pen's sows. The pen's id
                    // is in its attribute, not its text.
                    doc.FirstChild.NextSibling.AppendChild(doc.CreateElement("PenId"));

                    // Creating a node with the Id-attribute.
                    element = doc.FirstChild.NextSibling.LastChild;
                    // As in MakePensXmlString, no PenId prefix exists, so the attribute carries no
                    // namespace.
                    ns = element.GetNamespaceOfPrefix("PenId");
                    theAttributeNode = doc.CreateNode(XmlNodeType.Attribute, "id", ns);
                    theAttributeNode.Value = penObj.Id.ToString();
                    element.Attributes.SetNamedItem(theAttributeNode);

                    // Each sow is taken from the hashtable's values and cast to Sow; the keys are
                    // not used.
                    enumeratorSow = penObj.SowHT.GetEnumerator();

                    while (enumeratorSow.MoveNext())
                    {
                        sowObj = (Sow)enumeratorSow.Value;
                        
                        // Adding sow
                        element.AppendChild(doc.CreateElement("SowRegNum"));
                        // The SowId text is what goes out as the registration number.
                        element.LastChild.InnerText = sowObj.SowId;
                    }
                }
            }
            return doc.InnerXml;
        }

        // Makes xml string of the given pen logs
        public string MakePenLogsXmlString(ArrayList penLogList)
        {
            // Creating new XmlDocument.
            XmlDocument doc = new XmlDocument();
            // Writes one PenLog element per list item, in list order, with the child tags that
            // CreatePenLogObjects reads back. Each item is cast to PenLog by the foreach, so any
            // other item type throws InvalidCastException. A null list throws when the loop
            // starts. An empty list gives an empty Data element.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement("Data"));

            foreach (PenLog penlogObj in penLogList)
            {
                // Adding new penElement under Data element.
                doc.FirstChild.NextSibling.AppendChild(doc.CreateElement("PenLog"));

                // PEN ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("PenId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.PenId.ToString();

                // SOW ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SowId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.SowId.ToString();

                // NO OF DEAD
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("NoOfDead"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.NoOfDead.ToString();

                // AVG WEIGHT OF DEAD
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("AvgWeightOfDead"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.AvgWeightOfDead.ToString();

                // NO OF MOVED
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("NoOfMoved"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.NoOfMoved.ToString();

                // AVG WEIGHT OF MOVED
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("AvgWeightOfMoved"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.AvgWeightOfMoved.ToString();

                // MOVED TO ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("MovedToId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.MovedToId.ToString();

                // MOVED TO NODE ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("MovedToNodeId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.MovedToNodeId.ToString();

                // MOVED FROM NODE ID
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("MovedFromNodeId"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.MovedFromNodeId.ToString();

                // TIME STAMP
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("TimeStamp"));
                // TimeStamp is already a string and is copied as is, so its format is whatever the
                // PenLog holds.
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = penlogObj.TimeStamp;
            }

            // Returning xml-document as a string.
            return doc.InnerXml;
        }

        /// <summary>
        /// Serializes one section as a single Section element with an id attribute and its sum and
        /// water fields. Any exception, such as from a null sec, is logged and replaced by a fixed
        /// marker string rather than XML. Callers must compare against that marker before treating
        /// the result as a document.
        /// </summary>
        public string MakeSectionXmlString(Section sec)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement("Data"));

                // Adding new section element under Data element.
                doc.FirstChild.NextSibling.AppendChild(doc.CreateElement("Section"));

                // Creating a node with the Id-attribute.
                XmlNode element = doc.FirstChild.NextSibling.FirstChild;
                // Data has a single child here, so FirstChild and the LastChild used below are the
                // same Section element.
                string ns = element.GetNamespaceOfPrefix("Section");
                XmlNode theAttributeNode = doc.CreateNode(XmlNodeType.Attribute, "id", ns);
                theAttributeNode.Value = sec.Id.ToString();
                element.Attributes.SetNamedItem(theAttributeNode);

                //NAME
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("Name"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = sec.Name;

                //SUM AMOUNT
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumAmount"));
                // Numeric values go through ToString with the current culture, so decimal
                // separators follow the server's regional settings.
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumAmount).ToString();

                //SUM DRYMATTER
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumDrymatter"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumDrymatter).ToString();

                //SUM ENERGY 1
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumEnergy1"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumEnergy1).ToString();

                //SUM ENERGY 2
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumEnergy2"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumEnergy2).ToString();

                //SUM RAW PROTEIN
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumRawProtein"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumRawProtein).ToString();

                //SUM PHOSPHORUS
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumPhosphorus"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumPhosphorus).ToString();

                //SUM COST
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumCost"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumCost).ToString();

                //SUM WATER
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("SumWater"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.SumWater).ToString();

                //DAILY WATER
                doc.FirstChild.NextSibling.LastChild.AppendChild(doc.CreateElement("DailyWater"));
                doc.FirstChild.NextSibling.LastChild.LastChild.InnerText = (sec.DailyWater).ToString();

                // Returning xml-document as a string.
                return doc.InnerXml;

            }
            catch (Exception e)
            {
                logger.LogALineToErrorFile("MakeSectionXmlString in XmlHandler failed to create xml string.");
                logger.LogALineToErrorFile(e.Message + e.StackTrace);
                // The exact marker text that callers can test for to detect failure.
                return "Failed_MakeSectionXmlString_Exception";
            }
        }
    }
}
