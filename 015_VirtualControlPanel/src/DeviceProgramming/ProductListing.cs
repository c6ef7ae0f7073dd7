/*
 * Supplies the device command texts for one product model by overriding the command methods of
 * CommandFactoryBase, each of which returns an IProgramContent. Every method takes a fixed entry
 * from Strings.StringTable. Methods that take a parameter append the caller's value to that entry.
 * The text then goes to one of three base builders: BuildCommand, BuildDefaultCommand, or
 * BuildCommandWithPostDelay with an explicit wait. The constructor hands ELanguage.GEN, BaseDelay
 * and BaseOffset to the base class, the class adds no fields beyond constants, and commands not
 * overridden here keep the base class behaviour.
 */
namespace DeviceProgramming
{
    using global::VirtualControlPanel.Products.Enums;
    /**
    <summary>EA_EL_15001800</summary>
    */
    internal class ProductListing : CommandFactoryBase
    {
        /// <summary>
        /// Passed to the base constructor as the post-delay.
        /// </summary>
        private const int BaseDelay = 5;

        /// <summary>
        /// Passed to the base constructor as the pre-delay.
        /// </summary>
        private const int BaseOffset = 0;

        /// <summary>
        /// The wait that Command033, Command035, Command036 and Command037 pass. Changing it affects
        /// all four at once.
        /// </summary>
        private const int ShortWait = 20;

        private const int MaximumWait = 200;

        /// <summary>
        /// Wait given to Command004, Command006, Command032 and Command034, ten times ShortWait.
        /// Editing it changes those four together and leaves the ShortWait commands alone. The
        /// methods name it through its full global:: path, which resolves to this same private
        /// constant, so it behaves exactly like the bare name.
        /// </summary>
        private const int LongWait = 200;

        /**
        <summary>Creator</summary>
        */
        public ProductListing() : 
                base(ELanguage.GEN, BaseDelay, BaseOffset)
        {
        }

        public override IProgramContent Command004(string value)
        {
            // The value is appended to the table entry with nothing in between, so for a value of
            // "7" the text is the entry followed directly by 7. Any separator or padding has to
            // come from the entry or from value itself. String concatenation treats a null value
            // as empty, which gives the bare entry.
            string command = Strings.StringTable.GetCachedString497() + value;
            // The combined text is built with LongWait as its post-delay instead of the default
            // timing used by BuildCommand or BuildDefaultCommand.
            return this.BuildCommandWithPostDelay(command, global::DeviceProgramming.ProductListing.LongWait);
        }

        /// <summary>
        /// Same shape as Command004 with a different table entry: entry plus value, built with
        /// LongWait.
        /// </summary>
        public override IProgramContent Command006(string value)
        {
            string command = Strings.StringTable.GetCachedString498() + value;
            return this.BuildCommandWithPostDelay(command, global::DeviceProgramming.ProductListing.LongWait);
        }

        /// <summary>
        /// Parameterless command built through BuildCommand rather than BuildDefaultCommand.
        /// Command011, Command225, Command224 and Command177 take the same route. The other
        /// parameterless methods, Command033 aside, use BuildDefaultCommand, so moving a command
        /// between the two groups changes which base builder handles it.
        /// </summary>
        public override IProgramContent Command005()
        {
            return BuildCommand(Strings.StringTable.GetCachedString446());
        }

        public override IProgramContent Command011()
        {
            return BuildCommand(Strings.StringTable.GetCachedString448());
        }

        public override IProgramContent Command225()
        {
            return BuildCommand(Strings.StringTable.GetCachedString449());
        }

