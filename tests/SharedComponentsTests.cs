/*
 * Unit tests for shared entity classes. They cover how the overview ProcessController places
 * sections and groups into groupings, the dead percentage of DayDeadResult, the range checks and
 * hash key of the PDA pen and sow entities, and the refusal cases of
 * SerialValidator.ValidateSerialKey.
 */
using System;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.OverviewDB.SharedClasses;
using LicensCore;
using Xunit;
using Nav = Lanrarex.Ixvario.OverviewDB.SharedClasses.FarmOverviewNavigation;

namespace Tests
{
    public class OverviewSharedClassesTests
    {
        [Fact]
        public void ProcessControllerBucketsSectionsAndGroupsByRangeWithNoGroupingFirst()
        {
            var pc = new Nav.ProcessController(1, "pc", 1);
            // Grouping 7 covers 5 to 20: the section added at 10 falls inside it, while the
            // section and group added at 30 fall outside it.
            var grouping = new Grouping(7, "young", 5, 20);
            pc.Groupings.Add(grouping);
            var inRange = new Nav.Section(1, "in", 1, 1, 1, 10);
            var outOfRange = new Nav.Section(2, "out", 1, 1, 2, 30);
            pc.addSection(10, inRange);
            pc.addSection(30, outOfRange);
            var group = new Nav.Group(1, 1, 1, 0, DateTime.Today, DateTime.Today, 1);
            pc.addGroup(30, group);

            // The NO GROUPING bucket sits at index 0, ahead of the grouping added by the test.
            var noGrouping = (Grouping)pc.Groupings[0];
            Assert.Equal("NO GROUPING", noGrouping.Name);
            Assert.Same(grouping, pc.Groupings[1]);
            Assert.True(grouping.Sections.Contains(inRange));
            Assert.True(noGrouping.Sections.Contains(outOfRange));
            Assert.True(noGrouping.Groups.Contains(group));
            // A group placed in NO GROUPING gets the bounds 0 to 10000000.
            Assert.Equal(0, group.GroupingStartId);
            Assert.Equal(10000000, group.GroupingEndId);
        }

        [Fact]
        public void DayDeadResultGivesDeadPercentageOfLivingPlusDead()
        {
            // With 95 and 5 as the last two arguments, 5 / (95 + 5) = 5.0 %, compared to six
            // decimals; with 0 and 5, the result is 0.
            Assert.Equal(5.0, new DayDeadResult(DateTime.Today, 0, 0, 95, 5).DeadPigCountPercentage, 6);
            Assert.Equal(0.0, new DayDeadResult(DateTime.Today, 0, 0, 0, 5).DeadPigCountPercentage);
        }
    }

    public class PdaSharedEntitiesTests
    {
        [Fact]
        public void ValidatingSettersRefuseOutOfRangeValues()
        {
            var pen = new PdaPen();
            // Assert.Throws needs the exact type, so the setters must throw a plain Exception; 999
            // days is still accepted, but 1000 is not.
            Assert.Throws<Exception>(() => pen.PdaDays = 1000);
            Assert.Throws<Exception>(() => pen.PdaDeviation = 'x');
            pen.PdaDays = 999;
            Assert.Equal(999, pen.PdaDays);
            var sow = new PdaSow();
            // A seven-character sow id and a PC id of 200 are both refused.
            Assert.Throws<Exception>(() => sow.PdaSowId = "1234567");
            Assert.Throws<Exception>(() => sow.PdaPcid = 200);
        }

        [Fact]
        public void HashKeyIsPcIdTimesThousandPlusId()
        {
            var pen = new PdaPen { Id = 42, PcId = 3 };
            // 3 * 1000 + 42 = 3042.
            Assert.Equal(3042, pen.getHashKeyForImportExportServer());
        }
    }

    public class LicenceCheckTests
    {
        [Fact]
        public void SerialValidatorRefusesWrongSerialAndEmptySystemKey()
        {
            // Only refusals are checked: a system key and serial that do not match, an empty
            // system key, and a serial that is not in the serial form.
            Assert.False(SerialValidator.ValidateSerialKey("0A1B2C3D4E5F", "ABCDEFGHIJKL"));
            Assert.False(SerialValidator.ValidateSerialKey("", "ABCDEFGHIJKL"));
            Assert.False(SerialValidator.ValidateSerialKey("0A1B2C3D4E5F", "not a serial"));
        }
    }
}
