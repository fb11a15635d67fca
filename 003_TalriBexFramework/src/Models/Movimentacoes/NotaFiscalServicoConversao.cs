/*
 * Service invoice conversion that adds an access key and the date and time the service was carried
 * out.
 */
using System;
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class NotaFiscalServicoConversao : DocumentoFiscalConversao
    {
        public string ChaveAcesso { get; private set; }
        public DateTime DataHoraExecucao { get; private set; }

        /// <summary>
        /// Sets both values together. There is no separate setter for either one.
        /// </summary>
        public void SetarNotaFiscalServico(string chaveAcesso, DateTime dataHoraExecucao)
        {
            ChaveAcesso = chaveAcesso;
            DataHoraExecucao = dataHoraExecucao;
        }
    }
}
