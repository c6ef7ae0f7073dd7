namespace DeviceProgramming
{
    using System;

    /// <summary>
    /// A series or language that no programming is written for.
    /// </summary>
    internal class ProtocolException : Exception
    {
        public ProtocolException()
        {
        }
    }

    /// <summary>
    /// A command the device answered with nothing.
    /// </summary>
    internal class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }
}
