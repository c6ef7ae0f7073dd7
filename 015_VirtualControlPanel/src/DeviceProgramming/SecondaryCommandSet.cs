/*
 * Builds Command objects for a second dialect through the base-class helpers, with post-delay 5,
 * pre-delay 0 and ELanguage.GEN as the defaults. Each override reads a StringTable entry and,
 * where it takes a value, appends it with no separator. Most entries are the same ones
 * PrimaryCommandSet reads, so those commands produce the same text and differ only in timing.
 * About twenty overrides appear only in this class. The Command032 to Command037 group and
 * Command176 use BuildCommandWithPostDelay, which swaps one constant into the post-delay slot and
 * keeps the pre-delay and language. Every call returns a new Command, and no state changes between
 * calls, so the overrides can be called in any order.
 */
namespace DeviceProgramming
{
    using System;
    using Strings;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// Dialect with post-delay 5. Some commands share their strings with the primary dialect.
    /// Others use their own first code or append a value the primary dialect ignores, and a few
    /// pass a different number in the post-delay slot.
    /// </summary>
    internal class SecondaryCommandSet : CommandFactoryBase
    {
        /// <summary>
        /// One tenth of PrimaryCommandSet's 50. BuildCommand and BuildDefaultCommand copy it into
        /// each Command, and only the BuildCommandWithPostDelay calls replace it.
        /// </summary>
        private const Int32 PostDelay = 5;
        /// <summary>
        /// Stays zero in every Command here, including those from BuildCommandWithPostDelay, which
        /// replaces only the post-delay.
        /// </summary>
        private const Int32 PreDelay = 0;
        /// <summary>
        /// Passed through BuildCommandWithPostDelay, so it takes the place of the post-delay, 5, in
        /// the Command it builds.
        /// </summary>
        private const Int32 SetNumber = 250;
        /// <summary>
        /// Also passed in the post-delay slot in place of 5, for the Command032 to Command037 group.
        /// </summary>
        private const Int32 Close_WaitTime = 10;

        /// <summary>
        /// Uses the same ELanguage.GEN as PrimaryCommandSet, so the two dialects differ in delays
        /// and text but not in the language passed to Command.
        /// </summary>
        public SecondaryCommandSet()
            : base(ELanguage.GEN, SecondaryCommandSet.PostDelay, SecondaryCommandSet.PreDelay)
        {
        }

        #region send command via power supply communication

        public override IProgramContent Command004(String value)
        {
            // Reads an entry of its own rather than PrimaryCommandSet's and appends the value
            // directly. A null or empty value leaves just the table string, since C# concatenation
            // treats null as empty.
            String command = StringTable.GetCachedString497() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command005()
        {
            return this.BuildCommand(StringTable.GetCachedString446());
        }

        public override IProgramContent Command006(String value)
        {
            // Like Command004, this uses its own entry with the value appended, while
            // PrimaryCommandSet uses a separate fixed entry for Command006.
            String command = StringTable.GetCachedString498() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command011()
        {
            // Command011, Command225, Command014, Command229 and Command226 reuse
            // PrimaryCommandSet's entries unchanged. Their text is identical across dialects, and
            // the post-delay is 5 here against 50.
            return this.BuildCommand(StringTable.GetCachedString448());
        }

        public override IProgramContent Command225()
        {
            return this.BuildCommand(StringTable.GetCachedString449());
        }

        public override IProgramContent Command014()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString450());
        }

