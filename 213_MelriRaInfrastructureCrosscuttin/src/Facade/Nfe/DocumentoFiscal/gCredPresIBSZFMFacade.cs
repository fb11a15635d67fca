using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCredPresIBSZFMFacade.
    /// </summary>
    public class gCredPresIBSZFMFacade : IgCredPresIBSZFMFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gCredPresIBSZFM.
        /// </summary>
        private readonly gCredPresIBSZFM _gCredPresIBSZFM;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="anoMesApuracao">O ano e mês de apuração do crédito presumido.</param>
        /// <param name="tipoClassificacaoCalculoPresumido">O tipo de classificação do cálculo do crédito presumido.</param>
        /// <param name="valorCreditoPresumido">O valor do crédito presumido do IBS da ZFM.</param>
        public gCredPresIBSZFMFacade
            (
                DateTime anoMesApuracao,
                int tipoClassificacaoCalculoPresumido,
                decimal valorCreditoPresumido
            )
        {
            // The full DateTime is stored as it is, day and time included. Only the year and month
            // are meant by anoMesApuracao, so any trimming happens outside this class.
            _gCredPresIBSZFM =
                new gCredPresIBSZFM
                {
                    competApur = anoMesApuracao,
                    tpCredPresIBSZFM = tipoClassificacaoCalculoPresumido,
                    vCredPresIBSZFM = valorCreditoPresumido
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gCredPresIBSZFM.
        /// </summary>
        /// <returns>A instância do gCredPresIBSZFM.</returns>
        /// <typeparam name="TgCredPresIBSZFM">Nesse caso o tipo de objeto é gCredPresIBSZFM</typeparam>
        public TgCredPresIBSZFM Obter<TgCredPresIBSZFM>() where TgCredPresIBSZFM : class
        {
            // This returns null when TgCredPresIBSZFM does not match gCredPresIBSZFM.
            return _gCredPresIBSZFM as TgCredPresIBSZFM;
        }
    }
}
