using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Item summarized under a totalizer. QTD carries three decimals and VL_ITEM two. PIS and
    /// COFINS are nullable.
    /// </summary>
    public interface IRegistroC425 : IRegistro
    {
        /// <summary>Código do Item</summary>
        [Field(1, 60)]
        String COD_ITEM { get; set; }

        /// <summary>Quantidade acumulada do item</summary>
        [Field(2, Decimals:3)]
        decimal QTD { get; set; }

        /// <summary>Unidade do item (Campo 02 do registro 0190)</summary>
        [Field(3, 6)]
        string UNID { get; set; }

        /// <summary>Valor dos itens</summary>
        [Field(4, Decimals:2)]
        decimal VL_ITEM { get; set; }

        /// <summary>Total do PIS</summary>
        [Field(5, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>Total do COFINS</summary>
        [Field(6, Decimals:2)]
        decimal? VL_COFINS { get; set; }
    }
}
