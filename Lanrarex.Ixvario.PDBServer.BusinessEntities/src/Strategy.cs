/*
 * Holds one strategy step of a program as a ProgramLine subtype, with every property range-checked
 * or enum-checked in both its getter and its setter, so a bad value raises DataValidatingException
 * carrying a key that starts with "Strategy_". The three field-filling constructors write base and
 * strategy values one after another through the validating setters, so the first out-of-range
 * argument aborts construction. Each then forces the digital agitator to STOP and the analog speed
 * field to 0. clone copies through the getters into the fully typed constructor, and both
 * directions of custom serialization go through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Being Serializable and implementing ISerializable means formatters call GetObjectData to
    /// write and the (SerializationInfo, StreamingContext) constructor to read, instead of copying
    /// fields on their own.
    /// </summary>
    [Serializable]
    public class Strategy : ProgramLine, ISerializable
    {
        #region *** Properties ***

        private int maxDistInPercentOfDailyQuan;
        /// <summary>
        /// Accepts 0 to 100 inclusive: 100 is stored, while 101 or -1 throws, and the thrown
        /// message includes the rejected value.
        /// </summary>
        public int MaxDistInPercentOfDailyQuan
        {
            get
            {
                // The getter repeats the setter's test so that a field value that arrived without
                // passing the setter still fails when read. The non-short-circuit | evaluates both
                // comparisons, which gives the same result as || for plain ints.
                if (0 > this.maxDistInPercentOfDailyQuan | 100 < this.maxDistInPercentOfDailyQuan)
                    throw new DataValidatingException("\nMaxDistInPercentOfDailyQuan property not between 0 and 100.", "Strategy_MaxDistInPercentOfDailyQuan");
                return this.maxDistInPercentOfDailyQuan;
            }
            set
            {
                if (0 > value | 100 < value)
                    throw new DataValidatingException("\nMaxDistInPercentOfDailyQuan set value not between 0 and 100. Value was " + value + ".", "Strategy_MaxDistInPercentOfDailyQuan");
                this.maxDistInPercentOfDailyQuan = value;
            }
        }

        private int portionQuanInPercentOfDailyQuan;
        /// <summary>
        /// Uses the same 0 to 100 inclusive rule as MaxDistInPercentOfDailyQuan, enforced on both
        /// read and write.
        /// </summary>
        public int PortionQuanInPercentOfDailyQuan
        {
            get
            {
                if (0 > this.portionQuanInPercentOfDailyQuan | 100 < this.portionQuanInPercentOfDailyQuan)
                    throw new DataValidatingException("\nPortionQuanInPercentOfDailyQuan property not between 0 and 100.", "Strategy_PortionQuanInPercentOfDailyQuan");
                return this.portionQuanInPercentOfDailyQuan;
            }
            set
            {
                if (0 > value | 100 < value)
                    throw new DataValidatingException("\nPortionQuanInPercentOfDailyQuan set value not between 0 and 100. Value was " + value + ".", "Strategy_PortionQuanInPercentOfDailyQuan");
                this.portionQuanInPercentOfDailyQuan = value;
            }
        }

        private int intakeDistNo;
        /// <summary>
        /// Narrowest integer range in the class: only 0 through 4 pass, so 5 throws in the setter
        /// and again in the getter if it ever reaches the field.
        /// </summary>
        public int IntakeDistNo
        {
            get
            {
                if (0 > this.intakeDistNo | 4 < this.intakeDistNo)
                    throw new DataValidatingException("\nIntakeDistNo property not between 0 and 4.", "Strategy_IntakeDistNo");
                return this.intakeDistNo;
            }
            set
            {
                if (0 > value | 4 < value)
                    throw new DataValidatingException("\nIntakeDistNo set value not between 0 and 4. Value was " + value + ".", "Strategy_IntakeDistNo");
                this.intakeDistNo = value;
            }
        }

        private int strategyFromPenNo;
        /// <summary>
        /// Accepts 0 to 999 inclusive, the same range StrategyToPenNo uses; the two bounds are
        /// checked independently and nothing compares them with each other.
        /// </summary>
        public int StrategyFromPenNo
        {
            get
            {
                if (0 > this.strategyFromPenNo | 999 < this.strategyFromPenNo)
                    throw new DataValidatingException("\nStrategyFromPenNo property not between 0 and 999.", "Strategy_StrategyFromPenNo");
                return this.strategyFromPenNo;
            }
            set
            {
                if (0 > value | 999 < value)
                    throw new DataValidatingException("\nStrategyFromPenNo set value not between 0 and 999. Value was " + value + ".", "Strategy_StrategyFromPenNo");
                this.strategyFromPenNo = value;
            }
        }

        private int mix;
        /// <summary>
        /// Accepts 0 to 50 inclusive, so for example 50 is stored and 51 throws.
        /// </summary>
        public int Mix
        {
            get
            {
                if (0 > this.mix | 50 < this.mix)
                    throw new DataValidatingException("\nMix property not between 0 and 50.", "Strategy_Mix");
                return this.mix;
            }
            set
            {
                if (0 > value | 50 < value)
                    throw new DataValidatingException("\nMix set value not between 0 and 50. Value was " + value + ".", "Strategy_Mix");
                this.mix = value;
            }
        }

        private int strategyToPenNo;
        /// <summary>
        /// Accepts 0 to 999 inclusive; the value is not required to be at least StrategyFromPenNo.
        /// </summary>
        public int StrategyToPenNo
        {
            get
            {
                if (0 > this.strategyToPenNo | 999 < this.strategyToPenNo)
                    throw new DataValidatingException("\nStrategyToPenNo property not between 0 and 999.", "Strategy_StrategyToPenNo");
                return this.strategyToPenNo;
            }
            set
            {
                if (0 > value | 999 < value)
                    throw new DataValidatingException("\nStrategyToPenNo set value not between 0 and 999. Value was " + value + ".", "Strategy_StrategyToPenNo");
                this.strategyToPenNo = value;
            }
        }

        /// <summary>
        /// Starts at tick 0, which is midnight on 1 January 0001, and that value passes the
        /// getter's hour and minute test.
        /// </summary>
        private DateTime timeOfLastIntake = new DateTime(0);
        public DateTime TimeOfLastIntake
        {
            get
            {
                // Only Hour and Minute are tested, each against its full clock range. The date
                // part, seconds and ticks are not examined.
                if ((0 > this.timeOfLastIntake.Hour || 23 < this.timeOfLastIntake.Hour) | (0 > this.timeOfLastIntake.Minute || 59 < this.timeOfLastIntake.Minute))
                    throw new DataValidatingException("\nTimeOfLastIntake property not a valid DateTime objekt.", "Strategy_TimeOfLastIntake");
                return this.timeOfLastIntake;
            }
            set
            {
                // The setter applies the same Hour and Minute test as the getter, so any date
                // together with a time of day is accepted as long as it passes that test.
                if ((0 > value.Hour || 23 < value.Hour) | (0 > value.Minute || 59 < value.Minute))
                    throw new DataValidatingException("\nTimeOfLastIntake set value not a valid DateTime objekt.", "Strategy_TimeOfLastIntake");
                this.timeOfLastIntake = value;
            }
        }

        private int smallestDistQuanInKgForStartUp;
        /// <summary>
        /// Accepts 0 to 999 inclusive; 0, the default, passes.
        /// </summary>
        public int SmallestDistQuanInKgForStartUp
        {
            get
            {
                if (0 > this.smallestDistQuanInKgForStartUp | 999 < this.smallestDistQuanInKgForStartUp)
                    throw new DataValidatingException("\nSmallestDistQuanInKgForStartUp property not between 0 and 999.", "Strategy_SmallestDistQuanInKgForStartUp");
                return this.smallestDistQuanInKgForStartUp;
            }
            set
            {
                if (0 > value | 999 < value)
                    throw new DataValidatingException("\nSmallestDistQuanInKgForStartUp set value not between 0 and 999. Value was " + value + ".", "Strategy_SmallestDistQuanInKgForStartUp");
                this.smallestDistQuanInKgForStartUp = value;
            }
        }

        private int maxWaitTimeInMinBeforeDist;
        /// <summary>
        /// Accepts 0 to 99 inclusive, so a default of 0 is valid and 100 throws.
        /// </summary>
        public int MaxWaitTimeInMinBeforeDist
        {
            get
            {
                if (0 > this.maxWaitTimeInMinBeforeDist | 99 < this.maxWaitTimeInMinBeforeDist)
                    throw new DataValidatingException("\nMaxWaitTimeInMinBeforeDist property not between 0 and 99.", "Strategy_MaxWaitTimeInMinBeforeDist");
                return this.maxWaitTimeInMinBeforeDist;
            }
            set
            {
                if (0 > value | 99 < value)
                    throw new DataValidatingException("\nMaxWaitTimeInMinBeforeDist set value not between 0 and 99. Value was " + value + ".", "Strategy_MaxWaitTimeInMinBeforeDist");
                this.maxWaitTimeInMinBeforeDist = value;
            }
        }

        private int strategyPeriodEnd;
        /// <summary>
        /// StrategyPeriodEnd, IntakeNecessary, DirectDistribution and PausePeriod all share the 0
        /// to 25 inclusive range; 25 passes and 26 throws.
        /// </summary>
        public int StrategyPeriodEnd
        {
            get
            {
                if (0 > this.strategyPeriodEnd | 25 < this.strategyPeriodEnd)
                    throw new DataValidatingException("\nStrategyPeriodEnd property not between 0 and 25.", "Strategy_StrategyPeriodEnd");
                return this.strategyPeriodEnd;
            }
            set
            {
                if (0 > value | 25 < value)
                    throw new DataValidatingException("\nStrategyPeriodEnd set value not between 0 and 25. Value was " + value + ".", "Strategy_StrategyPeriodEnd");
                this.strategyPeriodEnd = value;
            }
        }

        private int intakeNecessary;
        /// <summary>
        /// Uses the same 0 to 25 inclusive rule as StrategyPeriodEnd, checked on both read and
        /// write.
        /// </summary>
        public int IntakeNecessary
        {
            get
            {
                if (0 > this.intakeNecessary | 25 < this.intakeNecessary)
                    throw new DataValidatingException("\nIntakeNecessary property not between 0 and 25.", "Strategy_IntakeNecessary");
                return this.intakeNecessary;
            }
            set
            {
                if (0 > value | 25 < value)
                    throw new DataValidatingException("\nIntakeNecessary set value not between 0 and 25. Value was " + value + ".", "Strategy_IntakeNecessary");
                this.intakeNecessary = value;
            }
        }

        private int directDistribution;
        /// <summary>
        /// Uses the same 0 to 25 inclusive rule, so a value of 26 passed to a constructor aborts it
        /// at this setter.
        /// </summary>
        public int DirectDistribution
        {
            get
            {
                if (0 > this.directDistribution | 25 < this.directDistribution)
                    throw new DataValidatingException("\nDirectDistribution property not between 0 and 25.", "Strategy_DirectDistribution");
                return this.directDistribution;
            }
            set
            {
                if (0 > value | 25 < value)
                    throw new DataValidatingException("\nDirectDistribution set value not between 0 and 25. Value was " + value + ".", "Strategy_DirectDistribution");
                this.directDistribution = value;
            }
        }

        private int pausePeriod;
        /// <summary>
        /// Uses the same 0 to 25 inclusive rule as the three properties above it.
        /// </summary>
        public int PausePeriod
        {
            get
            {
                if (0 > this.pausePeriod | 25 < this.pausePeriod)
                    throw new DataValidatingException("\nPausePeriod property not between 0 and 25.", "Strategy_PausePeriod");
                return this.pausePeriod;
            }
            set
            {
                if (0 > value | 25 < value)
                    throw new DataValidatingException("\nPausePeriod set value not between 0 and 25. Value was " + value + ".", "Strategy_PausePeriod");
                this.pausePeriod = value;
            }
        }

        /// <summary>
        /// Until assigned, the field holds the enum's zero value, so the getter throws on a
        /// default-constructed object unless INTAKE_MIX declares a member equal to 0.
        /// </summary>
        private INTAKE_MIX intakeMix;
        public INTAKE_MIX IntakeMix
        {
            get
            {
                // Enum.IsDefined requires the value to match a declared member exactly. For
                // example, an int cast to INTAKE_MIX that matches no member is rejected here.
                if (!Enum.IsDefined(typeof(INTAKE_MIX), this.intakeMix))
                    throw new DataValidatingException("\nIntakeMix property not a valid enum.", "Strategy_IntakeMix");
                return this.intakeMix;
            }
            set
            {
                if (!Enum.IsDefined(typeof(INTAKE_MIX), value))
                    throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " + value + ".", "Strategy_IntakeMix");
                this.intakeMix = value;
            }
        }

        #endregion

        #region *** Constructors, Destructor ***

        /// <summary>
        /// Leaves every strategy field at its default: all ints are 0, which lies inside every
        /// range above, TimeOfLastIntake is at tick 0, and IntakeMix holds the enum's zero value.
        /// </summary>
        public Strategy()
            : base()
        {
        }

        /// <summary>
        /// Takes raw integers, including the last-intake time as a tick count, and casts them to
        /// the enum and DateTime types before sending them through the validating setters.
        /// </summary>
        public Strategy
            (
            int id,
            int type,
            int stepNumber,
            int scaleId,
            int digitalAgitatorSpeed,
            int analogAgitatorSpeed,
            int fK_ProgramProcess_Number,
            int isActive,
            int maxDistInPercentOfDailyQuan,
            int portionQuanInPercentOfDailyQuan,
            int intakeDistNo,
            int strategyFromPenNo,
            int mix,
            int strategyToPenNo,
            long dbTimeOfLastIntake,
            int smallestDistQuanInKgForStartUp,
            int maxWaitTimeInMinBeforeDist,
            int strategyPeriodEnd,
            int intakeNecessary,
            int directDistribution,
            int pausePeriod,
            int intakeMix
            )
        {
            this.Id = id;
            // The cast accepts any int and does not check whether it matches a defined
            // ProgramLineType.
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.MaxDistInPercentOfDailyQuan = maxDistInPercentOfDailyQuan;
            this.PortionQuanInPercentOfDailyQuan = portionQuanInPercentOfDailyQuan;
            this.IntakeDistNo = intakeDistNo;
            this.StrategyFromPenNo = strategyFromPenNo;
            this.Mix = mix;
            this.StrategyToPenNo = strategyToPenNo;
            // Resets the time to tick 0 so that the next line adds the stored ticks to a known
            // zero base.
            this.TimeOfLastIntake = new DateTime();
            // Adds the ticks to the field just reset. For example, 36,000,000,000 ticks (3600 s ×
            // 10,000,000) gives 01:00 on 1 January 0001. A negative count, or one that passes
            // DateTime.MaxValue, makes AddTicks throw ArgumentOutOfRangeException.
            this.TimeOfLastIntake = this.timeOfLastIntake.AddTicks(dbTimeOfLastIntake);
            this.SmallestDistQuanInKgForStartUp = smallestDistQuanInKgForStartUp;
            this.MaxWaitTimeInMinBeforeDist = maxWaitTimeInMinBeforeDist;
            this.StrategyPeriodEnd = strategyPeriodEnd;
            this.IntakeNecessary = intakeNecessary;
            this.DirectDistribution = directDistribution;
            this.PausePeriod = pausePeriod;
            // The cast itself performs no check, but the IntakeMix setter then rejects any int
            // that is not a declared INTAKE_MIX member.
            this.IntakeMix = (INTAKE_MIX)intakeMix;
            // Overrides the agitator value assigned earlier in this constructor, so whatever was
            // passed in, the object ends with STOP as its digital speed.
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            // Writes the analog speed field directly rather than through AnalogAgitatorSpeed,
            // replacing the value assigned through the property earlier in this constructor with
            // 0.
            this.analogAgitatorSpeed = 0;
        }

        /// <summary>
        /// Takes already-typed values, including a DateTime for the last intake; clone builds its
        /// copy through this overload.
        /// </summary>
        public Strategy
            (
            int id,
            ProgramLineType type,
            int stepNumber,
            int scaleId,
            AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed,
            int fK_ProgramProcess_Number,
            int isActive,
            int maxDistInPercentOfDailyQuan,
            int portionQuanInPercentOfDailyQuan,
            int intakeDistNo,
            int strategyFromPenNo,
            int mix,
            int strategyToPenNo,
            DateTime dbTimeOfLastIntake,
            int smallestDistQuanInKgForStartUp,
            int maxWaitTimeInMinBeforeDist,
            int strategyPeriodEnd,
            int intakeNecessary,
            int directDistribution,
            int pausePeriod,
            INTAKE_MIX intakeMix
            )
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.MaxDistInPercentOfDailyQuan = maxDistInPercentOfDailyQuan;
            this.PortionQuanInPercentOfDailyQuan = portionQuanInPercentOfDailyQuan;
            this.IntakeDistNo = intakeDistNo;
            this.StrategyFromPenNo = strategyFromPenNo;
            this.Mix = mix;
            this.StrategyToPenNo = strategyToPenNo;
            this.TimeOfLastIntake = new DateTime();
            // Stores the given DateTime as it is, after the setter's hour and minute test.
            this.TimeOfLastIntake = dbTimeOfLastIntake;
            this.SmallestDistQuanInKgForStartUp = smallestDistQuanInKgForStartUp;
            this.MaxWaitTimeInMinBeforeDist = maxWaitTimeInMinBeforeDist;
            this.StrategyPeriodEnd = strategyPeriodEnd;
            this.IntakeNecessary = intakeNecessary;
            this.DirectDistribution = directDistribution;
            this.PausePeriod = pausePeriod;
            this.IntakeMix = intakeMix;
            // As in the integer overload, the final object always has the digital agitator at STOP
            // and the analog speed field at 0, regardless of the arguments.
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.analogAgitatorSpeed = 0;
        }

        /// <summary>
        /// Same as the typed overload except that no id is taken, so Id is not assigned here and
        /// keeps whatever value the base constructor leaves.
        /// </summary>
        public Strategy
            (
            ProgramLineType type,
            int stepNumber,
            int scaleId,
            AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed,
            int fK_ProgramProcess_Number,
            int isActive,
            int maxDistInPercentOfDailyQuan,
            int portionQuanInPercentOfDailyQuan,
            int intakeDistNo,
            int strategyFromPenNo,
            int mix,
            int strategyToPenNo,
            DateTime dbTimeOfLastIntake,
            int smallestDistQuanInKgForStartUp,
            int maxWaitTimeInMinBeforeDist,
            int strategyPeriodEnd,
            int intakeNecessary,
            int directDistribution,
            int pausePeriod,
            INTAKE_MIX intakeMix
            )
        {
            // Validation order follows the assignments, so an invalid mix, for example, throws
            // only after the earlier properties have been set.
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.MaxDistInPercentOfDailyQuan = maxDistInPercentOfDailyQuan;
            this.PortionQuanInPercentOfDailyQuan = portionQuanInPercentOfDailyQuan;
            this.IntakeDistNo = intakeDistNo;
            this.StrategyFromPenNo = strategyFromPenNo;
            this.Mix = mix;
            this.StrategyToPenNo = strategyToPenNo;
            this.TimeOfLastIntake = new DateTime();
            this.TimeOfLastIntake = dbTimeOfLastIntake;
            this.SmallestDistQuanInKgForStartUp = smallestDistQuanInKgForStartUp;
            this.MaxWaitTimeInMinBeforeDist = maxWaitTimeInMinBeforeDist;
            this.StrategyPeriodEnd = strategyPeriodEnd;
            this.IntakeNecessary = intakeNecessary;
            this.DirectDistribution = directDistribution;
            this.PausePeriod = pausePeriod;
            this.IntakeMix = intakeMix;
            // Like the other overloads, this one ends by forcing STOP and a zero analog speed.
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.analogAgitatorSpeed = 0;
        }
        #endregion

        #region *** Methods ***

        /// <summary>
        /// Clone an programLine
        /// </summary>
        /// <returns>cloned programLine</returns>
        public override ProgramLine clone()
        {
            // Reads every value through the getters, so a stored out-of-range value throws here
            // instead of being copied. The typed constructor then validates everything again and
            // resets the agitator to STOP and 0, so the copy keeps the source's Id but not its
            // agitator settings.
            return new Strategy(
                this.Id,
                this.Type,
                this.StepNumber,
                this.ScaleId,
                this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed,
                this.FK_ProgramProcess_Number,
                this.IsActive,
                this.MaxDistInPercentOfDailyQuan,
                this.PortionQuanInPercentOfDailyQuan,
                this.IntakeDistNo,
                this.StrategyFromPenNo,
                this.Mix,
                this.StrategyToPenNo,
                this.TimeOfLastIntake,
                this.SmallestDistQuanInKgForStartUp,
                this.MaxWaitTimeInMinBeforeDist,
                this.StrategyPeriodEnd,
                this.IntakeNecessary,
                this.DirectDistribution,
                this.PausePeriod,
                this.IntakeMix
                );
        }
        #endregion

        #region *** Serialization ***
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">Serialization data</param>
        /// <param name="context">Serialization destination</param>
        public Strategy(SerializationInfo info, StreamingContext context)
        {
            // No base constructor is named, so the parameterless ProgramLine constructor runs
            // before SerializationHelper fills in this instance from the serialization data.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Serialization method
        /// </summary>
        /// <param name="info">Serialization data</param>
        /// <param name="context">Serialization destination</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Passes both the serialization data and this instance to SerializationHelper, which
            // writes out the object's state in place of the formatter's default field copying.
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

    }
}
