/*
 * Declares a block that exposes its opening record D001 and its closing record D990, each with a
 * Criar method.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    public interface IBlocoD : IBloco
    {
        IRegistroD001 RegistroD001 { get; set; }
        void CriarRegistroD001();
        IRegistroD990 RegistroD990 { get; set; }
        void CriarRegistroD990();
    }
}
