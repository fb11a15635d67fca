using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Fiscal coupon issued on the reduction day. COD_SIT uses the document-situation enum. NUM_DOC
    /// is an int here, where C350 uses a long. VL_DOC is nullable. CPF_CNPJ is limited to 14
    /// characters and NOM_ADQ to 60.
    /// </summary>
    public interface IRegistroC460 : IRegistro
    {
        /// <summary>Código do modelo do documento fiscal, conforme a Tabela 4.1.1</summary>
        [Field(1, 2)]
        string COD_MOD { get; set; }

        /// <summary>Código da situação do documento fiscal, conforme a Tabela indicada no item 4.1.2</summary>
        [Field(2)]
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>Número do documento fiscal</summary>
        [Field(3)]
        int NUM_DOC { get; set; }

        /// <summary>Data da emissão do documento fiscal</summary>
        [Field(4)]
        DateTime DT_DOC { get; set; }

        /// <summary>Valor total do documento fiscal</summary>
        [Field(5, Decimals:2)]
        decimal? VL_DOC { get; set; }

        /// <summary>Valor total do PIS</summary>
        [Field(6, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>Valor total do COFINS</summary>
        [Field(7, Decimals:2)]
        decimal? VL_COFINS { get; set; }

        /// <summary>CPF/CNPJ do Adquirente</summary>
        [Field(8, 14)]
        string CPF_CNPJ { get; set; }

        /// <summary>Nome do Adquirente</summary>
        [Field(9, 60)]
        string NOM_ADQ { get; set; }

        /// <summary>
        /// Items of this coupon.
        /// </summary>
        List<IRegistroC470> RegistroC470 { get; set; }
        /// <summary>
        /// Returns a new C470 for the caller to add.
        /// </summary>
        IRegistroC470 CriarRegistroC470();
        /// <summary>
        /// Appends an item to RegistroC470.
        /// </summary>
        void AdicionarRegistroC470(IRegistroC470 registroC470);
    }
}
