/*
 * Looks up display texts for a client language in a nested hashtable held on a PdbNode, mapping
 * language to section to key to text. An empty table is loaded from the node's PdbServer on first
 * use. The getConstText overloads read single texts from the TEXT section.
 * getConstTextIncludeParameters picks the section from the entity's type or ToString.
 * getLanguageMessageIncludingParameters splits a key at underscores and treats lower-case words as
 * entity property names. It fills each '#' of the looked-up text with a name, then swaps each name
 * for the entity's (translated) property value, and can prefix operation messages with time,
 * program and step. Instance hands out one shared object whose queue fields are reused per call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Diagnostics;
using Model;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Exceptions;

namespace PDA_Server
{
	/// <summary>
	/// 
	/// This class generates text from Enums in the client language from the PDB.
	/// 
	/// This class is implemented as a singleton, meaning that only one instance of this class 
	/// can be instantiate, by calling the 'Instance' property as opposed to the constructor
	/// </summary>
	public class LanguageHolder
	{
		
		#region Creation
		/// <summary>
		/// private constructor,plus defined instance var
		/// </summary>
		private static LanguageHolder instance = null;
		//the sync object
		private static object syncInstance=new object();

		/// <summary>
		/// Overwritten by the split result of each key before it is read.
		/// </summary>
		private string[] splitSettings = new string[500];
		/// <summary>
		/// Parameter names in key order; each '#' in the language text dequeues the next one.
		/// </summary>
		private Queue queue = new Queue();
		/// <summary>
		/// Copy of queue, taken before the '#' pass empties it, and used for the property-value
		/// pass.
		/// </summary>
		private Queue queueClone = new Queue();

		/// <summary>
		/// Private, so Instance is the only way to obtain an object.
		/// </summary>
		private LanguageHolder() { }


		/// <summary>
		/// This property ensures only one instance can exists.
		/// Returns a singleton instance of Service, 
		/// calls the constructor first time when called and only first time
		/// </summary>
		public static LanguageHolder Instance
		{
			get
			{
				// The lock makes the null test and creation one step, so concurrent first callers
				// all get the same object.
				lock (syncInstance)
				{
					if (instance == null)
					{
						//create the instance the first time called
						instance = new LanguageHolder();
					}
					return instance;
				}
			}
		}
		

		#endregion

		#region Public Methods

		/// <summary>
		/// The initial client Language will be set here.
		/// </summary>
		/// <param name="language"></param>
		public void setDefaultLanguage(string language, PdbNode pdbNode)
		{
			try
			{
				// The language set here is later the top-level key into CurLanguageHT in
				// getLanguage. A failure is traced and rethrown.
				pdbNode.Language = language;
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "setDefaultLanguage: " + ex.Message + ex.StackTrace);
				throw;
			}
		}

		/// <summary>
		/// Generates a string from a Enum defined in the client language from the PDB.
		/// If no string is being found then an empty string ("") is returned!
		/// </summary>
		/// <param name="constText"></param>
		/// <returns></returns>
		public string getConstText(CLIENT_LANGUAGE constText, PdbNode pdbNode)
		{
			String enumString = "";

			try
			{
				// Texts load lazily: an empty table on the node is filled from its PdbServer.
				// Without a server, the marker text is returned and no lookup is made.
				if (pdbNode.CurLanguageHT.Count == 0)
				{
					if (pdbNode.PdbServer != null)
						pdbNode.CurLanguageHT = pdbNode.PdbServer.getHashLanguages();
					else
						return "NO LANGUAGE TEXT FOUND!!";
				}

				// A key missing from the TEXT section leaves the empty string. The marker below
				// only replaces a null stored in the table.
				Hashtable curLangTable = getLanguage(pdbNode.Language, "TEXT", pdbNode);
				if (curLangTable.ContainsKey(constText.ToString()))
				{
					enumString = (string)curLangTable[constText.ToString()]; //string list defined in the class - curClient
				}

				if (enumString == null)
				{
					enumString = "NO LANGUAGE TEXT FOUND!!";
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "getConstText: " + ex.Message + ex.StackTrace);
				// Any failure here, including the offline exception from getLanguage, is traced
				// and becomes "NO language" instead of propagating, unlike the string overload.
				return "NO language";
			}
			return enumString;
		}

		/// <summary>
		/// Generates a string from a Enum defined in the client language from the PDB.
		/// If no string is being found then an empty string ("") is returned!
		/// </summary>
		/// <param name="constText"></param>
		/// <returns></returns>
		public string getConstText(string constText, PdbNode pdbNode)
		{
			String enumString = "";

			try
			{
				if (pdbNode.CurLanguageHT.Count == 0)
				{
					if (pdbNode.PdbServer != null)
						pdbNode.CurLanguageHT = pdbNode.PdbServer.getHashLanguages();
					else
						return "NO LANGUAGE TEXT FOUND!!";
				}

				Hashtable curLangTable = getLanguage(pdbNode.Language, "TEXT", pdbNode);
				// A key suffixed with the node's plant type wins over the plain key. For example,
				// "STEP" with plant type T is first looked up as "STEP_T".
				if (curLangTable.ContainsKey(constText + "_" + pdbNode.PlantType))
				{
					enumString = (string)curLangTable[constText + "_" + pdbNode.PlantType];
				}
				else if (curLangTable.ContainsKey(constText.ToString()))
				{
					enumString = (string)curLangTable[constText.ToString()]; //string list defined in the class - curClient
				}
				

				if (enumString == null)
				{
					enumString = "NO LANGUAGE TEXT FOUND!!";
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "getConstText: " + ex.Message + ex.StackTrace);
				throw;
			}
			return enumString;
		}



		/// <summary>
		/// Generate the text including the text parameters takken from the entityObject
		/// </summary>
		/// <param name="enumToStringValue"></param>
		/// <param name="entityObject"></param>
		/// <param name="pdbNode"></param>
		/// <returns></returns>
		public string getConstTextIncludeParameters(string enumToStringValue,
				object entityObject, PdbNode pdbNode)
		{
			String enumString = "";

			try
			{
				#region Check if there is texts available

				if (pdbNode.CurLanguageHT.Count == 0)
				{
					if (pdbNode.PdbServer != null)
						pdbNode.CurLanguageHT = pdbNode.PdbServer.getHashLanguages();
					else
						return "NO LANGUAGE TEXT FOUND!!";
				}
				#endregion

				// The entity's type picks the section, and each branch tries the plant-type key
				// before the plain one. The first matching branch wins, and the null test must
				// stay ahead of the ToString comparisons, which would throw on a null entity.
				if (entityObject is HardAlarm)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "HARD_ALARM_DESCRIPTION", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject is SoftAlarm)
				{
						Hashtable temp = getLanguage(pdbNode.Language,"SOFT_ALARM_CODE", pdbNode);
						if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
						{
							enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
						}
						else if (temp.ContainsKey(enumToStringValue.ToString()))
						{
							enumString = (string)temp[enumToStringValue.ToString()];
						}
				}
				else if (entityObject is OperationMessage)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "PROGRAMLINE_STATUS_MESSAGE", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}

				}
				else if (entityObject is LogEvent)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "LOGEVENT_ENTRY_TYPE", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}

				}
				else if (entityObject == null)
				{
					// A null entity selects the enum-description section.
					// getLanguageMessageIncludingParameters relies on this for LogEvent properties
					// whose names start with "Enum".
					Hashtable temp = getLanguage(pdbNode.Language, "LOGEVENT_ENUM_DESCRIPTION", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject is DataValidatingException)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "VALUE_NOT_CORRECT", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject is SystemSettings)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "Lanrarex.Ixvario.UI.Function.GenerelSettingsCC", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject.ToString() == "SCALE_DESCRIPTION")
				{
					Hashtable temp = getLanguage(pdbNode.Language, "SCALE_DESCRIPTION", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue))
					{
						enumString = (string)temp[enumToStringValue];
					}
				}
				else if (entityObject.ToString() == "FEEDING_VALVE_DESCRIPTION")
				{
					Hashtable temp = getLanguage(pdbNode.Language, "FEEDING_VALVE_DESCRIPTION", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject is Result)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "ERROR_CODE", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject is ProgramLine)
				{
					Hashtable temp = getLanguage(pdbNode.Language, "PROGRAMLINE_ACTIVITY_TEXT", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}

				else if (entityObject.ToString() == "DELIVERYPLANT_OUTLET_DESCRIPTION")
				{
					Hashtable temp = getLanguage(pdbNode.Language, "DELIVERYPLANT_OUTLET_DESCRIPTION", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}
				else if (entityObject.ToString() == "DF_DELIVERYPLANT_LEVEL_ID")
				{
					Hashtable temp = getLanguage(pdbNode.Language, "DF_DELIVERYPLANT_LEVEL_ID", pdbNode);
					if (temp.ContainsKey(enumToStringValue + "_" + pdbNode.PlantType))
					{
						enumString = (string)temp[enumToStringValue + "_" + pdbNode.PlantType];
					}
					else if (temp.ContainsKey(enumToStringValue.ToString()))
					{
						enumString = (string)temp[enumToStringValue.ToString()];
					}
				}

				// An entity matching no branch, or a key found in no section, gives the empty
				// string. Found text is trimmed, and callers test for length zero.
				if (enumString == null)
				{
					enumString = "";
				}
				else
				{
					enumString = enumString.Trim();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "getConstTextIncludeParameters: " + ex.Message + ex.StackTrace);
				throw;
			}
			return enumString;
		}


		#endregion

		/// <summary>
		/// An unknown language or section gives a new empty table, so callers can use ContainsKey
		/// without null checks. Any exception while reading, such as a stored value that is not a
		/// Hashtable failing the cast, is traced and rethrown as the server-offline exception.
		/// </summary>
		private Hashtable getLanguage(string language, string formName, PdbNode pdbNode)
		{
			try
			{
				if (pdbNode.CurLanguageHT[language] != null)
				{
					Hashtable temp = (Hashtable)((Hashtable)pdbNode.CurLanguageHT[language])[formName];
					if (temp != null)
					{
						return temp;
					}
					else
					{
						return new Hashtable();
					}
				}
				else
				{
					return new Hashtable();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "getLanguage: " + ex.Message + ex.StackTrace);
				throw new ObdeNixServerOfflineException("ObdeNix Server is offline", ex, "");
			}
		}


		/// <summary>
		/// This method translates the text key stringToTranslate for the entityObject.
		/// The key is split at "_"; every word starting with a lower case character is the name
		/// of a property of the entityObject. The language text holds a "#" for each of these,
		/// which is replaced by the (translated) property value.
		/// For operation messages the start time, program and step are put in front of the text.
		/// </summary>
		/// <param name="stringToTranslate"></param>
		/// <param name="entityObject"></param>
		/// <param name="pdbNode"></param>
		/// <returns></returns>
		public string getLanguageMessageIncludingParameters(string stringToTranslate, object entityObject, PdbNode pdbNode)
		{
			String returnString = "";
			String result = "";
			// Locking the instance serialises callers, because queue, queueClone and splitSettings
			// are fields shared by every user of the single instance.
			lock (this)
			{
				#region first check
				bool isWithinTheFirstCheck = true;
				if (stringToTranslate != null)
				{
					if (entityObject != null && entityObject is OperationMessage)
					{
						OperationMessage operationMessage = ((OperationMessage)entityObject);
						// Scale circular-value messages are not translated at all. With neither
						// prefix nor result, the method returns "".
						if (operationMessage.ProgramLineStatusMessage != PROGRAMLINE_STATUS_MESSAGE.SCALE_CIRCULAR_VALUE_ABOVE
							&& operationMessage.ProgramLineStatusMessage != PROGRAMLINE_STATUS_MESSAGE.SCALE_CIRCULAR_VALUE_BELOW)
						{


							// Network-error messages and programline cancelled, deleted or new
							// messages still get their text translated, only without the time,
							// program and step prefix.
							if ((operationMessage.ProgramLineStatusMessage != PROGRAMLINE_STATUS_MESSAGE.NETWORK_ERROR) 
								&& (operationMessage.ProgramLineStatusMessage != PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_CANCELLED)
								&& (operationMessage.ProgramLineStatusMessage != PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_DELETED) 
								&& (operationMessage.ProgramLineStatusMessage != PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_NEW))
							{
								returnString = operationMessage.ProgramLineStartTime.ToShortTimeString();
								string stringValueStep = getConstText(CLIENT_LANGUAGE.STEP, pdbNode);
								string stringValueProgram = getConstText(CLIENT_LANGUAGE.PROGRAM, pdbNode);

								// With "Program" and "Step" as the texts, ProgramProcessNo 3 and
								// StepNo 2, the prefix reads "<short start time> Program 3 Step 2:
								// ".
								returnString += " " + stringValueProgram + " " + operationMessage.ProgramProcessNo + " "
									+ stringValueStep + " " + operationMessage.StepNo + ": ";
							}
						}
						else
						{
							isWithinTheFirstCheck = false;
						}
					}
					else if ((entityObject == null)
						|| (!((entityObject is LogEvent || entityObject is HardAlarm || entityObject is SoftAlarm || entityObject is ViewLogicPhysicIOs)))
						)
					{
						isWithinTheFirstCheck = false;
					}
					#endregion

					if (isWithinTheFirstCheck == true)
					{
						// The queues are fields reused across calls, so names left from an earlier
						// message are cleared first.
						queue.Clear();
						queueClone.Clear();

						try
						{
							string searchForString = stringToTranslate.Trim();
                            Regex ptnVarWordSeparator = new Regex("_");
                            // For example, "PUMP_pumpNo_STOPPED" splits into PUMP, pumpNo and
                            // STOPPED. Only pumpNo starts lower case, so only "PUMPNO" is queued,
                            // while the whole trimmed key is still used for the lookup below.
                            splitSettings = ptnVarWordSeparator.Split(searchForString);

                            lock (splitSettings.SyncRoot)
                            {
                                foreach (string s2 in splitSettings)
                                {
                                    // a word starting with a lower case character is a parameter, add it to the queue
                                    if ((s2.Length > 0) && (char.IsLower(s2[0])))
                                    {
                                        // Upper-cased so the name inserted into the text is the
                                        // same string that the property pass searches for.
                                        queue.Enqueue(s2.Trim().ToUpper());
                                    }
                                }
                            }

							lock (queue.SyncRoot)
							{
								// The '#' pass dequeues every name, so this copy keeps them for
								// the property-value pass.
								queueClone = (Queue)queue.Clone();
							}

							//get the language text which includes a # for each parameter of the text

							string languageText = getConstTextIncludeParameters(searchForString, entityObject, pdbNode);

							// An empty text, from a missing key or an entity matching no section,
							// leaves the result empty.
							if (languageText.Length > 0)
							{
								MatchCollection mtchCllctn = Regex.Matches(languageText, "#");

								// Substitution runs only when the text has exactly one '#' per
								// queued parameter. Otherwise the result is "??????" and the key,
								// text and parameters are written to the console.
								if (queue.Count == mtchCllctn.Count) //all needed parameters for the text hav been found
								{

									#region Tilføjer teksten inde i parameterne til foerste # symbol

									string replaceString = languageText;

									bool toMuch = false;

									if (replaceString.IndexOf("#") != -1)
									{
										toMuch = true;
									}

									// Each pass swaps the first remaining '#' for the next name,
									// so "Pump # stopped" becomes "Pump PUMPNO stopped". A text
									// with no '#' skips the loop and is used as is.
									while (toMuch == true)
									{
										// insert next parameter after the # symbol

										//first remove the symbol and then insert the parameter

										replaceString = replaceHelper(replaceString,
											queue.Dequeue().ToString());
										if (replaceString.IndexOf("#") == -1)
										{
											toMuch = false;
										}
									}

									#endregion

									result = replaceString;

									//now inserts the rest of the parameters

									int count = queueClone.Count;

									for (int it = 0; it < count; it++)
									{
										string str = queueClone.Dequeue().ToString();

										string newString = "";

										// IgnoreCase is needed because names were upper-cased when
										// queued, so "PUMPNO" still finds a property named PumpNo.
										PropertyInfo entityInfo = entityObject.GetType().GetProperty(str,
											BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);

										if (entityInfo == null)
										{
											newString = "??????";
											result = "??????";

											System.Console.WriteLine("PropertyInfo ikke fundet på " + entityObject.GetType().ToString());
											System.Console.WriteLine("Søge ord: " + str);
											System.Console.WriteLine("Søge streng: " + searchForString);
											// The text is given up, so the later parameters have nothing to replace.
											break;
										}
										else
										{
											if (entityObject is LogEvent)
											{
												// LogEvent properties whose names start with "Enum"
												// hold enum values. These are translated through the
												// enum-description section by passing a null entity,
												// and Replace swaps every occurrence of the name.
												if (entityInfo.Name.StartsWith("Enum"))
												{
													string ent = entityInfo.GetValue(entityObject, null).ToString();
													if (replaceString != null)
													{
														string value = getConstTextIncludeParameters(ent, null, pdbNode);
														result = result.Replace(str, value);
													}
												}
												else
												{
													newString = entityInfo.GetValue(entityObject, null).ToString();
													result = result.Replace(str, newString);
												}
											}
											else
											{
												// A value equal to a known CLIENT_LANGUAGE name is
												// translated through the TEXT section. Any other
												// value is tried as a key and kept unchanged, such
												// as a plain number, when no non-blank text comes
												// back.
												newString = entityInfo.GetValue(entityObject, null).ToString();

												if (newString == CLIENT_LANGUAGE.HIGH.ToString()) //Language FIX if it is an CLIENT_LANGUAGE constants
												{
													newString = getConstText(CLIENT_LANGUAGE.HIGH, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.MIDDLE.ToString()) //Language FIX if it is an CLIENT_LANGUAGE constants
												{
													newString = getConstText(CLIENT_LANGUAGE.MIDDLE, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.LOW.ToString()) //Language FIX if it is an CLIENT_LANGUAGE constants
												{
													newString = getConstText(CLIENT_LANGUAGE.LOW, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.STOP.ToString()) //Language FIX if it is an CLIENT_LANGUAGE constants
												{
													newString = getConstText(CLIENT_LANGUAGE.STOP, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.AUGER.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.AUGER, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.MIXSILO.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.MIXSILO, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.PEN.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.PEN, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.REMOTE_SCALE.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.REMOTE_SCALE, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.PIPE.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.PIPE, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.SCALE.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.SCALE, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.DELIVERYPLANT.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.DELIVERYPLANT, pdbNode);
												}
                                                else if (newString == CLIENT_LANGUAGE.SECTION.ToString())
                                                {
                                                    newString = getConstText(CLIENT_LANGUAGE.SECTION, pdbNode);
                                                }
                                                else if (newString == CLIENT_LANGUAGE.SECTIONSILO.ToString())
                                                {
                                                    newString = getConstText(CLIENT_LANGUAGE.SECTIONSILO, pdbNode);
                                                }
                                                else if (newString == CLIENT_LANGUAGE.FEEDHOPPER.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.FEEDHOPPER, pdbNode);
												}
												else if (newString == CLIENT_LANGUAGE.DELIVERYPLANTLEVEL.ToString())
												{
													newString = getConstText(CLIENT_LANGUAGE.DELIVERYPLANTLEVEL, pdbNode);
												}
												else //else check if we can find an language in the hashtable
												{
													String ls = getConstText(newString, pdbNode);
													if ((ls != null) && (ls.Trim() != ""))
													{
														newString = ls;
													}
												}

												// Only the first occurrence of the name is replaced
												// here, so each queued name consumes one
												// placeholder, in order.
												int index = result.IndexOf(str);
												result = result.Remove(index, str.Length);
												result = result.Insert(index, newString);
											}
										}
									}

								}
								else //needed parameter for the text weren't found in the database
								{
									result = "??????";

									System.Console.WriteLine("Antal parameter på " + entityObject.GetType().ToString() +
										" enum'en matcher ikke antal parameter fundet den dertilhørende sprog text.");
									System.Console.WriteLine("Søge streng: " + searchForString);
									System.Console.WriteLine("Sprog tekst: " + languageText);
									System.Console.WriteLine("Indhold i collection: ");

									for (int i = 0; i < mtchCllctn.Count; i++)
									{
										System.Console.WriteLine(mtchCllctn[i].ToString());
									}
									System.Console.WriteLine("Indhold i queue: ");
									foreach (object s in queue)
									{
										System.Console.WriteLine(s.ToString());
									}
								}
							}
						}
						catch (Exception ex)
						{
							Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "getLanguageMessageIncludingParameters: " + ex.Message + ex.StackTrace);
							throw;
						}
					}
				}
			}

			// Prefix and text are joined with a space and trimmed, so an empty prefix or empty
			// result leaves no stray spaces.
			String text = returnString + " " + result;
			return text.Trim();
		}

        /// <summary>
        /// Replace the first # in the string with the inserted value
        /// </summary>
        /// <param name="stringToChange"></param>
        /// <param name="insertValue"></param>
        /// <returns></returns>
        private String replaceHelper(String stringToChange, String insertValue)
        {
			try
			{

				// The value is inserted right after the first '#', and then the '#' is removed: "A
				// # B" with "X" becomes "A #X B", then "A X B". A null string or value, or a
				// string with no '#', comes back unchanged.
				if ((stringToChange != null) && (insertValue != null))
				{
					int position = stringToChange.IndexOf("#");
					if (position != -1)
					{

						if (stringToChange.Length > position)
						{
							stringToChange = stringToChange.Insert(position + 1, insertValue); //inserts after the #

						}
						if (stringToChange.Length > position)
						{
							stringToChange = stringToChange.Remove(position, 1); //removes the #
						}
						else
						{
							Console.WriteLine("null værdi i replaceHelper");
						}
					}
				}
				else
				{
					Console.WriteLine("null værdi i langaugeHelper");
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "replaceHelper: " + ex.Message + ex.StackTrace);
				throw;
			}
            return stringToChange;
        }
	}
}
