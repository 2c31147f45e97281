/*
 * Checks two contracts of the PDB business entities. Pen.clone must copy deeply enough that
 * changing the copy, its sows or its sow table leaves the original alone. A Result carrying a pen
 * and a manual operation must survive a BinaryFormatter round trip with its nested contents
 * intact. PenWithSow builds the shared sample: pen 12 on PC 3 holding one sow "S1".
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Tests
{
    public class PdbContractTests
    {
        private static Pen PenWithSow()
        {
            Pen pen = new Pen();
            pen.Id = 12;
            pen.PcId = 3;
            pen.NoOfPigs = 10;
            Sow sow = new Sow();
            sow.SowId = "S1";
            sow.PenId = 12;
            sow.PcId = 3;
            pen.SowHT.Add(sow.SowId, sow);
            return pen;
        }

        [Fact]
        public void PenCloneIsIndependentOfItsSowsAndKeyedByPcAndId()
        {
            Pen pen = PenWithSow();
            Pen copy = pen.clone();
            copy.NoOfPigs = 8;
            ((Sow)copy.SowHT["S1"]).PenId = 13;
            copy.SowHT.Add("S2", new Sow());

            Assert.Equal(10, pen.NoOfPigs);
            Assert.Equal(12, ((Sow)pen.SowHT["S1"]).PenId);
            Assert.Single(pen.SowHT);
            // The key combines PcId 3 and Id 12 as 3 * 1000 + 12 = 3012.
            Assert.Equal(3012, pen.getHashKeyForImportExportServer());
        }

        [Fact]
        public void EntitiesPassedByRemotingSurviveSerialization()
        {
            ManualOperation operation = new ManualOperation();
            operation.ScaleNo = 2;
            operation.ShutOffValve = SHUTOFF_VALVE.UP;
            ManualOperationDeliveryPlantLevel level = new ManualOperationDeliveryPlantLevel();
            level.DriveUnitActive = true;
            operation.DeliveryplantlevelList.Add(level);
            Result result = new Result();
            result.EntityObject = new object[] { PenWithSow(), operation };

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, result);
            // Rewinds the stream so that Deserialize reads from the first byte.
            stream.Position = 0;
            object[] entities = (object[])((Result)formatter.Deserialize(stream)).EntityObject;

            // The sow inside the pen's Hashtable and the list inside the operation must both come
            // back with their values.
            Assert.Equal(12, ((Sow)((Pen)entities[0]).SowHT["S1"]).PenId);
            ManualOperation copy = (ManualOperation)entities[1];
            Assert.Equal(SHUTOFF_VALVE.UP, copy.ShutOffValve);
            Assert.True(((ManualOperationDeliveryPlantLevel)copy.DeliveryplantlevelList[0]).DriveUnitActive);
        }
    }
}
