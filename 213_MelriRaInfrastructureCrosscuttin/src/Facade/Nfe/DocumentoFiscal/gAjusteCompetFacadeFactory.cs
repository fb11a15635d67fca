using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gAjusteCompetFacade.
    /// </summary>
    public class gAjusteCompetFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o AnoMesCompetencia.
        /// </summary>
        private DateTime _anoMesCompetencia;

        /// <summary>
        /// Campo utilizado para armazenar o ValorIbsCompetencia.
        /// </summary>
        private decimal _valorIbsCompetencia;

        /// <summary>
        /// Campo utilizado para armazenar o ValorCbsCompetencia.
        /// </summary>
        private decimal _valorCbsCompetencia;

        /// <summary>
        /// Atribui o valor do AnoMesCompetencia.
        /// </summary>
        /// <param name="anoMesCompetencia">Valor do AnoMesCompetencia.</param>
        /// <returns>Fábrica de gAjusteCompetFacadeFactory.</returns>
        public gAjusteCompetFacadeFactory SetarAnoMesCompetencia(DateTime anoMesCompetencia)
        {
            // Each setter overwrites the previous value and returns this same builder, so calls
            // can be chained in any order. A builder that is reused keeps the values it already
            // holds.
            _anoMesCompetencia = anoMesCompetencia;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorIbsCompetencia.
        /// </summary>
        /// <param name="valorIbsCompetencia">Valor do ValorIbsCompetencia.</param>
        /// <returns>Fábrica de gAjusteCompetFacadeFactory.</returns>
        public gAjusteCompetFacadeFactory SetarValorIbsCompetencia(decimal valorIbsCompetencia)
        {
            // If this is never called, the IBS amount stays at the decimal default of 0 rather
            // than being left out.
            _valorIbsCompetencia = valorIbsCompetencia;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorCbsCompetencia.
        /// </summary>
        /// <param name="valorCbsCompetencia">Valor do ValorCbsCompetencia.</param>
        /// <returns>Fábrica de gAjusteCompetFacadeFactory.</returns>
        public gAjusteCompetFacadeFactory SetarValorCbsCompetencia(decimal valorCbsCompetencia)
        {
            // If this is never called, the CBS amount stays at 0, just like the IBS amount.
            _valorCbsCompetencia = valorCbsCompetencia;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gAjusteCompetFacade.
        /// </summary>
        /// <returns>A instância do gAjusteCompetFacade.</returns>
        public IgAjusteCompetFacade Criar()
        {
            // Each call builds a new facade from the current values. A period that was never set
            // is passed as DateTime.MinValue.
            return new gAjusteCompetFacade(_anoMesCompetencia, _valorIbsCompetencia, _valorCbsCompetencia);
        }
    }
}
