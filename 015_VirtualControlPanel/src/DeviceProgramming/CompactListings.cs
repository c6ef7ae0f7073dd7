namespace DeviceProgramming
{
    using Strings;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// SCPI command set used before the series is known (ProtocolBehaviorResolver, series NONE):
    /// only the start-up commands, with the same texts as DefaultCommandSet, as ProductSummary
    /// holds them for GEN. All other commands fall back to the base class.
    /// </summary>
    internal class CompactListings : CommandFactoryBase
    {
        public CompactListings() : base(ELanguage.SCPI, 50, 0)
        {
        }

        public override IProgramContent Command014()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString41());
        }

        public override IProgramContent Command030(string value)
        {
            var command = StringTable.GetCachedString46() + value;
            return this.BuildCommand(command);
        }

        public override IProgramContent Command031()
        {
            return this.BuildDefaultCommand(StringTable.GetCachedString47());
        }
    }
}
