using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCredPresIBSZFMFacade.
    /// </summary>
    public class gCredPresIBSZFMFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o _anoMesApuracao.
        /// </summary>
        private DateTime _anoMesApuracao;

        /// <summary>
        /// Campo utilizado para armazenar o _tipoClassificacaoCalculoPresumido.
        /// </summary>
        private int _tipoClassificacaoCalculoPresumido;

        /// <summary>
        /// Campo utilizado para armazenar o _valorCreditoPresumido.
        /// </summary>
        private decimal _valorCreditoPresumido;

        /// <summary>
        /// Atribui o valor da AnoMesApuracao.
        /// </summary>
        /// <param name="anoMesApuracao">Valor da AnoMesApuracao.</param>
        /// <returns>Fábrica de gCredPresIBSZFMFacadeFactory.</returns>
        public gCredPresIBSZFMFacadeFactory SetarAnoMesApuracao(DateTime anoMesApuracao)
        {
            // An unset period stays as DateTime.MinValue and is passed that way to the facade.
            _anoMesApuracao = anoMesApuracao;
            return this;
        }

        /// <summary>
        /// Atribui o valor da TipoClassificacaoCalculoPresumido.
        /// </summary>
        /// <param name="tipoClassificacaoCalculoPresumido">Valor da TipoClassificacaoCalculoPresumido.</param>
        /// <returns>Fábrica de gCredPresIBSZFMFacadeFactory.</returns>
        public gCredPresIBSZFMFacadeFactory SetarTipoClassificacaoCalculoPresumido(int tipoClassificacaoCalculoPresumido)
        {
            // The type is an int taken as given, with no range check. If it is unset it is 0.
            _tipoClassificacaoCalculoPresumido = tipoClassificacaoCalculoPresumido;
            return this;
        }

        /// <summary>
        /// Atribui o valor da ValorCreditoPresumido.
        /// </summary>
        /// <param name="valorCreditoPresumido">Valor da ValorCreditoPresumido.</param>
        /// <returns>Fábrica de gCredPresIBSZFMFacadeFactory.</returns>
        public gCredPresIBSZFMFacadeFactory SetarValorCreditoPresumido(decimal valorCreditoPresumido)
        {
            // Each setter replaces the stored value and returns the same builder. If this is unset
            // the amount is 0.
            _valorCreditoPresumido = valorCreditoPresumido;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gCredPresIBSZFMFacade.
        /// </summary>
        /// <returns>A instância do gCredPresIBSZFMFacade.</returns>
        public IgCredPresIBSZFMFacade Criar()
        {
            // A new facade is built on each call from the values held at that moment.
            return new gCredPresIBSZFMFacade(_anoMesApuracao, _tipoClassificacaoCalculoPresumido, _valorCreditoPresumido);
        }
    }
}
