/*
 * Creates an IPixPinPad, either a default one or one chosen by a GerenciadorPixPinPad value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces
{
    public interface IPixPinPadGerenciadorFactory
    {
        IPixPinPad CriarGerenciador();

        IPixPinPad CriarGerenciador(GerenciadorPixPinPad gerenciador);
    }
}
