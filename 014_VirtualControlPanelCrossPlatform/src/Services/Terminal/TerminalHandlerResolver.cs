/*
 * Picks the terminal handler for a command language and interface, so callers work through
 * ITerminalHandler without naming a concrete class.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Terminal
{
    public static class TerminalHandlerResolver
    {
        public static ITerminalHandler ResolveHandler(ELanguage language,EInterface eInterface)
        {
            switch (language) 
            {
                case ELanguage.SCPI:
                    // SCPI over GPIB gets its own handler, and every other SCPI interface uses
                    // SCPITerminalHandler.
                    if (eInterface == EInterface.GPIB)
                    {
                        return new GPIBTerminaHandler(eInterface);
                    }
                    else
                    {
                        return new SCPITerminalHandler(eInterface);
                    }
                case ELanguage.GEN:
                    return new GENTerminaHandler(eInterface);
                case ELanguage.Registers:
                case ELanguage.SDOPDO:
                    return new RegistersTerminalHandler(eInterface, language);
                // Any other language yields null, which is returned to the caller as is.
                default:
                    return null;
            }
        }
    }
}
