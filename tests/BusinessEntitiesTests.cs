using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FarmDatabase.SharedClasses;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Tests
{
    public class BusinessEntitiesTests
    {
        /// <summary>
        /// Writes the entity with BinaryFormatter into memory and reads back a new instance, so any
        /// field the type fails to carry through serialization shows up as a mismatch.
        /// </summary>
        private static T RoundTrip<T>(T entity)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, entity);
                // Without rewinding, Deserialize would start at the end of the stream and find
                // nothing to read.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Requires the setter or constructor in set to throw DataValidatingException, and returns
        /// its ValidationSender so each check can be pinned to the property that refused.
        /// </summary>
        private static string SenderOf(Action set)
        {
            return Assert.Throws<DataValidatingException>(set).ValidationSender;
        }

        [Fact]
        public void ValidatingSettersRefuseOutOfRangeValuesAndNameTheSender()
        {
            var alarm = new SoftAlarm();
            alarm.ScaleId = 5;
            // 5 is accepted and 6 refused. The next line checks that a refused value leaves the
            // old one in place.
            Assert.Equal("SoftAlarm_ScaleId", SenderOf(() => alarm.ScaleId = 6));
            Assert.Equal(5, alarm.ScaleId);
            Assert.Equal("SoftAlarm_AlarmCode", SenderOf(() => alarm.AlarmCode = (SOFT_ALARM_CODE)99));
            Assert.Equal("SoftAlarm_Double1", SenderOf(() => alarm.Double1 = -0.5));

            var strategy = new Strategy();
            Assert.Equal("Strategy_PausePeriod", SenderOf(() => strategy.PausePeriod = 26));
            Assert.Equal("Strategy_IntakeMix", SenderOf(() => strategy.IntakeMix = (INTAKE_MIX)99));
            // Setting Id on a Strategy reports ProgramLine_Id, not Strategy_Id, so callers
            // matching on the sender must expect that name.
            Assert.Equal("ProgramLine_Id", SenderOf(() => strategy.Id = -1));
            // The constructor validates too. The eighth argument is the scale id (2 in the clone
            // test), and 6 is refused there just as the setter refuses it.
            Assert.Equal("Silo_ScaleId", SenderOf(() => new Silo(1, "s", 0, 0, 0, 0, 1, 6, 0, 0, 1, 0, 0)));
        }

        [Fact]
        public void SoftAlarmIdSetterRefusesANegativeIdAndKeepsTheOldOne()
        {
            var alarm = new SoftAlarm();
            alarm.Id = 3;
            Assert.Equal("SoftAlarm_Id", SenderOf(() => alarm.Id = -1));
            Assert.Equal(3, alarm.Id);
        }

        [Fact]
        public void EntitiesSurviveABinaryRoundTripIncludingTheirBaseClassFields()
        {
            // String2 is null on purpose, so a null string must also come back as null.
            var alarm = new SoftAlarm(7, 2, 12, 3, ProgramLineType.STRATEGY, SOFT_ALARM_CODE.SOW_MOVED_TO,
                SOFT_ALARM_STATUS.INACTIVE, new DateTime(2020, 1, 2, 3, 4, 5), new DateTime(2020, 1, 2, 6, 7, 8),
                1, 2, 3, 1.5, 2.5, 3.5, "a", null, "c");
            var copy = RoundTrip(alarm);
            // Comparing whole object arrays lets one failure list every field that differs.
            Assert.Equal(new object[] { 7, 2, 12, 3, ProgramLineType.STRATEGY, SOFT_ALARM_CODE.SOW_MOVED_TO, SOFT_ALARM_STATUS.INACTIVE,
                    alarm.AlarmTime, alarm.AlarmProgramTime, 1, 2, 3, 1.5, 2.5, 3.5, "a", null, "c" },
                new object[] { copy.Id, copy.ScaleId, copy.ProgramProcessNo, copy.StepNo, copy.ProgramLineType, copy.AlarmCode, copy.AlarmStatus,
                    copy.AlarmTime, copy.AlarmProgramTime, copy.Int1, copy.Int2, copy.Int3, copy.Double1, copy.Double2, copy.Double3,
                    copy.String1, copy.String2, copy.String3 });

            var strategy = new Strategy { Id = 4, StepNumber = 9, ScaleId = 2, PausePeriod = 25, IntakeMix = INTAKE_MIX.DUAL_PIPE_MIX };
            var strategyCopy = RoundTrip(strategy);
            Assert.Equal(new object[] { 4, 9, 2, 25, INTAKE_MIX.DUAL_PIPE_MIX },
                new object[] { strategyCopy.Id, strategyCopy.StepNumber, strategyCopy.ScaleId, strategyCopy.PausePeriod, strategyCopy.IntakeMix });

            var request = RoundTrip(new CheckRemoteRef(42));
            Assert.Equal(REMOTE_PARAM.REMOTE_REF, request.Type);
            Assert.Equal(42, request.RefId);

            var reply = RoundTrip(new ReturnNumberOfUnfinishedOrdersForMixsiloes(5));
            Assert.Equal(REMOTE_RETURN_TYPE.REMOTE_NUMBER_OF_UNFINISHED_ORDERS_FOR_MIXSILOES, reply.Type);
            Assert.Equal(5, reply.Count);

            // Message and Pcid are both compared, so the exception must keep its own Pcid when
            // serialized, not only the base exception state.
            var offline = RoundTrip(new RemotePDBServerOfflineException("PDB 4 offline", 4));
            Assert.Equal(new object[] { "PDB 4 offline", 4 }, new object[] { offline.Message, offline.Pcid });
        }

        [Fact]
        public void SiloCloneIsAnEqualIndependentCopyWithItsBatchesCopiedInBatchOrder()
        {
            var silo = new Silo(1, "silo", 0, 0, 0, 0, 1, 2, 0, 0, 1, 0, 3);
            var later = new Batch(1, new DateTime(2020, 2, 1));
            var earlier = new Batch(2, new DateTime(2020, 1, 1));
            silo.BatchAL.Add(later);
            silo.BatchAL.Add(earlier);

            // The batches were added later first, so the clone must reorder them by date:
            // January's batch 2 comes before February's batch 1.
            var clone = silo.clone();
            Assert.Equal(silo.ToString(), clone.ToString());
            Assert.Equal(new[] { 2, 1 }, new[] { ((Batch)clone.BatchAL[0]).BatchNo, ((Batch)clone.BatchAL[1]).BatchNo });
            // The clone holds copies of the batches, not the original Batch objects.
            Assert.DoesNotContain(later, clone.BatchAL.ToArray());

            // Changing the clone and its batch must leave the silo, its batch and its list order
            // untouched.
            clone.ScaleId = 4;
            ((Batch)clone.BatchAL[0]).BatchNo = 9;
            Assert.Equal(2, silo.ScaleId);
            Assert.Equal(2, earlier.BatchNo);
            Assert.Equal(new[] { later, earlier }, silo.BatchAL.ToArray());
        }

        [Fact]
        public void MixDeliveryKeepsItsDigitalAgitatorSpeedWhenLoadedAndCloned()
        {
            // The fifth argument passes the speed as an int. Loading and cloning must both turn it
            // back into AgitatorSpeed.HIGH.
            var step = new DF_MixDelivery(1, (int)ProgramLineType.DF_MixDelivery, 2, 1, (int)AgitatorSpeed.HIGH, 50, 3, 1, 2, 0, 0, 0, 5, 6, 7);
            Assert.Equal(AgitatorSpeed.HIGH, step.DigitalAgitatorSpeed);
            Assert.Equal(AgitatorSpeed.HIGH, step.clone().DigitalAgitatorSpeed);
        }

        [Fact]
        public void FarmDatabaseCompareToOrdersByComponentThenBatchThenIntervalOrDate()
        {
            var day = new DateTime(2020, 1, 1);
            var periods = new ArrayList
            {
                new GroupPeriod(day.AddDays(1), 2, 1, 0, 0),
                new GroupPeriod(day.AddDays(2), 1, 2, 0, 0),
                new GroupPeriod(day.AddDays(1), 1, 1, 0, 0),
                new GroupPeriod(day, 1, 1, 0, 0),
            };
            // Ordered by the second constructor argument, then the third, then the date. Items 1
            // and 2 both have 1 in the second argument, so 1 before 2 in the third decides their
            // order before the dates do.
            var expected = new[] { periods[3], periods[2], periods[1], periods[0] };
            periods.Sort();
            Assert.Equal(expected, periods.ToArray());

            var early = new GroupPeriod(day, 1, 1, 0, 0) { TimeInterval = 5 };
            var late = new GroupPeriod(day.AddDays(1), 1, 1, 0, 0) { TimeInterval = 2 };
            // Once TimeInterval is set it decides over the date: 5 against 2 sorts after, even
            // though its date is a day earlier.
            Assert.Equal(1, early.CompareTo(late));

            var batches = new ArrayList
            {
                new ComponentBatch(day, 2, 0, 0, day, day),
                new ComponentBatch(day.AddDays(1), 1, 0, 0, day, day),
                new ComponentBatch(day, 1, 0, 0, day, day),
            };
            // The second argument decides first (1 before 2), and between the two 1s the earlier
            // date comes first.
            var batchOrder = new[] { batches[2], batches[1], batches[0] };
            batches.Sort();
            Assert.Equal(batchOrder, batches.ToArray());
        }

        [Fact]
        public void CurvePointListSortsByPointNo()
        {
            var list = new CurvePointList_Adv();
            foreach (var pointNo in new[] { 3, 1, 2 })
                list.Add(new CurvePoint { PointNo = pointNo });

            list.sort();
            Assert.Equal(new[] { 1, 2, 3 }, new[] { list[0].PointNo, list[1].PointNo, list[2].PointNo });
        }

        [Fact]
        public void AdvListsNotifyEverySubscriberUntilItUnsubscribes()
        {
            // Every list must raise ListChanged on AddNew to each handler still attached. After b
            // is removed only a counts, giving 2 and 1.
            foreach (IBindingList list in new IBindingList[] { new CurvePointList_Adv(), new LogEventList_Adv(), new SiloList_Adv(),
                new V_IOList_Adv(), new ExpectedConsumptionOfCompList_Adv(), new BatchConsistOfList_Adv() })
            {
                int first = 0, second = 0;
                ListChangedEventHandler a = (s, e) => first++, b = (s, e) => second++;
                list.ListChanged += a;
                list.ListChanged += b;
                list.AddNew();
                list.ListChanged -= b;
                list.AddNew();
                Assert.Equal(new[] { 2, 1 }, new[] { first, second });
            }
        }
    }
}
