/*
 * Writes one B025 line, a value breakdown that belongs under a B020; it has no children, so its
 * line count comes from the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB025Default : NetFramework.File.Registro, IRegistroB025
    {
        public override string REG => "B025";

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public decimal VL_CONT_P { get; set; }
        public decimal VL_BC_ISS_P { get; set; }
        public decimal ALIQ_ISS { get; set; }
        public decimal VL_ISNT_ISS_P { get; set; }
        public decimal VL_ISS_P { get; set; }
        public int COD_SERV { get; set; }
        public override string Layout()
        {
            var line = "";
            line += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4);  
            line += Formatos.FormatarNumericoSpedFiscal(VL_CONT_P,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS_P,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(ALIQ_ISS,0,2,true);
            // VL_ISS_P is written before VL_ISNT_ISS_P, the reverse of the property declarations;
            // output order is set by these lines.
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISS_P,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISNT_ISS_P,0,2,true);
            // The integer code is padded on the left with zeros to four characters, so 107 becomes
            // 0107, and the delimiter follows only this field.
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_SERV, 4, Direcao.Esquerda, '0') + Formatos.Delimitador;

            return line.Trim();
        }
    }
}
