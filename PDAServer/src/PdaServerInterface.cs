/*
 * Serves as the remotable entry point (a MarshalByRefObject) that PDA clients call to log on, list
 * process controllers, poll for changes and send commands. Each call usually resolves a PdbNode by
 * process controller id through the PDBHandler singleton, then either forwards the request to that
 * node's PdbServer or reads cached state from singleton holders such as AlarmHolder, ClockHolder,
 * OperationModeHolder, SetPointHolder, OperationMessageHolder and PenHolder. The polling methods
 * take the client's last seen tick value and return a newer one through an out parameter, so the
 * client must send back what it last received. Most methods wrap their work in a catch-all that
 * traces through PdaTraceSwitch and returns a status code instead of throwing.
 */
using System;
using System.Collections;
using System.Diagnostics;

using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Result = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.Result;
using OperationMode = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.OperationMode;


namespace PDA_Server
{
	/// <summary>
	/// Summary description for PdaServerInterface.
	/// </summary>
	public class PdaServerInterface : System.MarshalByRefObject, IPdaServiceInterface
	{
		public PdaServerInterface()
		{
		}

    /// <summary>
    /// Decrypts the password bytes, marks the login as ONLINE_PDA and calls login on the node's
    /// PdbServer along with the business entities DLL version. The result of the remote login picks
    /// between Succeeded and UserNameAlreadyExists, and any exception maps to PlantIdNotValid.
    /// </summary>
    public ValidateLogOnResult LogOn(string userName, byte[] password, int farmId, int processControllerId)
    {
      Lanrarex.Ixvario.PDBServer.BusinessEntities.Result result = new Lanrarex.Ixvario.PDBServer.BusinessEntities.Result();
      // This lookup runs outside the try block, so an exception thrown here reaches the caller. A
      // null node is caught instead, because dereferencing it at the login call throws inside the
      // try.
      Model.PdbNode tempPdbNode = PDBHandler.Instance.getPdbNode(processControllerId);

      ValidateLogOnResult returnValue;

      ClientLogin clientLogin = null;
      // Processing time is measured in ticks of 100 ns; for example, a difference of 25,000,000
      // ticks becomes a TimeSpan of 2500 ms.
      long start = System.DateTime.Now.Ticks;
      try
      {
        clientLogin = new ClientLogin(userName, EncrypterFacade.Instance.decryptString(password));
        // set login_type
        clientLogin.Login_type = LOGIN_TYPE.ONLINE_PDA;

        result = tempPdbNode.PdbServer.login(clientLogin, GeneralFunctions.getBusinessEntitiesDLLVersion());

        if (result.Succeed == true)
        {
          returnValue = ValidateLogOnResult.Succeeded;
        }
        else
        {
          // Every unsuccessful login result is reported this way, whatever the server's reason
          // was.
          returnValue = ValidateLogOnResult.UserNameAlreadyExists;
        }
      }
      
      catch (Exception ex)
      {
        // Covers every exception in the try block, including a decryption failure and the
        // NullReferenceException from a missing node.
        returnValue = ValidateLogOnResult.PlantIdNotValid;
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "LogOn failed: " + ex.Message + ", " + ex.StackTrace);
      }
      Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "LogOn with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
      return returnValue;
    }

		/// <summary>
		/// Builds one ProcessController per known PdbNode, copying its id, name, farm, scale count,
		/// plant type and user data.
		/// </summary>
		public ArrayList ReturnAllProcessControllers()
		{
      ArrayList returnValue = new ArrayList();

      DateTime timeNow = System.DateTime.Now;
      ProcessController tempProcessController;

      ArrayList pdbArrayList = PDBHandler.Instance.getAllPdbNodes();

      long start = System.DateTime.Now.Ticks;
      // If an exception occurs partway through, the controllers added before it are still
      // returned, so the caller gets a partial list and no error.
      try
      {
        foreach (Model.PdbNode pdb in pdbArrayList)
        {
          tempProcessController = new ProcessController(pdb.PdbId, pdb.ProcessControllerName, pdb.FarmId,
            pdb.NoOfScales, pdb.PdaPlantType, pdb.UserDataAL);

          returnValue.Add(tempProcessController);
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "ReturnAllProcessControllers failed: " + ex.Message + ", " + ex.StackTrace);
      }
      Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "ReturnAllProcessControllers with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
      return returnValue;
    }

