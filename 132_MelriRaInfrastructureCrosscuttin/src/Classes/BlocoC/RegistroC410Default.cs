/*
 * Models the C410 record, which carries daily PIS and COFINS totals under C405. It is marked
 * Obrigatorio and has no getter checks, so Layout writes REG, VL_PIS and VL_COFINS as given.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC410Default : Registro, IRegistroC410
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C410";

        public virtual decimal? VL_PIS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }

        public override string Layout()
        {
            // Both amounts are nullable and are passed with the extra true argument, the same call
            // used for the other optional amounts in these records.
            var layout = 
                string.Empty + 
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) + 
                Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true) + 
                Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true) +
                Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
