/*
 * Collects error strings and answers, through ShouldBlock, whether they block.
 */
using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Errors;

public interface IErrors
{
    IEnumerable<string> GetErrors();
    void AddError(string error);
    bool ShouldBlock();
}
