/*
 * Builds the D195 line, which pairs an observation code with its complementary text. The
 * constructor takes both values. Layout formats the REG code and the two strings, in that order,
 * with no checks and nothing added to Erros.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD195Default : Registro, IRegistroD195
    {
        /// <summary>
        /// There is no parameterless constructor, so every instance must be given both values up
        /// front. Either value can still be replaced later through its setter.
        /// </summary>
        public RegistroD195Default(string codObs, string txtCompl)
        {
            COD_OBS = codObs;
            TXT_COMPL = txtCompl;
        }

        public override string REG
        {
            get { return "D195"; }
        }

        public string COD_OBS { get; set; }
        public string TXT_COMPL { get; set; }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string Layout()
        {
            // The text field is formatted with a width argument of 255 and the code with 6.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + COD_OBS.FormatarAlfanumericoSpedFiscal(6, true, true)
                + TXT_COMPL.FormatarAlfanumericoSpedFiscal(255, true, true)
                + Formatos.Delimitador).Trim();
        }       
    }
}
