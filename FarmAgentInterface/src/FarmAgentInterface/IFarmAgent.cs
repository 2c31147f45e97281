/*
 * SERVER_TYPE lists the roles a server can take, including NOT_SERVER. IFarmAgent registers a PDB
 * through connect or another role through connectOtherServerType, and subscribeOnPdbChanges takes
 * a list callback and returns a Hashtable.
 */
using System.Collections;

using FarmAgent;

namespace FarmAgentInterface
{
	public enum SERVER_TYPE
	{
		PDB = 0,
		FARM_DATABASE = 1,
		OVERVIEW_DATABASE = 2,
		IMPORT_EXPORT_SERVER = 3,
		NOT_SERVER = 4
	};

	public interface IFarmAgent
    {
        bool connect(object type, int port, int id, string farmName, bool hasSmsGateway, int farmId, string pcName);
        bool connectOtherServerType(object type, int port, string farmName, SERVER_TYPE serverType, int farmId, ArrayList farmIds);
        void disconnect();
        Hashtable subscribeOnPdbChanges(IFarmAgentPdbListCallback iGuiCallback);
        void setAlarmStatus(PDB_ALARM_STATUS alarmStatus);
        bool testConnection();
    }
}
