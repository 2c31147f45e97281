using System;
using System.Collections;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
    public interface IPdaServiceInterface
    {
        /// <summary>
        /// The LogOn
        /// </summary>
        /// <param name="userName"> userName </param>
        /// <param name="password"> password </param>
        /// <param name="farmId"> farmId </param>
        /// <param name="processControllerId"> CurrentProcessControllerId </param>
        /// <returns> ValidateLogOnResult </returns>        
        ValidateLogOnResult LogOn(string userName, byte[] password, int farmId, int processControllerId);

        /// <summary>
        /// Reads the process controllers available for login
        /// </summary>
        ArrayList ReturnAllProcessControllers();

        /// <summary>
        /// The receivePdbEvents
        /// </summary>
        /// <param name="language"> language </param>
        /// <param name="processConttrollerId"> ProcessControllerId </param>
        /// <param name="lastUpdated"> LastUpdated </param>
        /// <param name="newUpdatedTime"> newUpdatedTime </param>
        /// <param name="activeAlarmId"> activeAlarmId </param>
        /// <param name="currentProgramClock"> currentProgramClock </param>
        /// <param name="currentClock"> currentClock </param>
        /// <param name="currentOperationMode"> currentOperationMode </param>
        /// <returns> PdaEventObject </returns>        
        PdaEventObject receivePdbEvents(string language, int processConttrollerId, long lastUpdated, out long newUpdatedTime, int activeAlarmId, DateTime currentProgramClock, DateTime currentClock, OperationMode currentOperationMode);

        /// <summary>
        /// The changeSetPoint
        /// </summary>
        /// <param name="newSetpoint"> newSetpoint </param>
        /// <param name="processControllerId"> processControllerId </param>
        /// <returns> Result </returns>        
        Result changeSetPoint(int newSetpoint, int processControllerId);

        /// <summary>
        /// The resetAlarm
        /// </summary>
        /// <param name="alarmId"> alarmId </param>
        /// <param name="processControllerId"> processControllerId </param>
        /// <returns>Result</returns>        
        Result resetAlarm(int alarmId, int processControllerId);

        /// <summary>
        /// The changeOperationMode
        /// </summary>
        /// <param name="operationMode"> operationMode </param>
        /// <param name="processControllerId"> processControllerId </param>
        /// <returns> Result </returns>        
        Result changeOperationMode(OperationMode operationMode, int processControllerId);

        /// <summary>
        /// To check If There is a server connection
        /// </summary>
        /// <returns>Result</returns>
        Result TestConnection(int processControllerId);

        /// <summary>
        /// The manualOperationKeepAlive
        /// </summary>
        /// <param name="processControllerId"> processControllerId </param>
        /// <param name="userName"> userName </param>
        /// <param name="password"> password </param>
        /// <returns> Result </returns>        
        Result manualOperationKeepAlive(int processControllerId, string userName, string password);

        /// <summary>
        /// The ReceiveEquipmentStatusChange
        /// </summary>
        /// <param name="processControllerId"> processControllerId </param>
        /// <param name="lastUpdated"> lastUpdated </param>
        /// <param name="newUpdated"> newUpdated </param>
        /// <param name="listOfEquipmentStatusAL"> listOfEquipmentStatusAL </param>
        /// <param name="scaleId"> ScaleId </param>
        /// <returns> Result </returns>        
        Result receiveEquipmentStatusChange(int processControllerId, long lastUpdated, out long newUpdated, out ArrayList listOfEquipmentStatusAL, int scaleId);

        /// <summary>
        /// The changeManualOperation
        /// </summary>
        /// <param name="processControllerId"> processControllerId </param>
        /// <param name="manualEquipmentStatus"> manualEquipmentStatus </param>
        /// <param name="userName"> userName </param>
        /// <param name="password"> password </param>
        /// <returns> Result </returns>        
        Result changeManualOperation(int processControllerId, ManualEquipmentStatus manualEquipmentStatus, string userName, string password);

        /// <summary>
        /// The ReceiveUpdatedPdaPens
        /// </summary>
        /// <param name="processControllerId"> processControllerId </param>
        /// <param name="lastUpdated"> lastUpdated </param>
        /// <param name="newUpdated"> newUpdated </param>
        /// <param name="listOfPdaPensAL"> listOfPdaPensAL </param>
        /// <param name="listOfUpdatedSows"> listOfUpdatedSows </param>
        /// <returns> Result </returns>        
        Result receiveUpdatedPdaPens(int processControllerId, long lastUpdated, out long newUpdated, out ArrayList listOfPdaPensAL, out ArrayList listOfUpdatedSows);

        /// <summary>
        /// Updates a single pen
        /// </summary>
        /// <param name="pdaPen">The PdaPen</param>
        /// <returns>The result of the operation</returns>
        Result updatePen(PdaPen pdaPen);

        /// <summary>
        /// Updates onto the server with PenLog comments
        /// </summary>
        /// <param name="pdaPenlog">The PdaPenlog</param>
        /// <returns>The result of the operation</returns>
        Result updateWithPenlog(PdaPenlog pdaPenlog);

        /// <summary>
        /// Updates a list of PdaPens
        /// </summary>
        Result updatePens(ArrayList pdaPenAL, out ArrayList listOfFailedPens);
    }
}