        /// <summary>
        /// ProductSummary overrides Command014 with the same table entry and builder. The two are
        /// separate code, so a change here does not reach that model.
        /// </summary>
        public override IProgramContent Command014()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString450());
        }

        public override IProgramContent Command229()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString451());
        }

        public override IProgramContent Command226()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString452());
        }

        public override IProgramContent Command030(string value)
        {
            // Entry plus value passed to BuildCommand with no explicit wait. Unlike Command004 it
            // gets no LongWait, so its timing is whatever BuildCommand applies. ProductSummary
            // builds Command030 the same way from the same entry.
            string command = Strings.StringTable.GetCachedString453() + value;
            return BuildCommand(command);
        }

        /// <summary>
        /// One of the four LongWait commands; only its table entry differs from Command004, and the
        /// value handling is identical.
        /// </summary>
        public override IProgramContent Command032(string value)
        {
            string command = Strings.StringTable.GetCachedString499() + value;
            return this.BuildCommandWithPostDelay(command, global::DeviceProgramming.ProductListing.LongWait);
        }

        /// <summary>
        /// This query uses ShortWait rather than LongWait. Its wait is unaffected when LongWait
        /// changes.
        /// </summary>
        public override IProgramContent Command033()
        {
            return this.BuildCommandWithPostDelay(Strings.StringTable.GetCachedString455(), ShortWait);
        }

        /// <summary>
        /// Although it sits between Command033 and Command035, which use ShortWait, this command
        /// waits LongWait, ten times as long.
        /// </summary>
        public override IProgramContent Command034(string value)
        {
            string command = Strings.StringTable.GetCachedString500() + value;
            return this.BuildCommandWithPostDelay(command, global::DeviceProgramming.ProductListing.LongWait);
        }

        /// <summary>
        /// Command035, Command036 and Command037 share one pattern: entry plus value with a
        /// ShortWait of 20, and only the table entry differs.
        /// </summary>
        public override IProgramContent Command035(string value)
        {
            string command = Strings.StringTable.GetCachedString457() + value;
            return this.BuildCommandWithPostDelay(command, ShortWait);
        }

        public override IProgramContent Command036(string value)
        {
            string command = Strings.StringTable.GetCachedString458() + value;
            return this.BuildCommandWithPostDelay(command, ShortWait);
        }

        public override IProgramContent Command037(string value)
        {
            string command = Strings.StringTable.GetCachedString459() + value;
            return this.BuildCommandWithPostDelay(command, ShortWait);
        }

        public override IProgramContent Command038()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString460());
        }

        public override IProgramContent Command039()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString461());
        }

        public override IProgramContent Command040()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString501());
        }

        /// <summary>
        /// The value commands from here through Command049 each append value to their own entry and
        /// call BuildCommand with no explicit wait. Method numbers and table entries are not in
        /// matching order, so the pairing has to be checked method by method rather than inferred
        /// from position.
        /// </summary>
        public override IProgramContent Command051(string value)
        {
            string command = Strings.StringTable.GetCachedString462() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command042(string value)
        {
            string command = Strings.StringTable.GetCachedString502() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command046(string value)
        {
            string command = Strings.StringTable.GetCachedString464() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command044(string value)
        {
            string command = Strings.StringTable.GetCachedString463() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command047(string value)
        {
            string command = Strings.StringTable.GetCachedString465() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command048(string value)
        {
            string command = Strings.StringTable.GetCachedString503() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command049(string value)
        {
            string command = Strings.StringTable.GetCachedString504() + value;
            return BuildCommand(command);
        }

        /// <summary>
        /// Parameterless and sent through BuildCommand, like Command005, rather than
        /// BuildDefaultCommand like its neighbours below.
        /// </summary>
        public override IProgramContent Command224()
        {
            return BuildCommand(Strings.StringTable.GetCachedString466());
        }

        /// <summary>
        /// Starts a run of parameterless commands, ending at Command223, that each pass only their
        /// table entry to BuildDefaultCommand.
        /// </summary>
        public override IProgramContent Command052()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString467());
        }

        public override IProgramContent Command063()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString468());
        }

        public override IProgramContent Command055()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString505());
        }

        public override IProgramContent Command056()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString469());
        }

        public override IProgramContent Command057()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString470());
        }

        public override IProgramContent Command236()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString471());
        }

        public override IProgramContent Command060()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString506());
        }

        public override IProgramContent Command061()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString507());
        }

        public override IProgramContent Command223()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString472());
        }

        /// <summary>
        /// Command067, Command066, Command065, Command080 and Command064 append value to their
        /// entry and use BuildCommand. An empty value yields just the entry.
        /// </summary>
        public override IProgramContent Command067(string value)
        {
            string command = Strings.StringTable.GetCachedString473() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command066(string value)
        {
            string command = Strings.StringTable.GetCachedString474() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command065(string value)
        {
            string command = Strings.StringTable.GetCachedString475() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command080(string value)
        {
            string command = Strings.StringTable.GetCachedString510() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command064(string value)
        {
            string command = Strings.StringTable.GetCachedString476() + value;
            return BuildCommand(command);
        }

        /// <summary>
        /// Command087 through Command084 are parameterless and go through BuildDefaultCommand with
        /// their own entries.
        /// </summary>
        public override IProgramContent Command087()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString477());
        }

        public override IProgramContent Command090()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString478());
        }

        public override IProgramContent Command081()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString479());
        }

        public override IProgramContent Command109()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString513());
        }

        public override IProgramContent Command084()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString480());
        }

        /// <summary>
        /// Command149 and Command150 append value to their entries and use BuildCommand with no
        /// explicit wait.
        /// </summary>
        public override IProgramContent Command149(string value)
        {
            string command = Strings.StringTable.GetCachedString481() + value;
            return BuildCommand(command);
        }

        public override IProgramContent Command150(string value)
        {
            string command = Strings.StringTable.GetCachedString482() + value;
            return BuildCommand(command);
        }

        /// <summary>
        /// Command151 to Command156 each use BuildDefaultCommand. Their entries run 483 to 488 in
        /// the same order as the methods, so Command153 maps to entry 485.
        /// </summary>
        public override IProgramContent Command151()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString483());
        }

        public override IProgramContent Command152()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString484());
        }

        public override IProgramContent Command153()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString485());
        }

        public override IProgramContent Command154()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString486());
        }

        public override IProgramContent Command155()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString487());
        }

        public override IProgramContent Command156()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString488());
        }

        /// <summary>
        /// Parameterless but built through BuildCommand, in the same group as Command005.
        /// </summary>
        public override IProgramContent Command177()
        {
            return BuildCommand(Strings.StringTable.GetCachedString490());
        }

        public override IProgramContent Command176(string value)
        {
            return BuildCommand(Strings.StringTable.GetCachedString515());
        }

        /// <summary>
        /// Entry plus value through BuildCommand. A null or empty value leaves just the entry.
        /// </summary>
        public override IProgramContent Command157(string value)
        {
            string command = Strings.StringTable.GetCachedString489() + value;
            return BuildCommand(command);
        }

        /// <summary>
        /// Command214, Command215, Command184, Command222 and Command228 pass only their table
        /// entry to BuildDefaultCommand.
        /// </summary>
        public override IProgramContent Command214()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString491());
        }

        public override IProgramContent Command215()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString492());
        }

        public override IProgramContent Command184()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString493());
        }

        public override IProgramContent Command222()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString494());
        }

        public override IProgramContent Command228()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString496());
        }

        /// <summary>
        /// The last value command in the class: entry plus value, built through BuildCommand.
        /// </summary>
        public override IProgramContent Command230(string value)
        {
            string command = Strings.StringTable.GetCachedString519() + value;
            return BuildCommand(command);
        }

        /// <summary>
        /// Parameterless and built through BuildDefaultCommand, like Command014.
        /// </summary>
        public override IProgramContent Command231()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString520());
        }
    }
}
