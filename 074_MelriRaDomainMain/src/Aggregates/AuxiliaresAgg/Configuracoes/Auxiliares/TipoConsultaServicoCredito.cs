/*
 * Defines a ComboBox subtype that adds no members, so its data and behavior all come from
 * ComboBox.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    #region Usings

    using Tipos;
    #endregion

    public class TipoConsultaServicoCredito : ComboBox
    {
        #region CTOR

        /// <summary>
        /// Empty body; only the base ComboBox parameterless constructor runs.
        /// </summary>
        public TipoConsultaServicoCredito()
        {
        }        
        #endregion        
    }
}
