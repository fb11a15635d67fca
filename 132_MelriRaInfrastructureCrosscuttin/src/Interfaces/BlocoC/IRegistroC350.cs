using System;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Consumer-invoice document record. NUM_DOC is a long. CNPJ_CPF is capped at 14 characters,
    /// which fits a CNPJ, while a CPF has 11. VL_MERC and VL_DOC are always written. The discount,
    /// PIS and COFINS are nullable.
    /// </summary>
    public interface IRegistroC350 : IRegistro
    {
        /// <summary>Série do documento fiscal</summary>
        [Field(1, 3)]
        string SER { get; set; }

        /// <summary>Subsérie do documento fiscal</summary>
        [Field(2, 3)]
        string SUB_SER { get; set; }

        /// <summary>Número do documento fiscal</summary>
        [Field(3)]
        long NUM_DOC { get; set; }

        /// <summary>Data da emissão do documento</summary>
        [Field(4)]
        DateTime DT_DOC { get; set; }

        /// <summary>CPF/CNPJ do adquirente</summary>
        [Field(5, 14)]
        string CNPJ_CPF { get; set; }

        /// <summary>Valor das mercadorias constantes no documento fiscal</summary>
        [Field(6, Decimals:2)]
        decimal VL_MERC { get; set; }

        /// <summary>Valor total do documento fiscal</summary>
        [Field(7, Decimals:2)]
        decimal VL_DOC { get; set; }

        /// <summary>Valor do desconto</summary>
        [Field(8, Decimals:2)]
        decimal? VL_DESC { get; set; }

        /// <summary>Valor total do PIS</summary>
        [Field(9, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>Valor total do COFINS</summary>
        [Field(10, Decimals:2)]
        decimal? VL_COFINS { get; set; }

        /// <summary>Código da conta analítica contábil debitada/creditada</summary>
        [Field(11)]
        string COD_CTA { get; set; }
        /// <summary>
        /// Item lines of this document.
        /// </summary>
        List<IRegistroC370> RegistroC370 { get; set; }
        /// <summary>
        /// Returns a new C370 for the caller to add.
        /// </summary>
        IRegistroC370 CriarRegistroC370();
        /// <summary>
        /// Appends an item to RegistroC370.
        /// </summary>
        void AdicionarRegistroC370(IRegistroC370 registroC370);
        /// <summary>
        /// Analytical totals of this document.
        /// </summary>
        List<IRegistroC390> RegistroC390 { get; set; }
        /// <summary>
        /// Returns a new C390 for the caller to add.
        /// </summary>
        IRegistroC390 CriarRegistroC390();
        /// <summary>
        /// Appends a total to RegistroC390.
        /// </summary>
        void AdicionarRegistroC390(IRegistroC390 registroC390);
    }
}
