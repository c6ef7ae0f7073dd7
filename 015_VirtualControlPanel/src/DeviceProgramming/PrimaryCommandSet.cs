/*
 * Builds the Command objects for one device dialect. Each override reads a fixed string from
 * StringTable and, in most value-taking overrides, appends the caller's text with no separator. It
 * then hands the text to a base-class builder. BuildCommand and BuildDefaultCommand both pass this
 * class's post-delay 50, pre-delay 0 and ELanguage.GEN, and no override here uses the other
 * builders, so every Command from this class carries the same three settings and only the text
 * varies. Each call makes a new Command, and nothing changes between calls, so callers may invoke
 * the overrides in any order.
 */
namespace DeviceProgramming
{
    using System;
    using Strings;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// Dialect with post-delay 50 and pre-delay 0. Each override supplies its own command string,
    /// and some add the caller's value to the end.
    /// </summary>
    internal class PrimaryCommandSet : CommandFactoryBase
    {
        /// <summary>
        /// Handed to the base constructor, which keeps it in a readonly field. No override in this
        /// class supplies a different post-delay, unlike SecondaryCommandSet, where some commands
        /// get 10 or 250 in this slot.
        /// </summary>
        private const Int32 PostDelay = 50;
        /// <summary>
        /// Zero here as in SecondaryCommandSet. Both helpers used in this class copy it unchanged
        /// into each Command.
        /// </summary>
        private const Int32 PreDelay = 0;

        /// <summary>
        /// The base fields are readonly, so the language and both delays are fixed here for the
        /// life of the object and cannot be changed per call.
        /// </summary>
        public PrimaryCommandSet()
            : base(ELanguage.GEN, PrimaryCommandSet.PostDelay, PrimaryCommandSet.PreDelay)
        {
        }

        #region send command via power supply communication

        public override IProgramContent Command004(String value)
        {
            // SecondaryCommandSet builds Command004 from a different table entry followed by the
            // value, so editing this entry changes only this dialect.
            String command = StringTable.GetCachedString445();
            return this.BuildCommand(command);
        }

        public override IProgramContent Command005()
        {
            String command = StringTable.GetCachedString446();
            return this.BuildCommand(command);
        }

        public override IProgramContent Command006(String value)
        {
            // SecondaryCommandSet builds Command006 from its own entry plus the value, so this
            // entry belongs only to this dialect.
            String command = StringTable.GetCachedString447();
            return this.BuildCommand(command);
        }

        public override IProgramContent Command011()
        {
            // Command011 and Command225 read the same entries as SecondaryCommandSet, so both
            // dialects send identical text and differ only in the post-delay, 50 here against 5.
            String command = StringTable.GetCachedString448();
            return this.BuildCommand(command);
        }

        public override IProgramContent Command225()
        {
            String command = StringTable.GetCachedString449();
            return this.BuildCommand(command);
        }

        public override IProgramContent Command014()
        {
            String command = StringTable.GetCachedString450();
            // BuildDefaultCommand gives the same Command as BuildCommand would, with 50, 0 and
            // GEN, so moving an override from one helper to the other does not change its result.
            return this.BuildDefaultCommand(command);
        }

        public override IProgramContent Command229()
        {
            String command = StringTable.GetCachedString451();
            return this.BuildDefaultCommand(command);
        }

        public override IProgramContent Command226()
        {
            String command = StringTable.GetCachedString452();
            return this.BuildDefaultCommand(command);
        }

