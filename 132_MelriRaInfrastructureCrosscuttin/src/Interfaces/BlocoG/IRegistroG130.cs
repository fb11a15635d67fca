using MelriRa.Infrastructure.Crosscutting.Attributes;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    /// <summary>
    /// Document that transferred the credit. COD_PART should match record 0150.
    /// </summary>
    public interface IRegistroG130 : IRegistro
    {
        /// <summary>
        /// Indicador do emitente do documento fiscal
        /// </summary>
        [Ordem(2)]
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do registro 0150)
        /// </summary>
        [Ordem(3)]
        string COD_PART { get; set; }

        /// <summary>
        /// Código do Modelo do Documento Fiscal, conforme a Tabela 4.01.
        /// </summary>
        [Ordem(4)]
        string COD_MOD { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        [Ordem(5)]
        string SERIE { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        [Ordem(6)]
        long NUM_DOC { get; set; }

        /// <summary>
        /// Chave do documento fiscal.
        /// </summary>
        [Ordem(7)]
        string CHV_NFE_CTE { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal.
        /// </summary>
        [Ordem(8)]
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// Número do documento de arrecadação do Estado, de que tratam os Convênios AE e AI de 1970 ou o documento aprovado pelo estado para fins de pagamento do ICMS.
        /// </summary>
        [Ordem(9)]
        string NUM_DA { get; set; }

        /// <summary>
        /// Items of the document. The list has only a getter, so use AdicionarRegistroG140.
        /// </summary>
        [Ordem(10)]
        List<IRegistroG140> RegistroG140 { get; }
        IRegistroG140 CriarRegistroG140();
        void AdicionarRegistroG140(IRegistroG140 registroG140);
    }
}
