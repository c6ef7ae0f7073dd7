namespace DeviceProgramming
{
    using Strings;

    /// <summary>
    /// SCPI command set for the Z+ series (ProtocolBehaviorResolver, language SCPI). The commands the
    /// Genesys set already has come from DefaultCommandSet; the Z+ commands it lacks are the ones
    /// ProductListing, the Z+ GEN set, adds, built the same way from this table's own entries.
    /// </summary>
    internal class ExtendedListings : DefaultCommandSet
    {
        public override IProgramContent Command040()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString121());
        }

        public override IProgramContent Command042(string value)
        {
            var command = StringTable.GetCachedString122() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command047(string value)
        {
            var command = StringTable.GetCachedString123() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command048(string value)
        {
            var command = StringTable.GetCachedString124() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command049(string value)
        {
            var command = StringTable.GetCachedString125() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command055()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString126());
        }

        public override IProgramContent Command057()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString127());
        }

        public override IProgramContent Command060()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString128());
        }

        public override IProgramContent Command061()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString129());
        }

        public override IProgramContent Command080(string value)
        {
            var command = StringTable.GetCachedString130() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command109()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString131());
        }

        public override IProgramContent Command176(string value)
        {
            return this.BuildCommand(StringTable.GetCachedString132());
        }

        public override IProgramContent Command214()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString133());
        }

        public override IProgramContent Command215()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString134());
        }

        public override IProgramContent Command222()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString135());
        }

        public override IProgramContent Command223()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString136());
        }

        public override IProgramContent Command224()
        {
            return this.BuildCommand(StringTable.GetCachedString137());
        }

        public override IProgramContent Command225()
        {
            return this.BuildCommand(StringTable.GetCachedString138());
        }

        public override IProgramContent Command226()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString139());
        }

        public override IProgramContent Command228()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString140());
        }

        public override IProgramContent Command229()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString141());
        }

        public override IProgramContent Command230(string value)
        {
            var command = StringTable.GetCachedString142() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command231()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString143());
        }
    }
}
