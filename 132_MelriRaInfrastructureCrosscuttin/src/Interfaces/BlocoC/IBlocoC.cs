/*
 * Declares block C as its C001 and C990 records. Each is reached through its property after the
 * matching void Criar method, or assigned directly.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    public interface IBlocoC : IBloco
    {
        IRegistroC001 RegistroC001 { get; set; }
        void CriarRegistroC001();

        IRegistroC990 RegistroC990 { get; set; }
        void CriarRegistroC990();
    }
}
