/*
 * Block K container with an opening K001 at Ordem 140 and a closing K990 at Ordem 150, each
 * created by a void factory method.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IBlocoK : IBloco
    {
        [Ordem(140)]
        IRegistroK001 RegistroK001 { get; set; }
        void CriarRegistroK001();

        [Ordem(150)]
        IRegistroK990 RegistroK990 { get; set; }
        void CriarRegistroK990();
    }
}
