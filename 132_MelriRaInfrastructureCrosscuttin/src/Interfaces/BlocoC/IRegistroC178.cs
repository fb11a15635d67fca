using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// IPI classification class of 4 characters, with a value per standard unit (two decimals) and
    /// a quantity in standard units (three decimals).
    /// </summary>
    public interface IRegistroC178 : IRegistro
    {
        /// <summary>
        /// Classe de enquadramento do IPI
        /// </summary>
        [Field(1, 4)]
        string CL_ENQ { get; set; }

        /// <summary>
        /// Valor por unidade padrão de tributação
        /// </summary>
        [Field(2, Decimals = 2)]
        decimal VL_UNID { get; set; }

        /// <summary>
        /// Quantidade total de produtos na unidade padrão de tributação
        /// </summary>
        [Field(3, Decimals = 3)]
        decimal QUANT_PAD { get; set; }
    }
}
