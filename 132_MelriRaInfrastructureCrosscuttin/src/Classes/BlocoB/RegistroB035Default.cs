/*
 * Writes one B035 line, a value breakdown placed under a B030; it has no children, so Contador
 * comes from the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB035Default : NetFramework.File.Registro, IRegistroB035
    {
        public override string REG => "B035";

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public decimal VL_CONT_P { get; set; }
        public decimal VL_BC_ISS_P { get; set; }
        public decimal ALIQ_ISS { get; set; }
        public decimal VL_ISNT_ISS_P { get; set; }
        public decimal VL_ISS_P { get; set; }
        public string COD_SERV { get; set; }
        public override string Layout()
        {
            var line = "";
            line += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4);  
            line += Formatos.FormatarNumericoSpedFiscal(VL_CONT_P,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS_P,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(ALIQ_ISS,0,2,true);
            // Here VL_ISNT_ISS_P precedes VL_ISS_P, the same order as the property declarations.
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISNT_ISS_P,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISS_P,0,2,true);
            // COD_SERV is a string passed with width 0 and no padding arguments, unlike the
            // zero-padded integer code in B025 and B420.
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_SERV, 0) + Formatos.Delimitador;

            return line.Trim();
        }
    }
}
