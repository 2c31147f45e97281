using System;
using System.Collections;
using System.Collections.Specialized;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using PdaManualOperationChanged = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.PdaManualOperationChanged;

namespace ComInterfaces
{
    /// <summary>
    /// The service a PDB server publishes as "GuiServiceTCP" on its gtcp channel. A client logs
    /// in, attaches its callback and subscribes to the entities whose changes it wants pushed.
    /// Calls that fetch data return a Result whose EntityObject holds it.
    /// </summary>
    public interface IGuiServiceInterface
    {
        /// <summary>
        /// version is the client's business entities assembly version.
        /// </summary>
        Result login(ClientLogin clientLogin, string version);
        void attach(IGuiCallbackInterface callback);
        void subscribeEntity(EntityType entityType);
        /// <summary>
        /// Returns when the server is reachable, throws when not.
        /// </summary>
        void connectionCheck();
        void sendServerSession();

        /// <summary>
        /// EntityObject: ArrayList of Pen.
        /// </summary>
        Result getAllActivePens();
        /// <summary>
        /// EntityObject: ArrayList of Sow.
        /// </summary>
        Result getAllSows();
        /// <summary>
        /// Language, then form, then text key to text.
        /// </summary>
        Hashtable getHashLanguages();
        /// <summary>
        /// EntityObject: UserList.
        /// </summary>
        Result getAllUserData();
        /// <summary>
        /// EntityObject: UserData; user 0 is the administrator.
        /// </summary>
        Result getUserData(int userId);
        /// <summary>
        /// EntityObject: PlantDefinitionSetting.
        /// </summary>
        Result getPlantDefinitionSetting();
        /// <summary>
        /// EntityObject: PlantDefinitionList.
        /// </summary>
        Result getPlantDefinition(int plantId);
        /// <summary>
        /// EntityObject: the ManualOperation of scale 1 to 5.
        /// </summary>
        Result getManualOperation(int scaleNo);
        /// <summary>
        /// Form to text key to text, in the given language.
        /// </summary>
        Hashtable getSpecificPDALanguage(string countryCode);
        StringCollection getAllPDALanguages();
        /// <summary>
        /// EntityObject: Hashtable of the PenLogs logged from dateBegin to dateEnd.
        /// </summary>
        Result FDB_getPenLogs(DateTime dateBegin, DateTime dateEnd);
        /// <summary>
        /// EntityObject: Section.
        /// </summary>
        Result getSection(int sectionId);
        /// <summary>
        /// EntityObject: Hashtable of Section by id.
        /// </summary>
        Result getAllSectionsHT();
        int getSetpoint();

        /// <summary>
        /// notifySubscribers: the changed pen is pushed to the attached callbacks as well.
        /// </summary>
        Result updatePenFromImportExportServer(Pen pen, bool notifySubscribers);
        bool insertPenLog(PenLog penLog);
        /// <summary>
        /// Raises a soft alarm; the values become its String1, Int1, Int2 and Int3.
        /// </summary>
        void createSoftAlarm(SOFT_ALARM_CODE alarmCode, string string1, int int1, int int2, int int3);
        /// <summary>
        /// The sow calls return the changed pen as EntityObject and push the sow and the pens that
        /// gained or lost it to the attached callbacks; the web calls' flag changes neither.
        /// </summary>
        Result insertSowFromWeb(Pen pen, string sowId, bool webFlag);
        Result updateSowFromWeb(Sow sow, bool webFlag);
        Result deleteSowFromWeb(Sow sow, bool webFlag);
        Result insertSow(Pen pen, string sowId);
        Result insertSowFromImportExportServer(Sow sow);
        Result updateSowFromImportExportServer(Sow sow);
        Result deleteSowFromImportExportServer(Sow sow);
        void updateNoOfSowsOnPen(int penId, int noOfSowsToAdd);

        Result resetHardAlarm(HardAlarm hardAlarm);
        Result resetSoftAlarm(SoftAlarm softAlarm);
        void setpointChanged(int setpoint);
        void setOperationMode(OperationMode operationMode);
        void manualOperationKeepAlive(ClientLogin clientLogin);
        Result updateManualOperation(ClientLogin clientLogin, ManualOperation manualOperation, PdaManualOperationChanged pdaManualOperationChanged);
    }
}
