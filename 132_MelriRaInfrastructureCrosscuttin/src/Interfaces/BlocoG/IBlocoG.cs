/*
 * Block G container with an opening G001 at Ordem 100 and a closing G990 at Ordem 110, each
 * created by a void factory method.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    public interface IBlocoG : IBloco
    {
        [Ordem(100)]
        IRegistroG001 RegistroG001 { get; set; }
        void CriarRegistroG001();

        [Ordem(110)]
        IRegistroG990 RegistroG990 { get; set; }
        void CriarRegistroG990();
    }
}
