using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Classe que implementa o Registro 1010 - Versão 014
    /// </summary>
    public class Registro1010Versao014 : Registro1010Versao013
    {
        #region << Layout >>

        /// <summary>
        /// Implementa o Layout do Registro
        /// </summary>
        /// <returns>Layout do Registro</returns>
        public override string Layout()
        {
            string layout;

            // Builds on the version 013 row, so fields 02 to 13 come first and GIAF4 is appended
            // last as field 14.
            layout = base.Layout();

            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_GIAF4, 1, true, false);
            layout += Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
