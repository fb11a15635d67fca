using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    /// <summary>
    /// Item line of a G130 document. COD_ITEM should match 0200, and UNID should match 0190. The
    /// four APLICADO values split the ICMS of the document per item.
    /// </summary>
    public interface IRegistroG140 : IRegistro
    {
        /// <summary>
        /// Indicador dos itens do documento fiscal que agregam ativo imobilizado
        /// </summary>
        [Ordem(2)]
        int NUM_ITEM { get; set; }

        /// <summary>
        /// Código do item (campo 02 do registro 0200);
        /// </summary>
        [Ordem(3)]
        string COD_ITEM { get; set; }

        /// <summary>
        /// Quantidade do item
        /// </summary>
        [Ordem(4)]
        decimal QTDE { get; set; }

        /// <summary>
        /// Unidade do item (campo 02 do registro 0190)
        /// </summary>
        [Ordem(5)]
        string UNID { get; set; }

        /// <summary>
        /// Valor do ICMS da operação própria relativo a este item que transferiu o crédito.
        /// </summary>
        [Ordem(6)]
        decimal VL_ICMS_OP_APLICADO { get; set; }

        /// <summary>
        /// Valor do ICMS cobrado por antecipação tributária em operações de entrada, ou o valor do ICMS ST da operação própria que transferiu o crédito, conforme o caso, relativo a este item.
        /// </summary>
        [Ordem(7)]
        decimal VL_ICMS_ST_APLICADO { get; set; }

        /// <summary>
        /// Valor do montante do ICMS sobre o frete na operação própria relativo a este item.
        /// </summary>
        [Ordem(8)]
        decimal VL_ICMS_FRT_APLICADO { get; set; }

        /// <summary>
        /// Valor do ICMS relativo ao diferencial de alíquotas aplicado na operação própria relativo a este item.
        /// </summary>
        [Ordem(9)]
        decimal VL_ICMS_DIF_APLICADO { get; set; }
    }
}
