/*
 * Query step whose raw Value the runner sends to the device as a query message; ToString hides
 * internal register syntax for display.
 */
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions
{
    class QueryInstruction : BaseInstruction
    {
        public QueryInstruction(string query) : base(EInstruction.Query)
        {
            Value = query;
        }

        public override string ToString()
        {
            return Value.StripInternalRegisterSyntax();
        }
    }
}
