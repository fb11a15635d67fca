using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
    /// <summary>
    /// Bloco A – Documentos Fiscais – Serviços (ICMS) e outros documentos
    /// </summary>
    public interface IBlocoA : IBloco
    {
        /// <summary>
        /// Opening record of block A. Its IND_MOV exposes only a getter, so callers cannot set it
        /// through this contract.
        /// </summary>
        IRegistroA001 RegistroA001 { get; set; }

        /// <summary>
        /// Fills RegistroA001. It takes no arguments and returns nothing, so read the property
        /// afterwards to get the record.
        /// </summary>
        void CriarRegistroA001();

        /// <summary>
        /// Closing record of block A. Its QTD_LIN_A holds the total line count of the block.
        /// </summary>
        IRegistroA990 RegistroA990 { get; set; }

        /// <summary>
        /// Fills RegistroA990 in the same way that CriarRegistroA001 fills the opening record.
        /// </summary>
        void CriarRegistroA990();
    }
}
