using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Coupon item. QTD and QTD_CANC both carry three decimals, so the cancelled quantity is kept
    /// separately from the sold quantity. CST_ICMS is an int, and CFOP is numeric with size 4. The
    /// rate, PIS and COFINS are nullable.
    /// </summary>
    public interface IRegistroC470 : IRegistro
    {
        /// <summary>Código do item (campo 02 do Registro 0200)</summary>
        [Field(1, 60)]
        string COD_ITEM { get; set; }

        /// <summary>Quantidade do item</summary>
        [Field(2, Decimals:3)]
        decimal QTD { get; set; }

        /// <summary>Quantidade Cancelada</summary>
        [Field(3, Decimals:3)]
        decimal QTD_CANC { get; set; }

        /// <summary>Unidade do item (Campo 02 do registro 0190)</summary>
        [Field(4, 6)]
        string UNID { get; set; }

        /// <summary>Valor do item</summary>
        [Field(5, Decimals:2)]
        decimal VL_ITEM { get; set; }

        /// <summary>Situação Tributária, conforme a Tabela “Código da Situação Tributária”,disciplinada pelo Convênio SINIEF</summary>
        [Field(6)]
        int CST_ICMS { get; set; }

        /// <summary>Código Fiscal de Operação e Prestação</summary>
        [Field(7, 4, DataType.Numeric)]
        int CFOP { get; set; }

        /// <summary>Alíquota do ICMS</summary>
        [Field(8, Decimals:2)]
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>Total do PIS</summary>
        [Field(9, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>Total do COFINS</summary>
        [Field(10, Decimals:2)]
        decimal? VL_COFINS { get; set; }
    }
}
