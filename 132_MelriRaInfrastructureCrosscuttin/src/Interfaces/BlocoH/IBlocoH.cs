/*
 * Block H container with an opening H001 at Ordem 120 and a closing H990 at Ordem 130, each
 * created by a void factory method.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH
{
    public interface IBlocoH : IBloco
    {
        [Ordem(120)]
        IRegistroH001 RegistroH001 { get; set; }
        void CriarRegistroH001();

        [Ordem(130)]
        IRegistroH990 RegistroH990 { get; set; }
        void CriarRegistroH990();
    }
}