		/// <summary>
		/// Resets the controller's current alarm only when the client's alarmId is at least that
		/// alarm's Id. For example, with a current alarm of Id 5, alarmId 7 forwards the reset to
		/// the PdbServer. alarmId 3 returns Succeeded without contacting it, which leaves the newer
		/// alarm active. No current alarm also counts as success.
		/// </summary>
		public Result resetAlarm(int alarmId, int processControllerId)
		{
      // Both lookups run before the try block. A null node only surfaces when PdbServer is
      // dereferenced inside the try, where it becomes NotDone.
      Model.PdbNode tempPdbNode = PDBHandler.Instance.getPdbNode(processControllerId);
      Lanrarex.Ixvario.PDBServer.BusinessEntities.Result result;

      object alarm = AlarmHolder.Instance.getCurrentAlarm(processControllerId);

      long start = System.DateTime.Now.Ticks;
      if (alarm != null)
      {
        try
        {
          if (alarm is HardAlarm)
          {
            HardAlarm hardAlarm = (HardAlarm)alarm;
            if (alarmId >= hardAlarm.Id)
            {
              result = tempPdbNode.PdbServer.resetHardAlarm(hardAlarm);

              if (result.Succeed == true)
              {
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "resetAlarm with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
                return Result.Succeeded;
              }
              else
              {
                return Result.OperationFailed;
              }
            }
            else
            {
              Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "resetAlarm with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
              return Result.Succeeded;
            }
          }
          else if (alarm is SoftAlarm)
          {
            SoftAlarm softAlarm = (SoftAlarm)alarm;
            if (alarmId >= softAlarm.Id)
            {
              // Soft alarms get the PDB id stamped through AlarmHolder before the reset is sent.
              // Hard alarms are sent as they are.
              softAlarm = AlarmHolder.Instance.setSoftAlarmPdbId(softAlarm, processControllerId);
              result = tempPdbNode.PdbServer.resetSoftAlarm(softAlarm);

              if (result.Succeed == true)
              {
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "resetAlarm with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
                return Result.Succeeded;
              }
              else
              {
                return Result.OperationFailed;
              }
            }
            else
            {
              Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "resetAlarm with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
              return Result.Succeeded;
            }
          }
          else
          {
            // The alarm object is neither a HardAlarm nor a SoftAlarm.
            return Result.OperationFailed;
          }
        }
        catch (Exception ex)
        {
          Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "resetAlarm failed: " + ex.Message + ", " + ex.StackTrace);
          return Result.NotDone;
        }
      }
      else
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "resetAlarm with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
        return Result.Succeeded;
      }
		}

    /// <summary>
    /// Decides whether anything changed since the client's last poll by running checks in order:
    /// message timestamp, alarm id, program clock, clock, operation mode and setpoint. Each later
    /// check runs only while no earlier one has found a change. The current clock, program clock,
    /// mode and setpoint are always returned. The translated operation message and newUpdatedTime
    /// are filled only when the message is newer than lastUpdated.
    /// </summary>
    public PdaEventObject receivePdbEvents(string language, int processConttrollerId, long lastUpdated, out long newUpdatedTime, int activeAlarmId,
      System.DateTime currentProgramClock, System.DateTime currentClock, OperationMode currentOperationMode)
    {
      PdaEventObject returnValue = new PdaEventObject();

      long startTime = System.DateTime.Now.Ticks; 
      OperationMessage operationMessage;
      Model.PdbNode pdbNode;

      long lastUpdatedFromHolder;
      bool newEventsExists = false;
      newUpdatedTime = 0;

      Alarm tempAlarm;

      // The setpoint is read before the try block. The check further down compares it with a
      // second read of the same holder, not with any value sent by the client.
      int setpoint = SetPointHolder.Instance.getSetpoint(processConttrollerId);

      try
      {
        if (PDBHandler.Instance.getPdbNode(processConttrollerId) == null)
        {
          // An unknown controller id yields null rather than an empty PdaEventObject, so callers
          // must handle null.
          return null;
        }
                                    
        operationMessage = OperationMessageHolder.Instance.getOperationMessage(processConttrollerId, out lastUpdatedFromHolder);

        // The holder's tick value is compared with the client's lastUpdated. For example, 150
        // against 100 counts as new.
        if (lastUpdatedFromHolder > lastUpdated)
        {
          newEventsExists = true;
        }

        tempAlarm = AlarmHolder.Instance.getAlarm(processConttrollerId);
        if (newEventsExists == false)
        {
          // A current alarm whose Id differs from the one the client reports as active counts as
          // new. No alarm at all does not.
          if (tempAlarm != null && tempAlarm.Id != activeAlarmId)
          {
            newEventsExists = true;
          }          
        }

        if (newEventsExists == false)
        {
          if (!currentProgramClock.Equals(ProgramClockHolder.Instance.getProgramClock(processConttrollerId)))
          {
            newEventsExists = true;
          }
        }

        if (newEventsExists == false)
        {
          if (!currentClock.Equals(ClockHolder.Instance.getClock(processConttrollerId)))
          {
            newEventsExists = true;
          }
        }

        if (newEventsExists == false)
        {
          if (currentOperationMode != OperationModeHolder.Instance.getOperationMode(processConttrollerId))
          {
            newEventsExists = true;
          }
        }

        if (newEventsExists == false)
        {
          if (setpoint != SetPointHolder.Instance.getSetpoint(processConttrollerId))
          {
            newEventsExists = true;
          }
        }

        if (newEventsExists == true)
        {
          pdbNode = PDBHandler.Instance.getPdbNode(processConttrollerId);
          // This sets Language on the shared node object so that message and alarm texts are
          // produced in the requesting client's language. The value stays set after the call
          // returns.
          pdbNode.Language = language;
          
          // The message is read again because the holder may have moved on since the first read.
          operationMessage = OperationMessageHolder.Instance.getOperationMessage(processConttrollerId, out lastUpdatedFromHolder);

          if (lastUpdatedFromHolder > lastUpdated)
          {
            // newUpdatedTime stays 0 unless the message itself is newer. For example, if only the
            // clock changed, no OperationMessage is set and 0 is returned.
            newUpdatedTime = lastUpdatedFromHolder;
            returnValue.OperationMessage = LanguageHolder.Instance.getLanguageMessageIncludingParameters(operationMessage.ProgramLineStatusMessage.ToString(), operationMessage, pdbNode);
          }

          tempAlarm = AlarmHolder.Instance.getAlarm(processConttrollerId);
          if (tempAlarm != null)
          {
            tempAlarm = AlarmHolder.Instance.setAlarmText(tempAlarm, pdbNode);
            returnValue.Alarm = tempAlarm;
          }
        }

        // These four values are filled on every successful path, whether or not a change was
        // detected.
        returnValue.Clock = ClockHolder.Instance.getClock(processConttrollerId);
        returnValue.ProgramClock = ProgramClockHolder.Instance.getProgramClock(processConttrollerId);
        returnValue.OperationMode = OperationModeHolder.Instance.getOperationMode(processConttrollerId);
        returnValue.SetPoint = SetPointHolder.Instance.getSetpoint(processConttrollerId);        

        // Even with no change, an existing alarm is attached with its localized text, so the
        // client receives the active alarm on every poll.
        if (newEventsExists == false)
        {
          tempAlarm = AlarmHolder.Instance.getAlarm(processConttrollerId);
          if (tempAlarm != null)
          {
            pdbNode = PDBHandler.Instance.getPdbNode(processConttrollerId);
            pdbNode.Language = language;

            tempAlarm = AlarmHolder.Instance.setAlarmText(tempAlarm, pdbNode);
            returnValue.Alarm = tempAlarm;
          }
        }
      }
      catch (Exception ex)
      {
        // After an exception, the partly filled object is still returned, and newUpdatedTime keeps
        // whatever value it had reached.
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "receivePdbEvents failed: " + ex.Message + ", " + ex.StackTrace);
      }
      return returnValue;
    }
   
    /// <summary>
    /// Forwards the new setpoint to the node's PdbServer without updating SetPointHolder. A missing
    /// node yields NotDone.
    /// </summary>
    public Result changeSetPoint(int newSetpoint, int processControllerId)
    {
      long start = System.DateTime.Now.Ticks;
      try
      {
        Model.PdbNode tempPdbNode = PDBHandler.Instance.getPdbNode(processControllerId);

        if (tempPdbNode != null)
        {
          tempPdbNode.PdbServer.setpointChanged(newSetpoint);
          Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeSetPoint with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");

          return Result.Succeeded;
        }
        else
        {
          return Result.NotDone;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "changeSetPoint failed: " + ex.Message + ", " + ex.StackTrace);
        return Result.NotDone;
      }
    }

    /// <summary>
    /// When the cached mode already equals the requested one, this returns Succeeded without
    /// contacting the PdbServer. Otherwise it maps the client enum to the PDB enum and sends it.
    /// </summary>
    public Result changeOperationMode(OperationMode operationMode, int processControllerId)
    {
      long start = System.DateTime.Now.Ticks;
      try
      {
        if (OperationModeHolder.Instance.getOperationMode(processControllerId) != operationMode)
        {
          Model.PdbNode tempPdbNode = PDBHandler.Instance.getPdbNode(processControllerId);
          Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode pdbOperationMode;
          switch (operationMode)
          {
            case OperationMode.AddEquipment: pdbOperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode.ADD_EQUIPMENT;
              break;
            case OperationMode.ReturnEquipment: pdbOperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode.RETURN_EQUIPMENT;
              break;
            case OperationMode.Auto: pdbOperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode.AUTOMATIC;
              break;
            // Any client mode other than the three listed is sent as AUTOMATIC.
            default: pdbOperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode.AUTOMATIC;
              break;
          }

          if (tempPdbNode != null)
          {
            tempPdbNode.PdbServer.setOperationMode(pdbOperationMode);
            // The cache is updated only after setOperationMode returns without throwing, so the
            // next event poll reports the new mode. If the call throws, the old cached mode stays
            // and NotDone is returned.
            OperationModeHolder.Instance.setNewOperationMode(pdbOperationMode, processControllerId);
            Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeOperationMode with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");

            return Result.Succeeded;
          }
          else
          {
            Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeOperationMode with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
            return Result.NotDone;
          }
        }
        else
        {
          Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeOperationMode with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
          return Result.Succeeded;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "changeOperationMode failed: " + ex.Message + ", " + ex.StackTrace);
        return Result.NotDone;
      }
    }        
    
    /// <summary>
    /// Delegates to ManualOperationHandler and passes its Result through unchanged. The three
    /// numbered trace lines record wall-clock times around the handler call.
    /// </summary>
    public Result changeManualOperation(int processControllerId, ManualEquipmentStatus manualEquipmentStatus, string userName, string password)
    {
      long start = System.DateTime.Now.Ticks;
      Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeManualOperation 1: " + System.DateTime.Now.ToLongTimeString());
      try
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeManualOperation 2: " + System.DateTime.Now.ToLongTimeString());
        Result result = ManualOperationHandler.Instance.updateManualOperation(manualEquipmentStatus, processControllerId, userName, password);
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeManualOperation 3: " + System.DateTime.Now.ToLongTimeString());

        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "changeManualOperation with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
        return result;
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "changeManualOperation failed: " + ex.Message + ", " + ex.StackTrace);
        return Result.NotDone;
      }
    }

    /// <summary>
    /// Both out parameters are assigned before the try block, so they have values on every return
    /// path. That includes the catch path, where the list is the empty one created here.
    /// </summary>
    public Result receiveEquipmentStatusChange(int processControllerId, long lastUpdated, out long newUpdated,
      out ArrayList listOfEquipmentStatusAL, int scaleId)
    {
      newUpdated = 0;
      long start = System.DateTime.Now.Ticks;
      listOfEquipmentStatusAL = new ArrayList();
      
      try
      {
        listOfEquipmentStatusAL = ManualOperationHandler.Instance.getUpdatedManualOperationStatus(processControllerId, lastUpdated, out newUpdated, scaleId);        
        // A non-empty list of status changes means Succeeded, and an empty one means NoNewEvents.
        // A null list throws here and becomes NotDone.
        if (listOfEquipmentStatusAL.Count > 0)
        {
          return Result.Succeeded;
        }
        else
        {
          return Result.NoNewEvents;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "receiveEquipmentStatusChange failed: " + ex.Message + ", " + ex.StackTrace);
        return Result.NotDone;
      }
    }

    /// <summary>
    /// Succeeded means only that connectionCheck returned without throwing. A missing node throws a
    /// NullReferenceException, which is reported as NotDone.
    /// </summary>
    public Result TestConnection(int processControllerId)
    {
      long start = System.DateTime.Now.Ticks;
      try
      {
        Model.PdbNode tempPdbNode = PDBHandler.Instance.getPdbNode(processControllerId);
        tempPdbNode.PdbServer.connectionCheck();
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "TestConnection with processing time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
        return Result.Succeeded;
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "TestConnection failed: " + ex.Message + ", " + ex.StackTrace);
        return Result.NotDone;
      }
    }


    public Result manualOperationKeepAlive(int processControllerId, string userName, string password)
    {
      long start = System.DateTime.Now.Ticks;
      try
      {
        Model.PdbNode tempPdbNode = PDBHandler.Instance.getPdbNode(processControllerId);
        // Unlike LogOn, this builds the ClientLogin from the password string exactly as received,
        // without decryption.
        tempPdbNode.PdbServer.manualOperationKeepAlive(new ClientLogin(userName, password));
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "manualOperationKeepAlive time: " + new TimeSpan(System.DateTime.Now.Ticks - start).TotalMilliseconds + " ms.");
        return Result.Succeeded;
      }
      catch (Exception ex)
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "manualOperationKeepAlive failed: " + ex.Message + ", " + ex.StackTrace);
        return Result.NotDone;
      }
    }

    /// <summary>
    /// Out parameters are pre-assigned so they are set even on failure. Any exception is swallowed
    /// without tracing and reported as OperationFailed.
    /// </summary>
    public Result receiveUpdatedPdaPens(int processControllerId, long lastUpdated, out long newUpdated,
      out ArrayList listOfPdaPensAL, out ArrayList listOfUpdatedSows)
    {
      newUpdated = 0;
      listOfPdaPensAL = new ArrayList();
      listOfUpdatedSows = new ArrayList();
      try
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "receiveUpdatedPdaPens: was called with pcid(" + processControllerId + ")");
        
        PenHolder.Instance.GetUpdatedPdaPenAndSowList(processControllerId, lastUpdated, out newUpdated,
          out listOfPdaPensAL, out listOfUpdatedSows);
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "receiveUpdatedPdaPens: returns an arrayList with(" + listOfPdaPensAL.Count + ") elements.");
        return Result.Succeeded;
      }
      catch (Exception)
      {
        return Result.OperationFailed;
      }
    }
    
    public Result updatePen(PdaPen pdaPen)
    {
      try
      {
        // Trace arguments are evaluated even when tracing is off, so a null pdaPen throws here and
        // ends in OperationFailed.
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "updatePen: was called with pen id(" + pdaPen.Id + ")");

        if (PDBHandler.Instance.SynchronizePenDataFromOnlinePda(pdaPen))
        {
          return Result.Succeeded;
        }
        return Result.OperationFailed;
      }
      catch (Exception)
      {
        return Result.OperationFailed;
      }
    }

    /// <summary>
    /// Each pen is synchronized inside its own try block, so one failing pen does not stop the
    /// rest. For example, with three pens where the second returns false, listOfFailedPens holds
    /// that pen's Id and the result is OperationFailed. An empty input list yields Succeeded.
    /// </summary>
    public Result updatePens(ArrayList pdaPenAL, out ArrayList listOfFailedPens)
    {
      listOfFailedPens = new ArrayList();
      try
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "updatePens: was called with " + pdaPenAL.Count + " pens.");

        foreach (PdaPen tempPdaPen in pdaPenAL)
        {
          try
          {
            if (PDBHandler.Instance.SynchronizePenDataFromOnlinePda(tempPdaPen) == false)
            {
              listOfFailedPens.Add(tempPdaPen.Id);
              Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "updatePens: failed with pen " + tempPdaPen.Id + ".");  
            }
          }
          catch(Exception exc)
          {
            listOfFailedPens.Add(tempPdaPen.Id);
            Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "updatePens: failed with pen " + tempPdaPen.Id + ". (" +
              exc.Message + exc.StackTrace + ")");
          }
        }

        if (listOfFailedPens.Count == 0)
        {
          return Result.Succeeded;
        }
        else
        {
          return Result.OperationFailed;
        }
      }
      catch (Exception ex)
      {
        // Reached for failures outside the per-pen block, such as a null list or an element that
        // is not a PdaPen. In that case listOfFailedPens keeps the ids collected so far.
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "updatePens: failed " + ex.Message + ex.StackTrace);
        return Result.OperationFailed;
      }
    }

    public Result updateWithPenlog(PdaPenlog pdaPenlog)
    {
      try
      {
        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "updateWithPenlog: was called with pen id(" + pdaPenlog.PenId + ")");
        // One server-side instant feeds both the timestamp and the DateTime of the PenLog, so the
        // two fields agree. The log id is passed as 0.
        DateTime tempDateTime = System.DateTime.Now;
        if (PDBHandler.Instance.SynchronizePenLogDataFromWebService(new PenLog(0, pdaPenlog.PenId, pdaPenlog.SowId,
          pdaPenlog.NoOfDead, pdaPenlog.AvgWeightOfDead, pdaPenlog.NoOfMoved, pdaPenlog.AvgWeightOfMoved,
          pdaPenlog.MovedToId, pdaPenlog.MovedToNodeId, pdaPenlog.MovedFromNodeId, GeneralFunctions.CreateTimeStamp(tempDateTime),
          tempDateTime)))
        {
          return Result.Succeeded;
        }
        else
        {
          return Result.OperationFailed;
        }
      }
      catch (Exception)
      {
        return Result.OperationFailed;
      }
    }
	}
}
