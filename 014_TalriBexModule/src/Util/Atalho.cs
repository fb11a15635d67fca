/*
 * Immutable pairing of a key, an optional modifier and the command tied to them; the modifier is
 * None when the constructor gets no third argument.
 */
using System.Windows.Input;

namespace TalriBex.Module.Util
{
    public class Atalho
    {
        public ModifierKeys ModificadorTeclaAtalho { get; }
        public Key TeclaAtalho { get; }
        public ICommand Command { get; }

        public Atalho(Key teclaAtalho, ICommand command, ModifierKeys modificadorTeclaAtalho = ModifierKeys.None)
        {
            TeclaAtalho = teclaAtalho;
            Command = command;
            ModificadorTeclaAtalho = modificadorTeclaAtalho;
        }
    }
}
