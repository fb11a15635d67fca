using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Credit-title (invoice/bill) contract with its issuer and type enums, a 100-character
    /// description and a 20-character number. QTD_PARC holds the instalment count. The C141
    /// children hold the instalments themselves, so the count and the child list describe the same
    /// set.
    /// </summary>
    public interface IRegistroC140 : IRegistro
    {
        /// <summary>
        /// Indicador de emitente do título de crédito
        /// </summary>
        [Field(1)]
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Indicador do tipo do título de crédito
        /// </summary>
        [Field(2)]
        TipoDeTituloDeCredito IND_TIT { get; set; }

        /// <summary>
        /// Descrição complementar do título de crédito
        /// </summary>
        [Field(3, 100)]
        string DESC_TIT { get; set; }

        /// <summary>
        /// Número do documento
        /// </summary>
        [Field(4, 20)]
        string NUM_TIT { get; set; }

        /// <summary>
        /// Quantidade de parcelas
        /// </summary>
        [Field(5)]
        int QTD_PARC { get; set; }

        /// <summary>
        /// Valor total do documento
        /// </summary>
        [Field(6, Decimals:2)]
        decimal VL_TIT { get; set; }

        /// <summary>
        /// Instalment children of this title. The list is exposed with a setter, so a caller may
        /// replace it as a whole.
        /// </summary>
        List<IRegistroC141> RegistroC141 { get; set; }
        /// <summary>
        /// Builds a new C141 for this title. Adding it is a separate step, done with
        /// AdicionarRegistroC141.
        /// </summary>
        IRegistroC141 CriarRegistroC141();
        /// <summary>
        /// Appends an instalment to RegistroC141. Add them in instalment order if the file must
        /// list them that way.
        /// </summary>
        void AdicionarRegistroC141(IRegistroC141 registroC141);
    }
}
