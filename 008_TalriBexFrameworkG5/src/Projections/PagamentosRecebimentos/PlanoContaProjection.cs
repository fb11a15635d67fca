/*
 * Converts chart-of-account entries into conversion objects, attaching to each the reference code
 * of its parent account when that parent is in the same input, and returns them ordered by Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.PlanosConta;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    public static class PlanoContaProjection
    {
        // método de extensão
        public static IEnumerable<PlanoContaConversao> ProjectListModelAsConversao(this IEnumerable<PlanoDeConta> planosConta)
        {
            // Collects the parent id referenced by every entry, including duplicates.
            var idsPlanoContasReferencias = planosConta.Select(p => p.IdContaReferencia).ToList();

            // Parents are the entries whose Id some entry references, paired with their
            // CodigoContaReferencia. The query is not materialised, so it is run again for each
            // lookup below.
            var planoContasMae = planosConta
                .Where(p => idsPlanoContasReferencias.Contains(p.Id))
                .Select(p => new KeyValuePair<int, string>(p.Id, p.CodigoContaReferencia));
            
            // When no parent matches, FirstOrDefault returns a default pair whose Value is null,
            // so codigoMae is null. For example, an entry with IdContaReferencia 12 and no entry
            // with Id 12 gets a null parent code.
            return planosConta
                .Select(planoConta => new { planoConta, planoContaMae = planoContasMae.FirstOrDefault(p => p.Key == planoConta.IdContaReferencia) })
                .Select(b => ProjectModelAsConversao(b.planoConta, b.planoContaMae.Value))
                .OrderBy(p => p.Id)
                .ToList();
        }
        
        // métodos privados
        private static PlanoContaConversao ProjectModelAsConversao(PlanoDeConta planoConta, string codigoMae = null)
        {
            var planoContaConversao = new PlanoContaConversao();

            planoContaConversao.SetarPlanoConta(
                    planoConta.Id, 
                    planoConta.CodigoContaReferencia,
                    codigoMae,
                    planoConta.Ativo, 
                    planoConta.Descricao, 
                    planoConta.CodigoContabil, 
                    planoConta.TipoPlanoConta);
            
            return planoContaConversao;
        }
    }
}