        public override IProgramContent Command229()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString451());
        }

        public override IProgramContent Command226()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString452());
        }

        public override IProgramContent Command030(String value)
        {
            // With value "3", this gives the same text as PrimaryCommandSet's Command030: the
            // shared entry followed by "3". Only the post-delay differs, 5 against 50.
            String command = StringTable.GetCachedString453() + value;
            return this.BuildCommand(command);
        }

        /// <summary>
        /// Different first code from the primary dialect, with the value appended. The Command
        /// carries Close_WaitTime, 10, instead of post-delay 5.
        /// </summary>
        public override IProgramContent Command032(String value)
        {
            String command = StringTable.GetCachedString499() + value;
            // BuildCommandWithPostDelay keeps this instance's pre-delay 0 and GEN. Compared with
            // BuildCommand, the only change is 10 in place of 5.
            return this.BuildCommandWithPostDelay(command, SecondaryCommandSet.Close_WaitTime);
        }

        /// <summary>
        /// Same string as the primary dialect, but 10 replaces the post-delay.
        /// </summary>
        public override IProgramContent Command033()
        {
            return this.BuildCommandWithPostDelay(StringTable.GetCachedString455(), SecondaryCommandSet.Close_WaitTime);
        }

        /// <summary>
        /// Its own string plus the value, built with 10 in the post-delay slot.
        /// </summary>
        public override IProgramContent Command034(String value)
        {
            String command = StringTable.GetCachedString500() + value;
            return this.BuildCommandWithPostDelay(command, SecondaryCommandSet.Close_WaitTime);
        }

        /// <summary>
        /// The string matches the primary dialect, but the post-delay slot is 10 instead of 5.
        /// </summary>
        public override IProgramContent Command035(String value)
        {
            String command = StringTable.GetCachedString457() + value;
            return this.BuildCommandWithPostDelay(command, SecondaryCommandSet.Close_WaitTime);
        }

        public override IProgramContent Command036(String value)
        {
            // Command036 matches PrimaryCommandSet's text for the same value. Like the rest of the
            // group from Command032, it gets 10 in the post-delay slot instead of this dialect's
            // usual 5.
            String command = StringTable.GetCachedString458() + value;
            return this.BuildCommandWithPostDelay(command, SecondaryCommandSet.Close_WaitTime);
        }

        public override IProgramContent Command037(String value)
        {
            // Last member of the group built with Close_WaitTime. After this, the overrides return
            // to the default post-delay of 5.
            String command = StringTable.GetCachedString459() + value;
            return this.BuildCommandWithPostDelay(command, SecondaryCommandSet.Close_WaitTime);
        }

        public override IProgramContent Command038()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString460());
        }

        public override IProgramContent Command039()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString461());
        }

        public override IProgramContent Command040()
        {
            // Only this dialect overrides Command040. Like Command055, Command060, Command061,
            // Command107, Command108, Command109, Command186 and Command216, it takes no value and
            // uses the default delays.
            return this.BuildDefaultCommand(StringTable.GetCachedString501());
        }

        public override IProgramContent Command051(String value)
        {
            String command = StringTable.GetCachedString462() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command042(String value)
        {
            // Command042, Command048 and Command049 are value-taking overrides found only here.
            // Each appends the value to its own entry and carries post-delay 5 through
            // BuildCommand.
            String command = StringTable.GetCachedString502() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command044(String value)
        {
            String command = StringTable.GetCachedString463() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command046(String value)
        {
            String command = StringTable.GetCachedString464() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command047(String value)
        {
            String command = StringTable.GetCachedString465() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command048(String value)
        {
            String command = StringTable.GetCachedString503() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command049(String value)
        {
            String command = StringTable.GetCachedString504() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command224()
        {
            // Fixed string through BuildCommand. The result has the same settings
            // BuildDefaultCommand would give: 5, 0 and GEN.
            return this.BuildCommand(StringTable.GetCachedString466());
        }

        public override IProgramContent Command052()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString467());
        }

        public override IProgramContent Command063()
        {
            // Command052, Command063, Command056, Command057, Command236 and Command223 share
            // their entries with the primary dialect.
            return this.BuildDefaultCommand(StringTable.GetCachedString468());
        }

        public override IProgramContent Command055()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString505());
        }

        public override IProgramContent Command056()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString469());
        }

        public override IProgramContent Command057()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString470());
        }

        public override IProgramContent Command236()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString471());
        }

        public override IProgramContent Command060()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString506());
        }

        public override IProgramContent Command061()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString507());
        }

        public override IProgramContent Command223()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString472());
        }

        public override IProgramContent Command078(String value)
        {
            // Command078, Command079 and Command080 sit among the shared Command064 to Command067
            // overrides. The three read entries that only this class uses, while the shared ones
            // produce the same text as PrimaryCommandSet for the same value.
            String command = StringTable.GetCachedString508() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command067(String value)
        {
            String command = StringTable.GetCachedString473() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command079(String value)
        {
            String command = StringTable.GetCachedString509() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command066(String value)
        {
            String command = StringTable.GetCachedString474() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command065(String value)
        {
            String command = StringTable.GetCachedString475() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command080(String value)
        {
            String command = StringTable.GetCachedString510() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command064(String value)
        {
            String command = StringTable.GetCachedString476() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command107()
        {
            // Command107, Command108 and Command109 are fixed-string commands found only here.
            // They are interleaved with the shared Command087, Command090, Command081 and
            // Command084.
            return this.BuildDefaultCommand(StringTable.GetCachedString511());
        }

        public override IProgramContent Command087()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString477());
        }

        public override IProgramContent Command108()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString512());
        }

        public override IProgramContent Command090()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString478());
        }

        public override IProgramContent Command081()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString479());
        }

        public override IProgramContent Command109()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString513());
        }

        public override IProgramContent Command084()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString480());
        }

        public override IProgramContent Command149(String value)
        {
            // Command149 and Command150 share entries and concatenation with the primary dialect.
            // For value "1", both produce the same text.
            String command = StringTable.GetCachedString481() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command150(String value)
        {
            String command = StringTable.GetCachedString482() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command151()
        {
            // Command151 to Command156 are no-value commands whose entries match the primary
            // dialect one for one.
            return this.BuildDefaultCommand(StringTable.GetCachedString483());
        }

        public override IProgramContent Command152()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString484());
        }

        public override IProgramContent Command153()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString485());
        }

        public override IProgramContent Command154()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString486());
        }

        public override IProgramContent Command155()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString487());
        }

        public override IProgramContent Command156()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString488());
        }

        public override IProgramContent Command159(String value)
        {
            // Command159 and Command178 exist only in this dialect. Each appends the value with no
            // separator and uses the default delays.
            String command = StringTable.GetCachedString514() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command177()
        {
            return this.BuildCommand(StringTable.GetCachedString490());
        }

        /// <summary>
        /// Value is ignored, and SetNumber, 250, goes in the post-delay slot in place of 5.
        /// </summary>
        public override IProgramContent Command176(String value)
        {
            // SetNumber reaches the Command only through the post-delay slot and is not part of
            // the text. The pre-delay stays 0.
            return this.BuildCommandWithPostDelay(StringTable.GetCachedString515(), SecondaryCommandSet.SetNumber);
        }

        public override IProgramContent Command178(String value)
        {
            String command = StringTable.GetCachedString516() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command157(String value)
        {
            // Same entry and concatenation as PrimaryCommandSet's Command157, so value "7" gives
            // identical text. The Command here holds 5 instead of 50.
            String command = StringTable.GetCachedString489() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command186()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString517());
        }

        public override IProgramContent Command214()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString491());
        }

        public override IProgramContent Command215()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString492());
        }

        public override IProgramContent Command216()
        {
            // Command216 has no counterpart in PrimaryCommandSet. It takes no value and gets
            // post-delay 5 and pre-delay 0.
            return this.BuildDefaultCommand(StringTable.GetCachedString518());
        }

        public override IProgramContent Command184()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString493());
        }

        public override IProgramContent Command222()
        {
            // PrimaryCommandSet also overrides Command227 and Command228. This class has no
            // overrides for those two.
            return this.BuildDefaultCommand(StringTable.GetCachedString494());
        }

        #endregion
    }
}
