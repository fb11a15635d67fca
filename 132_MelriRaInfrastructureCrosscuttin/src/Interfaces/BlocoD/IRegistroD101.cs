using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// Informações do diferencial de alíquotas do ICMS.
    /// </summary>
    public interface IRegistroD101 : IRegistro
    {
        /// <summary>
        /// Valor total do ICMS FCP devido a UF de destino. [ campo obsoleto a partir de 2016 ]
        /// </summary>
        [Ordem(2)]
        decimal VL_FCP_UF_DEST { get; set; }

        /// <summary>
        /// Valor total do ICMS referente à UF de destino(diferencial de alíquota)
        /// </summary>
        [Ordem(3)]
        decimal VL_ICMS_UF_DEST { get; set; }

        /// <summary>
        /// Valor total do ICMS referente à UF do remetente (diferencial de alíquota)
        /// </summary>
        [Ordem(4)]
        decimal VL_ICMS_UF_REM { get; set; }
    }
}
