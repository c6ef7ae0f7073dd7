namespace DeviceProgramming
{
    using global::VirtualControlPanel.Products.Enums;
    /**
    <summary>EA_EL_3060</summary>
    */
    internal class ProductSummary : CommandFactoryBase
    {
        /// <summary>
        /// Passed to the base constructor as the post-delay.
        /// </summary>
        private const int BaseDelay = 200;

        private const int BaseOffset = 0;

        /**
        <summary>Creator</summary>
        */
        public ProductSummary() : 
                base(ELanguage.GEN, BaseDelay, BaseOffset)
        {
        }

        /// <summary>
        /// This model overrides only Command014 and Command030. All other commands fall back to the
        /// base class.
        /// </summary>
        public override IProgramContent Command014()
        {
            return BuildDefaultCommand(Strings.StringTable.GetCachedString450());
        }

        public override IProgramContent Command030(string value)
        {
            string command = Strings.StringTable.GetCachedString453() + value;
            return BuildCommand(command);
        }
    }
}
