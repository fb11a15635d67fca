using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Item line of a C350 document. QTD carries three decimals here, not the five used on C170.
    /// VL_DESC is nullable. UNID is limited to 6 characters.
    /// </summary>
    public interface IRegistroC370 : IRegistro
    {
        /// <summary>Número sequencial do item na ordem original do documento fiscal</summary>
        [Field(1)]
        int NUM_ITEM { get; set; }

        /// <summary>Código do item (campo 02 do Registro 0200)</summary>
        [Field(2, 60)]
        string COD_ITEM { get; set; }

        /// <summary>Quantidade do item</summary>
        [Field(3, Decimals:3)]
        decimal QTD { get; set; }

        /// <summary>Unidade do item (Campo 02 do registro 0190)</summary>
        [Field(4,6)]
        string UNID { get; set; }

        /// <summary>Valor total do item (mercadorias ou serviços)</summary>
        [Field(5, Decimals:2)]
        decimal VL_ITEM { get; set; }

        /// <summary>Valor do desconto/abatimento relativo ao item</summary>
        [Field(6, Decimals:2)]
        decimal? VL_DESC { get; set; }
    }
}
