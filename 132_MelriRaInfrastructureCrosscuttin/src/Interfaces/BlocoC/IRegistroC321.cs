using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Item totals for one analytical combination. QTD carries three decimals and VL_ITEM two. The
    /// discount and every tax value are nullable, so an item may carry only quantity and value.
    /// UNID is capped at 6 characters and COD_ITEM at 60.
    /// </summary>
    public interface IRegistroC321 : IRegistro
    {
        /// <summary>
        /// Código do item (campo 02 do Registro 0200)
        /// </summary>
        [Field(1, 60)]
        string COD_ITEM { get; set; }

        /// <summary>
        /// Quantidade acumulada do item
        /// </summary>
        [Field(2, Decimals = 3)] 
        decimal QTD { get; set; }

        /// <summary>
        /// Unidade do item (Campo 02 do registro 0190)
        /// </summary>
        [Field(3, 6)]
        string UNID { get; set; }

        /// <summary>
        /// Valor do item
        /// </summary>
        [Field(4, Decimals:2)]
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// Valor total do desconto
        /// </summary>
        [Field(5, Decimals:2)]
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// Valor da Base de Cálculo do ICMS, na combinação de Situação
        /// Tributária, CFOP, Alíquota do Tributo e Unidade de
        /// Medida/Produto na ECF
        /// </summary>
        [Field(6, Decimals:2)]
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS, na combinação de Situação Tributária, CFOP,
        /// Alíquota do Tributo e Unidade de Medida/Produto na ECF
        /// </summary>
        [Field(7, Decimals:2)]
        decimal? VL_ICMS { get; set; }

        /// <summary>
        /// Valor do PIS, na combinação de Situação Tributária, CFOP,
        /// Alíquota do Tributo e Unidade de Medida/Produto na ECF
        /// </summary>
        [Field(8, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// Valor da COFINS, na combinação de Situação Tributária, CFOP,
        /// Alíquota do Tributo e Unidade de Medida/Produto na ECF
        /// </summary>
        [Field(9, Decimals:2)]
        decimal? VL_COFINS { get; set; }
    }
}
