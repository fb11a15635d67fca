/*
 * Block E container with an opening E001 at Ordem 60 and a closing E990 at Ordem 70, each built by
 * a void factory.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    public interface IBlocoE : IBloco
    {
        [Ordem(60)]
        IRegistroE001 RegistroE001 { get; set; }
        void CriarRegistroE001();

        [Ordem(70)]
        IRegistroE990 RegistroE990 { get; set; }
        void CriarRegistroE990();
    }
}
