using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Classe que implementa o Registro 1010
    /// </summary>
    public class Registro1010Default : Registro, IRegistro1010
    {
        #region << IRegistro1010 >>

        /// <summary>
        /// Campo 02 - IND_EXP - do Registro 1010
        /// </summary>
        public string IND_EXP { get; set; }

        /// <summary>
        /// Campo 03 - IND_CCRF - do Registro 1010
        /// </summary>
        public string IND_CCRF { get; set; }

        /// <summary>
        /// Campo 04 - IND_COMB - do Registro 1010
        /// </summary>
        public string IND_COMB { get; set; }

        /// <summary>
        /// Campo 05 - IND_USINA - do Registro 1010
        /// </summary>
        public string IND_USINA { get; set; }

        /// <summary>
        /// Campo 06 - IND_VA - do Registro 1010
        /// </summary>
        public string IND_VA { get; set; }

        /// <summary>
        /// Campo 07 - IND_EE - do Registro 1010
        /// </summary>
        public string IND_EE { get; set; }

        /// <summary>
        /// Campo 08 - IND_CART - do Registro 1010
        /// </summary>
        public string IND_CART { get; set; }

        /// <summary>
        /// Campo 09 - IND_FORM - do Registro 1010
        /// </summary>
        public string IND_FORM { get; set; }

        /// <summary>
        /// Campo 10 - IND_AER - do Registro 1010
        /// </summary>
        public string IND_AER { get; set; }

        /// <summary>
        /// Campo 11 - IND_GIAF1 - do Registro 1010
        /// </summary>
        public string IND_GIAF1 { get; set; }

        /// <summary>
        /// Campo 12 - IND_GIAF2 - do Registro 1010
        /// </summary>
        public string IND_GIAF2 { get; set; }

        /// <summary>
        /// Campo 13 - IND_GIAF3 - do Registro 1010
        /// </summary>
        public string IND_GIAF3 { get; set; }

        /// <summary>
        /// Campo 14 - IND_GIAF4 - do Registro 1010
        /// </summary>
        public string IND_GIAF4 { get; set; }

        /// <summary>
        /// Classificação do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // This row is classed as an inclusion, unlike the 1100, 1105 and 1300 rows, which are
            // NaoSeAplica.
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        /// <summary>
        /// Retorna o REG do Registro 1010
        /// </summary>
        public override string REG
        {
            get { return "1010"; }
        }

        #endregion

        #region << Layout >>

        /// <summary>
        /// Implementa o Layout do Registro
        /// </summary>
        /// <returns>Layout do Registro</returns>
        public override string Layout()
        {
            string layout;

            layout = string.Empty;

            // Field order here is the row's column order. Inserting or moving a line shifts every
            // later column in the output.
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.REG, 4, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_EXP, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_CCRF, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_COMB, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_USINA, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_VA, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_EE, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_CART, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_FORM, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_AER, 1, true, true);
            // The closing delimiter ends the row. Subclasses call this method and then append more
            // fields after it.
            layout += Formatos.Delimitador;

            // Trim removes only surrounding whitespace, so empty indicator fields inside the row
            // keep their delimiters.
            return layout.Trim();
        }

        #endregion
    }
}
