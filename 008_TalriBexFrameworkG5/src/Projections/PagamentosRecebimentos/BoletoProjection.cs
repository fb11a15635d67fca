using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.Boletos;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Classe responsavel por fazer a conversao do G5 de boletos para o G4
    /// </summary>
    public static class BoletoProjection
    {
        /// <summary>
        /// Retorna uma lista de BoletoConversao com todos os dados convertidos do G5
        /// </summary>
        /// <param name="boletos">IEnumerable de Boleto</param>
        /// <returns> IEnumerable de BoletoConversao </returns>
        public static IEnumerable<BoletoConversao> ProjectListModelAsConversao(
            this IEnumerable<Boleto> boletos)
            => boletos
                .Where(b => InformacaoPropriedade.Contas[b.ContaId].Any(c => c.ContaBoleto))
                .Select(ProjectModelAsConversao)
                .ToList();

        /// <summary>
        /// Converte Boleto do G5 para o BoletoConversao do G4
        /// </summary>
        /// <param name="boleto">Boleto</param>
        /// <returns> BoletoConversao </returns>
        private static BoletoConversao ProjectModelAsConversao(Boleto boleto)
        {
            var boletoConversao = new BoletoConversao();
            // Missing processing or remittance dates become DateTime.MinValue, not null.
            boletoConversao.SetarBoleto(
                boleto.Id,
                boleto.NossoNumero.ToString(),
                ObterSituacaoBoleto(boleto.StatusProcessamentoDoBoleto),
                boleto.DataProcessamento ?? System.DateTime.MinValue,
                boleto.DataRemessa ?? System.DateTime.MinValue,
                boleto.NumeroSequenciaArquivoRemessa,
                boleto.PagarReceberId,
                boleto.ContaId);
            return boletoConversao;
        }

        /// <summary>
        /// Retorna a situacao do boleto verificando se e em processado
        /// </summary>
        /// <param name="statusProcessamentoDoBoleto">StatusProcessamentoDoBoleto</param>
        /// <returns>Situacao do boleto atualizada</returns>
        private static string ObterSituacaoBoleto(StatusProcessamentoDoBoleto statusProcessamentoDoBoleto)
            => statusProcessamentoDoBoleto == StatusProcessamentoDoBoleto.Processado ?
                StatusProcessamentoDoBoleto.NaoProcessado.GetNameEnum() :
                statusProcessamentoDoBoleto.GetNameEnum();
    }
}
