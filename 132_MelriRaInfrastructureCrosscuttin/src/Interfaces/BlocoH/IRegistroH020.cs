using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH
{
    /// <summary>
    /// ICMS detail of an inventoried item. BC_ICMS and VL_ICMS only apply in the cases the field
    /// notes describe.
    /// </summary>
    public interface IRegistroH020 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária do ICMS (campo 02 do registro 4.3.1).
        /// </summary>
        [Ordem(2)]
        int CST_ICMS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS. Este campo deve ser preenchido quando o ICMS for retido na fonte, ou nas saídas tributadas com redução de base de cálculo e anulado crédito.
        /// </summary>
        [Ordem(3)]
        decimal BC_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS retido na fonte ou o valor do ICMS das operações com redução de base de cálculo e com anulação do crédito correspondente.
        /// </summary>
        [Ordem(4)]
        decimal VL_ICMS { get; set; }
    }
}
