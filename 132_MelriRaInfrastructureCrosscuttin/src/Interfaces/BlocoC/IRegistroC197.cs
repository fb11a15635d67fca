using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Tax-adjustment entry. COD_AJ is an 8-character numeric string with UseTrimInvert, so its
    /// formatting depends on that flag and not on plain trimming. COD_ITEM, at up to 60 characters,
    /// ties the adjustment to an item when one applies. The base, rate, tax and other values are
    /// non-nullable and each carries two decimals.
    /// </summary>
    public interface IRegistroC197 : IRegistro
    {
        /// <summary>
        /// Código do ajuste da apuração do ICMS referente à Obrigação Fiscal (Tabela 5.4)
        /// </summary>
        [Field(1, 8, DataType.Numeric,UseTrimInvert = true)]
        string COD_AJ { get; set; }

        /// <summary>
        /// Descrição complementar no código de ajuste da apuração
        /// </summary>
        [Field(2)]
        string DESCR_COMPL_AJ { get; set; }

        /// <summary>
        /// Código do item (campo 02 do Registro 0200), quando a
        /// informação puder ser associada a item
        /// </summary>
        [Field(3, 60)]
        string COD_ITEM { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        [Field(4, Decimals:2)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        [Field(5, Decimals:2)]
        decimal ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor total do ICMS
        /// </summary>
        [Field(6, Decimals:2)]
        decimal VL_ICMS { get; set; }

        /// <summary>
        /// Outros valores provenientes de ajustes na apuração do ICMS
        /// </summary>
        [Field(7, Decimals:2)]
        decimal VL_OUTROS { get; set; }
    }
}
