/*
 * Transmits a correction letter for the given user identity and returns a CartaCorrecao.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    using Aggregates.AuxiliaresAgg.CartasCorrecao;

    public interface ICartaCorrecaoService
    {
        CartaCorrecao Transmitir(IUsuarioIdentity usuarioIdentity, CartaCorrecao cartaCorrecao);
    }
}