        public override IProgramContent Command030(String value)
        {
            // This is plain concatenation. For value "3", the text is the table string immediately
            // followed by "3". A null or empty value adds nothing, because C# string concatenation
            // treats null as empty.
            String command = StringTable.GetCachedString453() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command032(String value)
        {
            // SecondaryCommandSet's Command032 uses a different entry, appends the value and
            // carries a post-delay of 10, so the two dialects differ here in both text and timing.
            return this.BuildCommand(StringTable.GetCachedString454());
        }

        public override IProgramContent Command033()
        {
            // Same entry as SecondaryCommandSet's Command033, but that dialect builds it with 10
            // in the post-delay slot, while this one uses 50.
            return this.BuildCommand(StringTable.GetCachedString455());
        }

        public override IProgramContent Command034(String value)
        {
            // The entry differs from SecondaryCommandSet's Command034, which appends the value to
            // its own string and uses a post-delay of 10.
            return this.BuildCommand(StringTable.GetCachedString456());
        }

        public override IProgramContent Command035(String value)
        {
            // Command035, Command036 and Command037 read the same entries as the secondary dialect
            // and append the value the same way. Their text matches across dialects, and only the
            // post-delay differs, 50 here against 10 there.
            String command = StringTable.GetCachedString457() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command036(String value)
        {
            String command = StringTable.GetCachedString458() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command037(String value)
        {
            String command = StringTable.GetCachedString459() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command038()
        {
            // Command038 and Command039 share their entries with the secondary dialect. The
            // Command differs only in post-delay, 50 against 5.
            return this.BuildDefaultCommand(StringTable.GetCachedString460());
        }

        public override IProgramContent Command039()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString461());
        }

        public override IProgramContent Command051(String value)
        {
            String command = StringTable.GetCachedString462() + value;
            // Command051, Command044, Command046 and Command047 all append the value directly
            // after a shared entry. For value "12", both dialects produce the same text.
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

        public override IProgramContent Command224()
        {
            // Command224 takes no value and passes its fixed string through BuildCommand, so its
            // settings are the same as those from BuildDefaultCommand.
            return this.BuildCommand(StringTable.GetCachedString466());
        }

        public override IProgramContent Command052()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString467());
        }

        public override IProgramContent Command063()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString468());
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

        public override IProgramContent Command223()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString472());
        }

        public override IProgramContent Command067(String value)
        {
            // Command067, Command066, Command065 and Command064 use the same entries as
            // SecondaryCommandSet. There, Command078, Command079 and Command080 are interleaved
            // among them.
            String command = StringTable.GetCachedString473() + value;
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

        public override IProgramContent Command064(String value)
        {
            String command = StringTable.GetCachedString476() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command087()
        {
            // Command087, Command090, Command081 and Command084 take no value. Each call returns a
            // new Command over the same fixed string.
            return this.BuildDefaultCommand(StringTable.GetCachedString477());
        }

        public override IProgramContent Command090()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString478());
        }

        public override IProgramContent Command081()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString479());
        }

        public override IProgramContent Command084()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString480());
        }

        public override IProgramContent Command149(String value)
        {
            // Command149 and Command150 append the value with no separator. A value that already
            // starts with a space keeps that space in the text.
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
            // Command151 to Command156 read consecutive entries shared with the secondary dialect
            // and take no input.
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

        public override IProgramContent Command157(String value)
        {
            // Same entry and concatenation as SecondaryCommandSet's Command157, so value "7" gives
            // identical text in both, with 50 here against 5 there.
            String command = StringTable.GetCachedString489() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command177()
        {
            return this.BuildCommand(StringTable.GetCachedString490());
        }

        public override IProgramContent Command214()
        {
            // Command214, Command215, Command184 and Command222 are shared with the secondary
            // dialect and use the default delays.
            return this.BuildDefaultCommand(StringTable.GetCachedString491());
        }

        public override IProgramContent Command215()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString492());
        }

        public override IProgramContent Command184()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString493());
        }

        public override IProgramContent Command222()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString494());
        }

        public override IProgramContent Command227()
        {
            // SecondaryCommandSet has no override of Command227 or Command228, so these two
            // entries are read only by this class.
            return this.BuildDefaultCommand(StringTable.GetCachedString495());
        }

        public override IProgramContent Command228()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString496());
        }

        #endregion
    }
}
