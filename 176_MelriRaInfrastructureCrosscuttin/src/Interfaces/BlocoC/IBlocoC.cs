/*
 * Declares Bloco C by its opening C001 and closing C990 records, each a settable property paired
 * with a creation method.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Bloco C – Documentos Fiscais I - Mercadorias(ICMS/IPI)
    /// </summary>
    public interface IBlocoC : IBloco
    {
        IRegistroC001 RegistroC001 { get; set; }
        /// <summary>
        /// Returns void, unlike the record-level factories, which return the child they create.
        /// </summary>
        void CriarRegistroC001();
                
        IRegistroC990 RegistroC990 { get; set; }
        void CriarRegistroC990();
    }
}
