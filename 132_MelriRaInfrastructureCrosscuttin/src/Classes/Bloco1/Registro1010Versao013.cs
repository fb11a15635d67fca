using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Classe que implementa o Registro 1010 - Versão 013
    /// </summary>
    public class Registro1010Versao013 : Registro1010Default
    {
        #region << Layout >>

        /// <summary>
        /// Implementa o Layout do Registro
        /// </summary>
        /// <returns>Layout do Registro</returns>
        public override string Layout()
        {
            string layout;

            // Starts from the base row, which already ends with its delimiter, then adds GIAF1 to
            // GIAF3 in field order.
            layout = base.Layout();

            // GIAF1 passes false as the last argument, while GIAF2 and GIAF3 pass true, as in the
            // base fields.
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_GIAF1, 1, true, false);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_GIAF2, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.IND_GIAF3, 1, true, true);
            layout += Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
