using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Fiscal observation of a document. COD_OBS is an int declared with size 6 and is meant to
    /// match record 0460. TXT_COMPL is capped at 120 characters.
    /// </summary>
    public interface IRegistroC195 : IRegistro
    {
        /// <summary>
        /// Código da observação do lançamento fiscal 
        /// campo 02 do Registro 0460
        /// </summary>
        [Field(1, 6)]
        int COD_OBS { get; set; }

        /// <summary>
        /// Texto com informações complementares do documento fiscal (Tabela 5.3)
        /// </summary>
        [Field(2, 120)]
        string TXT_COMPL { get; set; }

        /// <summary>
        /// Adjustment children derived from this observation.
        /// </summary>
        List<IRegistroC197> RegistroC197 { get; set; }
        /// <summary>
        /// Returns a new C197 that the caller must then add.
        /// </summary>
        IRegistroC197 CriarRegistroC197();
        /// <summary>
        /// Appends an adjustment to RegistroC197.
        /// </summary>
        void AdicionarRegistroC197(IRegistroC197 registroC197);
    }
}
