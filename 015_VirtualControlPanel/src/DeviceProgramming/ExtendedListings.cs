/*
 * Overrides selected DefaultCommandSet commands with texts from the cached string table; any
 * command not overridden here keeps DefaultCommandSet's version. Argument-free commands pass a
 * stored text straight to BuildDefaultCommand or BuildCommand. Commands that take a value append
 * it directly to a stored prefix and pass the result to BuildCommand. The class declares no
 * fields, so each call depends only on the string table and its argument.
 */
namespace DeviceProgramming
{
    using Strings;

    /// <summary>
    /// SCPI command set for the Z+ series (ProtocolBehaviorResolver, language SCPI). The commands the
    /// Genesys set already has come from DefaultCommandSet; the Z+ commands it lacks are the ones
    /// ProductListing, the Z+ GEN set, adds. As the GEN sets do, a command both series have takes
    /// StandardListings' entry; only the Z+ commands have entries of their own.
    /// </summary>
    internal class ExtendedListings : DefaultCommandSet
    {
        /// <summary>
        /// Most argument-free commands here pass their table text unchanged to BuildDefaultCommand;
        /// only Command224 and Command225 pass theirs to BuildCommand.
        /// </summary>
        public override IProgramContent Command040()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString93());
        }

        /// <summary>
        /// The value is joined with no separator, so any delimiter must already be part of the
        /// stored prefix or the value. A null value yields the prefix alone, since C# string
        /// concatenation treats null as empty.
        /// </summary>
        public override IProgramContent Command042(string value)
        {
            var command = StringTable.GetCachedString121() + value;
            return this.BuildCommand(command);
        }

        /// <summary>
        /// Same prefix-plus-value pattern as Command042, here and in Command048 and Command049,
        /// each with its own stored prefix.
        /// </summary>
        public override IProgramContent Command047(string value)
        {
            var command = StringTable.GetCachedString95() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command048(string value)
        {
            var command = StringTable.GetCachedString96() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command049(string value)
        {
            var command = StringTable.GetCachedString97() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command055()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString98());
        }

        public override IProgramContent Command057()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString99());
        }

        public override IProgramContent Command060()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString100());
        }

        public override IProgramContent Command061()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString101());
        }

        /// <summary>
        /// Built like Command042: the stored prefix followed directly by the value, then
        /// BuildCommand.
        /// </summary>
        public override IProgramContent Command080(string value)
        {
            var command = StringTable.GetCachedString104() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command109()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString107());
        }

        public override IProgramContent Command176(string value)
        {
            return this.BuildCommand(StringTable.GetCachedString109());
        }

        public override IProgramContent Command214()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString112());
        }

        public override IProgramContent Command215()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString113());
        }

        public override IProgramContent Command222()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString115());
        }

        public override IProgramContent Command223()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString116());
        }

        /// <summary>
        /// Goes through BuildCommand rather than BuildDefaultCommand even though it takes no
        /// argument; Command225 does the same.
        /// </summary>
        public override IProgramContent Command224()
        {
            return this.BuildCommand(StringTable.GetCachedString117());
        }

        public override IProgramContent Command225()
        {
            return this.BuildCommand(StringTable.GetCachedString118());
        }

        public override IProgramContent Command226()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString119());
        }

        public override IProgramContent Command228()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString122());
        }

        public override IProgramContent Command229()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString120());
        }

        /// <summary>
        /// Another value-taking override: the prefix is followed directly by the value, with no
        /// separator added.
        /// </summary>
        public override IProgramContent Command230(string value)
        {
            var command = StringTable.GetCachedString123() + value;
            return this.BuildCommand(command);
        }

        /// <summary>
        /// Argument-free: its table text goes unchanged to BuildDefaultCommand.
        /// </summary>
        public override IProgramContent Command231()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString124());
        }
    }
}
