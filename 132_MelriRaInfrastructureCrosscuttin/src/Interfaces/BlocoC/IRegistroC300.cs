using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Daily summary of consumer-invoice series. NUM_DOC_INI and NUM_DOC_FIN are longs bounding the
    /// document range. VL_DOC is always written. VL_PIS and VL_COFINS are nullable and may be
    /// omitted. SER and SUB are limited to 3 characters and COD_MOD to 2.
    /// </summary>
    public interface IRegistroC300 : IRegistro
    {
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1
        /// </summary>
        [Field(1, 2)]
        string COD_MOD { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        [Field(2, 3)]
        string SER { get; set; }

        /// <summary>
        /// Subsérie do documento fiscal
        /// </summary>
        [Field(3, 3)]
        string SUB { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        [Field(4)]
        long NUM_DOC_INI { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        [Field(5)]
        long NUM_DOC_FIN { get; set; }

        /// <summary>
        /// Data da emissão do documento
        /// </summary>
        [Field(6)]
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        [Field(7, Decimals:2)]
        decimal VL_DOC { get; set; }

        /// <summary>
        /// Valor total do PIS
        /// </summary>
        [Field(8, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// Valor total do COFINS
        /// </summary>
        [Field(9, Decimals:2)]
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada 
        /// </summary>
        [Field(10)]
        string COD_CTA { get; set; }

        /// <summary>
        /// Cancelled documents within the summarized range.
        /// </summary>
        List<IRegistroC310> RegistroC310 { get; set; }
        /// <summary>
        /// Returns a new C310 for the caller to add.
        /// </summary>
        IRegistroC310 CriarRegistroC310();
        /// <summary>
        /// Appends a cancellation to RegistroC310.
        /// </summary>
        void AdicionarRegistroC310(IRegistroC310 registroC310);
        /// <summary>
        /// Analytical totals of the summary, one per CST/CFOP/rate combination.
        /// </summary>
        List<IRegistroC320> RegistroC320 { get; set; }
        /// <summary>
        /// Returns a new C320 without attaching it.
        /// </summary>
        IRegistroC320 CriarRegistroC320();
        /// <summary>
        /// Appends an analytical record to RegistroC320.
        /// </summary>
        void AdicionarRegistroC320(IRegistroC320 registroC320);
    }
}
