/*
 * Declares a contract of two parameterless calls, Load and Unload.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.Interfaces
{
    public interface IPainelMicroTerminal
    {
        void Load();

        void Unload();
    }
}
