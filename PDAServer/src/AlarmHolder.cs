/*
 * Keeps one process-wide store of the hard and soft alarms still to be shown on the PDA, with a
 * separate list for each process controller. Incoming alarms replace earlier ones (hard alarms by
 * description, soft alarms by id), and cleared or inactive alarms are dropped. Each controller has
 * its own running counter that gives out the ids the PDA sees. Soft alarms arrive with a PDB id
 * that is swapped for a PDA id through two lookup tables, and setSoftAlarmPdbId swaps it back.
 * Readers always pick the first hard alarm before any soft one, and setAlarmText then builds its
 * text from the stored alarm with that id.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Model;
using System.Collections.Generic;

namespace PDA_Server
{
	/// <summary>
	/// Only one instance exists, reached through Instance; the private constructor stops other code
	/// from creating more.
	/// </summary>
	public class AlarmHolder
	{
		private static AlarmHolder instance = null;
		
		private static object syncInstance = new object();
		
		/// <summary>
		/// Every method that reads or changes these lists locks on this table's SyncRoot, and the
		/// add methods also update the id tables and counters while holding that lock.
		/// </summary>
		private Hashtable allAlarmsHT = new Hashtable();//key ProcessControllerId value ArrayList with HardAlarm and/or SoftAlarm

		/// <summary>
		/// Keys are strings such as "3,17" (controller 3, PDB soft alarm id 17), so the same PDB id
		/// on two controllers gives two separate entries.
		/// </summary>
		private Hashtable pdbSoftAlarmIdsHT = new Hashtable(); //key processControllerId,softAlarmId value is pdaSoftAlarmId --manycontroller

		/// <summary>
		/// This is the reverse of pdbSoftAlarmIdsHT: key "controller,PDA id", value the PDB id.
		/// </summary>
		private Hashtable pdaSoftAlarmIdsHT = new Hashtable(); //key processControllerId, pdaSoftAlarmId value is softAlarmId in pdb --manycontroller

		/// <summary>
		/// The counter is shared by hard and soft alarms, so on one controller the two kinds never
		/// get the same PDA id.
		/// </summary>
		private Hashtable alarmIdHT = new Hashtable(); //one alarmIdHT for each controller, key processControllerId value last alarmId sent to PDA for that controller

		private AlarmHolder()
		{  
		}

		public static AlarmHolder Instance
		{ 
			get
			{
				// The lock makes sure two threads that ask at the same moment still get one shared
				// instance.
				lock(syncInstance)
				{  
					if (instance == null) 
					{
						instance = new AlarmHolder();
					}
					return instance;
				}
			}
		}

		/// <summary>
		/// The PDA id is written back into hardAlarm itself, so the caller's object is changed as
		/// well as stored.
		/// </summary>
		public void addHardAlarm(HardAlarm hardAlarm, int processControllerId)
		{
			try
			{
				bool found = false;
				ArrayList alarmList = null;

				lock (allAlarmsHT.SyncRoot)
				{
					if (!allAlarmsHT.ContainsKey(processControllerId))
					{
						allAlarmsHT.Add(processControllerId,alarmList = new ArrayList());
					}
					else
					{
						alarmList = (ArrayList)allAlarmsHT[processControllerId];
					}

					// The loop keeps running after a removal and an add, so the index moves on
					// over the shortened list.
					for (int i=0; i<alarmList.Count; i++)
					{
						Object o = alarmList[i];
						if ((o is HardAlarm) && ((HardAlarm)o).AlarmDescription == hardAlarm.AlarmDescription)
						{
							found = true;
							// Taking over the stored id lets a status change keep the id the PDA
							// already knows.
							hardAlarm.Id = ((HardAlarm)alarmList[i]).Id;
							alarmList.Remove(o);
							// A CLEAR status removes the alarm and does not put it back.
							if (hardAlarm.AlarmStatus != HARD_ALARM_STATUS.CLEAR)
							{
								alarmList.Add(hardAlarm);
							}
						}
					}

					if (!found)
					{
						// A CLEAR alarm with no stored match is ignored and uses up no id.
						if (hardAlarm.AlarmStatus != HARD_ALARM_STATUS.CLEAR)
						{
							hardAlarm.Id = getNextAlarmId(processControllerId);
							alarmList.Add(hardAlarm);
						}
					}
				}
			}
			catch(Exception e)
			{
				Logger.Instance.LogALineToErrorFile("addHardAlarm: " + e.Message + e.StackTrace);
			}
		}

		/// <summary>
		/// softAlarm.Id is changed in place from its PDB id to a PDA id before the match, so the
		/// stored soft alarms always carry PDA ids.
		/// </summary>
		public void addSoftAlarm(SoftAlarm softAlarm, int processControllerId)
		{
			try
			{
				bool found = false;
				ArrayList alarmList = null;

				lock (allAlarmsHT.SyncRoot)
				{
					// This must run before the search below, because the list is searched by PDA
					// id.
					addSoftAlarmToConvertListsAndConvertPdbSoftAlarmIdToPdaSoftAlarmId(softAlarm, processControllerId);
					if (!allAlarmsHT.ContainsKey(processControllerId))
					{
						allAlarmsHT.Add(processControllerId,alarmList = new ArrayList());
					}
					else
					{
						alarmList = (ArrayList)allAlarmsHT[processControllerId];
					}

					for (int i=0; i<alarmList.Count; i++)
					{
						Object o = alarmList[i];
						if ((o is SoftAlarm) && ((SoftAlarm)o).Id == softAlarm.Id)
						{
							found = true;
							alarmList.Remove(o);
							if (softAlarm.AlarmStatus != SOFT_ALARM_STATUS.INACTIVE)
							{
								alarmList.Add(softAlarm);
							}
							else //remeber to remove from conversion list since the alarm will be removed by the PDA
							{
								// Once the alarm is inactive, the id pair is dropped, so the same
								// PDB id arriving later gets a new PDA id.
								removePdaSoftAlarmConvertListEntry(softAlarm, processControllerId);
							}
						}
					}

					if (!found)
					{
						if (softAlarm.AlarmStatus != SOFT_ALARM_STATUS.INACTIVE)
						{
							alarmList.Add(softAlarm);
						}
					}
				}
			}
			catch(Exception e)
			{
				Logger.Instance.LogALineToErrorFile("addSoftAlarm: " + e.Message + e.StackTrace);
			}
		}

		/// <summary>
		/// softAlarm.Id is the PDA id here, and the value read back is the PDB id, which is the key
		/// used in pdbSoftAlarmIdsHT.
		/// </summary>
		private void removePdaSoftAlarmConvertListEntry(SoftAlarm softAlarm, int processControllerId)
		{
			if (pdaSoftAlarmIdsHT.ContainsKey(processControllerId + "," + softAlarm.Id))
			{
				int pdaSoftAlarmId = (int)pdaSoftAlarmIdsHT[processControllerId + "," + softAlarm.Id];
				if (pdbSoftAlarmIdsHT.ContainsKey(processControllerId + "," + pdaSoftAlarmId))
				{
					pdbSoftAlarmIdsHT.Remove(processControllerId + "," + pdaSoftAlarmId);
				}
				pdaSoftAlarmIdsHT.Remove(processControllerId + "," + softAlarm.Id);
			}
		}

		/// <summary>
		/// The first time a PDB id is seen it gets the next counter value, for example controller 5
		/// with counter 2 gives PDA id 3 and stores "5,&lt;pdb id&gt;"→3 and "5,3"→&lt;pdb id&gt;.
		/// Later calls reuse the PDA id already stored. Errors are logged and rethrown, so
		/// addSoftAlarm does not store the alarm.
		/// </summary>
		private void addSoftAlarmToConvertListsAndConvertPdbSoftAlarmIdToPdaSoftAlarmId(SoftAlarm softAlarm, int processControllerId)
		{
			try
			{
				int pdaSoftAlarmId;

				if (!pdbSoftAlarmIdsHT.ContainsKey(processControllerId + "," + softAlarm.Id))
				{
					pdaSoftAlarmId = getNextAlarmId(processControllerId);

					pdbSoftAlarmIdsHT.Add(processControllerId + "," + softAlarm.Id,pdaSoftAlarmId);
					if (!pdaSoftAlarmIdsHT.ContainsKey(processControllerId + "," + pdaSoftAlarmId))
					{
						pdaSoftAlarmIdsHT.Add(processControllerId + "," + pdaSoftAlarmId,softAlarm.Id);
					}
				}
				else
				{
					pdaSoftAlarmId = (int)pdbSoftAlarmIdsHT[processControllerId + "," + softAlarm.Id];
				}
				softAlarm.Id = pdaSoftAlarmId;				
			}
			catch (Exception err)
			{
				Logger.Instance.LogALineToErrorFile("addSoftAlarmToConvertListsAndConvertPdbSoftAlarmIdToPdaSoftAlarmId: " + err.Message + err.StackTrace);
				throw;
			}
		}

		/// <summary>
		/// The counter starts at 0, so the first id for a controller is 1. The method takes no lock
		/// of its own, and its shown callers hold the allAlarmsHT lock.
		/// </summary>
		private int getNextAlarmId(int processControllerId)
		{
			if (!alarmIdHT.ContainsKey(processControllerId))
			{
				alarmIdHT.Add(processControllerId,0);
			}

			int nextId = (int)alarmIdHT[processControllerId];
			nextId++;
			alarmIdHT[processControllerId] = nextId;

			return nextId;
		}

		/// <summary>
		/// Returns null if the controller has no list or no alarms. The Alarm gets an empty text,
		/// which setAlarmText fills in later. Unlike the getPdb methods, it does not create a list
		/// for an unknown controller.
		/// </summary>
		public Alarm getAlarm(int processControllerId)
		{			
			Alarm alarm=null;

            lock (allAlarmsHT.SyncRoot)
            {
                bool found = false;

                try
                {
                    if (allAlarmsHT.ContainsKey(processControllerId))
                    {
                        ArrayList alarmList = (ArrayList)allAlarmsHT[processControllerId];

                        foreach (Object o in alarmList)
                        {
                            if (o is HardAlarm)
                            {
                                HardAlarm hardAlarm = (HardAlarm)o;

                                // The status is cast by its numeric value from the hard alarm
                                // status to the PDA status type.
                                alarm = new Alarm(hardAlarm.Id, (AlarmStatus)hardAlarm.AlarmStatus, "", AlarmType.HardAlarm, processControllerId);

                                found = true;
                                break; //we have an alarm to sent, no need to process more
                            }
                        }

                        if (!found)
                        {
                            foreach (Object o in alarmList)
                            {
                                if (alarm == null && o is SoftAlarm)
                                {
                                    SoftAlarm softAlarm = (SoftAlarm)o;

                                    alarm = new Alarm(softAlarm.Id, (AlarmStatus)softAlarm.AlarmStatus, "", AlarmType.SoftAlarm, processControllerId);

                                    found = true; 
                                    break; //we have an alarm to sent, no need to process more
                                }
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    Logger.Instance.LogALineToErrorFile("getAlarm: " + err.Message + err.StackTrace);
                }
            }
			return alarm;
		}

		/// <summary>
		/// The stored alarm is found again by PDA id. If it is gone, the null result causes an
		/// exception, which is logged, and the alarm comes back with its text unchanged. The text
		/// is built as time, a space, the type label, ": ", then the message.
		/// </summary>
		public Alarm setAlarmText(Alarm alarm, PdbNode pdbNode)
		{
			string alarmText="";
			string alarmDescription="";
			try
			{
				if (alarm.AlarmType == AlarmType.HardAlarm)
				{
					HardAlarm hardAlarm = getPdbHardAlarm(alarm.Id, alarm.ProcessControllerId);

					string time = hardAlarm.ActualTime.ToShortTimeString() + " ";

					string typeString = (LanguageHolder.Instance.getConstText(CLIENT_LANGUAGE.HARD_ALARM_ID,pdbNode));

					// For an unknown hard alarm, the translated description and the translated
					// String1 text are joined with " : ".
					if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.UNKNOWN_HARD_ALARM)
					{
						alarmDescription = LanguageHolder.Instance.getLanguageMessageIncludingParameters(hardAlarm.AlarmDescription.ToString(), hardAlarm, pdbNode);
						alarmText = alarmDescription + " : " + LanguageHolder.Instance.getConstTextIncludeParameters(hardAlarm.String1, new DataValidatingException("",""), pdbNode);
					}
					else
					{
						alarmText = LanguageHolder.Instance.getLanguageMessageIncludingParameters(hardAlarm.AlarmDescription.ToString(), hardAlarm, pdbNode);
					}
					alarm.AlarmText = time + typeString + ": " + alarmText;
				}
				else if (alarm.AlarmType == AlarmType.SoftAlarm)
				{
					SoftAlarm softAlarm = getPdbSoftAlarm(alarm.Id, alarm.ProcessControllerId);

					string time = softAlarm.AlarmTime.ToShortTimeString() + " ";

					string typeString = LanguageHolder.Instance.getConstText(CLIENT_LANGUAGE.SOFT_ALARM_ID,pdbNode);
					
					alarmText = LanguageHolder.Instance.getLanguageMessageIncludingParameters(softAlarm.AlarmCode.ToString(), softAlarm, pdbNode);
					alarm.AlarmText = time + typeString + ": " + alarmText;
				}
			}
			catch(Exception e)
			{
				Logger.Instance.LogALineToErrorFile("setAlarmText: " + e.Message + e.StackTrace);
			}
			return alarm;
		}

		/// <summary>
		/// Any status other than the three listed falls back to the active text.
		/// </summary>
		private CLIENT_LANGUAGE getAlarmStatus(Alarm alarm)
		{
			switch (alarm.AlarmStatus)
			{
				case AlarmStatus.Active :
				{
					return CLIENT_LANGUAGE.ALARM_STATUS_ACTIVE;
				}
				case AlarmStatus.Inactive :
				{
					return CLIENT_LANGUAGE.ALARM_STATUS_INACTIVE;
				}
				case AlarmStatus.Reset : 
				{
					return CLIENT_LANGUAGE.ALARM_STATUS_CLEAR;
				}
				default :
				{
					return CLIENT_LANGUAGE.ALARM_STATUS_ACTIVE;
				}
			}
		}

		/// <summary>
		/// Asking about a controller with no list creates an empty list for it as a side effect.
		/// Returns null if no hard alarm has that PDA id.
		/// </summary>
		public HardAlarm getPdbHardAlarm(int id, int processControllerId)
		{	
			HardAlarm hardAlarm=null;
			lock (allAlarmsHT.SyncRoot)
			{
				try
				{
					ArrayList alarmList = null;
					if (!allAlarmsHT.ContainsKey(processControllerId))
					{
						allAlarmsHT.Add(processControllerId,alarmList = new ArrayList());
					}
					else
					{
						alarmList = (ArrayList)allAlarmsHT[processControllerId];
					}

					foreach (Object o in alarmList)
					{
						if (o is HardAlarm)
						{
							if (((HardAlarm)o).Id == id)
							{
								hardAlarm = (HardAlarm)o;
								break;
							}
						}
					}
				}
				catch(Exception e)
				{
					Logger.Instance.LogALineToErrorFile("getPdbHardAlarm: " + e.Message + e.StackTrace);
				}
			}
			return hardAlarm;
		}

		/// <summary>
		/// Like getPdbHardAlarm, but it searches soft alarms by their PDA id.
		/// </summary>
		public SoftAlarm getPdbSoftAlarm(int id, int processControllerId)
		{
			SoftAlarm softAlarm=null;
			lock (allAlarmsHT.SyncRoot)
			{
				try
				{
					ArrayList alarmList = null;
					if (!allAlarmsHT.ContainsKey(processControllerId))
					{
						allAlarmsHT.Add(processControllerId,alarmList = new ArrayList());
					}
					else
					{
						alarmList = (ArrayList)allAlarmsHT[processControllerId];
					}

					foreach (Object o in alarmList)
					{
						if (o is SoftAlarm)
						{
							if (((SoftAlarm)o).Id == id)
							{
								softAlarm = (SoftAlarm)o;
								break;
							}
						}
					}
				}
				catch(Exception e)
				{
					Logger.Instance.LogALineToErrorFile("getPdbSoftAlarm: " + e.Message + e.StackTrace);
				}
			}
			return softAlarm;
		}

		/// <summary>
		/// Works on a clone so the stored alarm keeps its PDA id while the copy gets the PDB id.
		/// Returns null and logs an error if the pair was already removed. This lookup runs without
		/// the allAlarmsHT lock.
		/// </summary>
		public SoftAlarm setSoftAlarmPdbId(SoftAlarm softAlarm, int processControllerId)
		{
			SoftAlarm softAlarmClone;
			if (pdaSoftAlarmIdsHT.ContainsKey(processControllerId + "," + softAlarm.Id))
			{
				softAlarmClone = softAlarm.clone();
				softAlarmClone.Id = (int)pdaSoftAlarmIdsHT[processControllerId + "," + softAlarm.Id];
				return softAlarmClone;
			}
			else
			{
				Logger.Instance.LogALineToErrorFile("setSoftAlarmPdbId: missing translation table. " + softAlarm.Id + ", " + processControllerId);
				return null;
			}
		}
				
		/// <summary>
		/// Uses the same order as getAlarm, hard before soft, but returns the stored alarm object
		/// itself, or null.
		/// </summary>
		public Object getCurrentAlarm(int processControllerId)
		{
			Object o=null;
			bool found=false;

			lock (allAlarmsHT.SyncRoot)
			{
				try
				{
					ArrayList alarmList = null;
					if (!allAlarmsHT.ContainsKey(processControllerId))
					{
						allAlarmsHT.Add(processControllerId,alarmList = new ArrayList());
					}
					else
					{
						alarmList = (ArrayList)allAlarmsHT[processControllerId];
					}

					//find first hard alarm
					foreach (Object alarmObj in alarmList)
					{
						if (alarmObj is HardAlarm)
						{
							found = true;
							o = alarmObj;
							break;
						}
					}

					//if no hard alarms were found, find first soft alarm
					if (!found)
					{
						foreach (Object alarmObj in alarmList)
						{
							if (alarmObj is SoftAlarm)
							{
								found = true;
								o = alarmObj;
								break;
							}
						}
					}
				}
				catch (Exception e)
				{
					Logger.Instance.LogALineToErrorFile("getCurrentAlarm:" + e.Message + e.StackTrace);
				}
			}
			return o;
		}
	}
}
