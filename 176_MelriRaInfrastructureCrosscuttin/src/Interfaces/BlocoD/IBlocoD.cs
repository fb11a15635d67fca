using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Bloco D – Documentos Fiscais II - Serviços (ICMS) (Código 07, 08, 8B, 09, 10, 11, 26, 27, 57, 67, 9)
    /// </summary>
    public interface IBlocoD : IBloco
    {
        /// <summary>
        /// Opening record of block D. Its IND_MOV exposes only a getter.
        /// </summary>
        IRegistroD001 RegistroD001 { get; set; }

        /// <summary>
        /// Fills RegistroD001. It returns nothing, so read the property afterwards to get the
        /// record.
        /// </summary>
        void CriarRegistroD001();

        /// <summary>
        /// Closing record of block D.
        /// </summary>
        IRegistroD990 RegistroD990 { get; set; }

        /// <summary>
        /// Fills RegistroD990 in the same way that CriarRegistroD001 fills the opening record.
        /// </summary>
        void CriarRegistroD990();
    }
}
