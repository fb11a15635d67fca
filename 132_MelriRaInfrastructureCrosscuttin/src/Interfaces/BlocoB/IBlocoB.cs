/*
 * Declares block B as its B001 and B990 records. Each is reached through its property after the
 * matching void Criar method, or assigned directly.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IBlocoB : IBloco
    {
        IRegistroB001 RegistroB001 { get; set; }
        void CriarRegistroB001();

        IRegistroB990 RegistroB990 { get; set; }
        void CriarRegistroB990();
    }
}
