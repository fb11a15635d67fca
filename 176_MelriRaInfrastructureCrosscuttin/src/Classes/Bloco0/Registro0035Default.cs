/*
 * Represents an optional record with a code, a description and complementary information, stored
 * as plain strings and written by Layout without checks of its own.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class Registro0035Default : NetFramework.File.Registro, IRegistro0035
    {
        #region Base Members

        #region Ocorrencia

        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // Marked Opcional, unlike the mandatory records it sits among.
            get { return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        #endregion

        #region REG

        public override string REG
        {
            get { return "0035"; }
        }

        #endregion

        #region Layout

        public override string Layout()
        {
            // COD_SCP goes through the numeric formatter at width 14, while DESC_SCP and INF_COMP
            // are passed width 0, as QTD_LIN_1 and INF_COMPL are elsewhere, rather than a fixed
            // size. No getter here adds to Erros, so missing values are written as the formatter
            // renders them.
            var layout =
                string.Empty +
                //Registro
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                //COD_SCP
                Formatos.FormatarNumericoEfdContribuicoes(COD_SCP, 14, true) +
                //DESC_SCP
                Formatos.FormatarAlfanumericoEfdContribuicoes(DESC_SCP, 0, true) +
                //INF_COMP
                Formatos.FormatarAlfanumericoEfdContribuicoes(INF_COMP, 0, true) +
                //Delimitador
                Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion

        #endregion

        #region IRegistro0035 Members

        public string COD_SCP { get; set; }

        public string DESC_SCP { get; set; }

        public string INF_COMP { get; set; }

        #endregion
    }
}
