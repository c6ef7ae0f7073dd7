namespace DeviceProgramming
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Strings;
    using VirtualControlPanel.DeviceAccess.LanguageProtocol;
    using VirtualControlPanel.Products.Enums;

    internal abstract partial class CommandFactoryBase : ICommandSet
    {
        /// <summary>
        /// Post- and pre-delays are fixed per subclass at construction and passed into every
        /// Command built without an override.
        /// </summary>
        private readonly Int32 postDelay;
        private readonly Int32 preDelay;
        private readonly ELanguage language;

        public CommandFactoryBase(ELanguage language, Int32 postDelay, Int32 preDelay)
        {
            this.postDelay = postDelay;
            this.preDelay = preDelay;
            this.language = language;
        }

        /// <summary>
        /// Uses the instance post- and pre-delays unchanged; the shown body matches BuildCommand
        /// exactly.
        /// </summary>
        protected IProgramContent BuildDefaultCommand(String command)
        {
            return new Command(command, this.postDelay, this.preDelay, this.language);
        }

        /// <summary>
        /// The second argument replaces the instance post-delay in the Command's second slot; the
        /// pre-delay and language still come from this instance.
        /// </summary>
        protected IProgramContent BuildCommandWithPostDelay(String command, Int32 postDelay)
        {
            return new Command(command, postDelay, this.preDelay, this.language);
        }

        /// <summary>
        /// Both delay slots are taken from the arguments, so only the language comes
        /// from this instance.
        /// </summary>
        protected IProgramContent BuildCommandWithDelays(String command, Int32 postDelay, Int32 preDelay)
        {
            return new Command(command, postDelay, preDelay, this.language);
        }

        protected IProgramContent BuildCommand(String command)
        {
            return new Command(command, this.postDelay, this.preDelay, this.language);
        }

        /// <summary>
        /// Any string Double.TryParse accepts counts, in the current culture, so a decimal
        /// separator that culture does not use fails the parse. A null value returns false at the
        /// parse and then throws at ToLower.
        /// </summary>
        public virtual Boolean IsNumericOrAffirmative(String value)
        {
            Double number;
            if (Double.TryParse(value, out number))
            {
                return true;
            }

            // The keyword comparison is case-insensitive only through ToLower, which also follows
            // the current culture.
            if (value.ToLower() == StringTable.GetCachedString10() || value.ToLower() == StringTable.GetCachedString11())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches one of four keywords after lowercasing; a null value throws here.
        /// </summary>
        public virtual Boolean IsAlternateKeyword(String value)
        {
            String lower = value.ToLower();
            if (lower == StringTable.GetCachedString12() || lower == StringTable.GetCachedString13() || lower == StringTable.GetCachedString14() || lower == StringTable.GetCachedString15())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends each value to prefix with a separator between values but not after the last.
        /// With prefix "A" and values {"1","2"} the result is "A1" + separator + "2". With no
        /// values the prefix is returned as it is.
        /// </summary>
        public virtual String JoinValues(String prefix, IEnumerable<String> values)
        {
            // Count() and ElementAt() run over the sequence again on every pass, so a lazy
            // sequence is enumerated many times and must give the same items each time.
            for (Int32 index = 0; index < values.Count(); index++)
            {
                if (index == values.Count() - 1)
                {
                    prefix += values.ElementAt(index);
                }
                else
                {
                    prefix = prefix + values.ElementAt(index) + StringTable.GetCachedString16();
                }
            }

            return prefix;
        }
    }
}
