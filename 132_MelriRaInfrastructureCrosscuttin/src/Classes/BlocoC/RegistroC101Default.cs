using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Single child of C100 holding the ICMS split for interstate sales to end consumers who are
    /// not taxpayers.
    /// </summary>
    public class RegistroC101Default : Registro, IRegistroC101
    {
        /// <summary>
        /// Informativo marks this as a complement to the invoice header, not a document of its own.
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override string REG => "C101";

        /// <summary>
        /// Valor do ICMS relativo ao Fundo de Combate à Pobreza (FCP) da UF de destino. 
        /// </summary>
        public decimal VL_FCP_UF_DEST { get; set; }

        /// <summary>
        /// Valor do ICMS de partilha para a UF de destino 
        /// </summary>
        public decimal VL_ICMS_UF_DEST { get; set; }

        /// <summary>
        /// Valor do ICMS de partilha para a UF do remetente. 
        /// </summary>
        public decimal VL_ICMS_UF_REM { get; set; }

        /// <inheritdoc />
        public override string Layout() => $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)}"
                                           + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_FCP_UF_DEST, 0, 2, true)}"
                                           + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_ICMS_UF_DEST, 0, 2, true)}"
                                           + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarNumericoSpedFiscal(VL_ICMS_UF_REM, 0, 2, true)}"
                                           + $"{MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.Delimitador}".Trim();
    }
}
