/*
 * Abstract base for records that carry a CNPJMF, a state registration and a record count.
 * Subclasses supply only REG, and Layout writes that code followed by the three values as one
 * line.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public abstract class RegistroTotalizacaoBase : Registro, IRegistroTotalizacaoBase
    {
        /// <summary>
        /// Every subclass is reported as mandatory unless it overrides this again.
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public string CNPJMF { get; set; }
        public string InscricaoEstadual { get; set; }
        public int TotalDeRegistro { get; set; }

        /// <summary>
        /// The field widths passed are 2, 14, 14 and 6, which sum to 36. TotalDeRegistro is written
        /// as 0 unless a caller has set it.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJMF, 14) +
                Formatos.FormatarAlfanumericoPafEcf(InscricaoEstadual, 14, false) +
                Formatos.FormatarNumericoPafEcf(TotalDeRegistro, 6);
        }
    }
}
