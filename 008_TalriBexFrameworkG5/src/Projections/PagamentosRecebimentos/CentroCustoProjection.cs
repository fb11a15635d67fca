using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.CentrosCusto;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Classe responsávbel por fazer a converão dos CentroDeCusto do G5 para o CentroCustoConversao do G4
    /// </summary>
    public static class CentroCustoProjection
    {
        /// <summary>
        /// Realiza a conversão da lista de CentroDeCusto para lista de CentroCustoConversao  
        /// </summary>
        public static IEnumerable<CentroCustoConversao> ProjectListModelAsConversao(
            this IEnumerable<CentroDeCusto> centroCustos)
        {
            // Collects every parent id so the parents' own codes can be looked up in the same
            // input list.
            var idsCentrosCustoReferencias =
                centroCustos.Select(p => p.IdCustoReferencia).ToList();

            // Only parents present in this batch are found; a parent outside it leaves the child
            // with a null parent code.
            var centroCustosMae =
                centroCustos
                    .Where(p => idsCentrosCustoReferencias.Contains(p.Id))
                    .Select(p => new KeyValuePair<int, string>(p.Id, p.CodigoCustoReferencia));

            return centroCustos
                .Select(centroCusto =>
                    new
                    {
                        centroCusto,
                        centroCustoMae = centroCustosMae.FirstOrDefault(p => p.Key == centroCusto.IdCustoReferencia)
                    })
                .Select(b => ProjectModelAsConversao(b.centroCusto, b.centroCustoMae.Value)).ToList();
        }

        /// <summary>
        /// Realiza a conversão CentroDeCusto para CentroCustoConversao que é do tipo G4
        /// </summary>
        /// <param name="centroCusto">CentroCusto</param>
        /// <param name="codigoMae">Código Centro De Custo mãe</param>
        /// <returns>CentroCustoConversao</returns>
        private static CentroCustoConversao ProjectModelAsConversao(CentroDeCusto centroCusto,
            string codigoMae = null)
        {
            var centroCustoConversao = new CentroCustoConversao();
            centroCustoConversao.SetarCentroCusto(centroCusto.Id, centroCusto.CodigoCustoReferencia,
                codigoMae,
                centroCusto.Ativo,
                centroCusto.Descricao);
            return centroCustoConversao;
        }
    }
}
