/*
 * Projects service-layer kits into KitConversao models with Id, Ativo and Descricao. One item,
 * made of product-company Id and quantity, is added per kit item. A failure logs the kit and is
 * rethrown with its Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Kits;
using System;
using System.Collections.Generic;
using System.Linq;
using KitObject = TalriBex.ServiceG5.Objects.Kits.Kit;

namespace TalriBex.FrameworkG5.Projections.Kits
{
    public static class KitProjection
    {
        /// <summary>
        /// Lazy Select, so the projection and its exceptions happen only when the caller
        /// enumerates.
        /// </summary>
        public static IEnumerable<KitConversao> ProjectListModelAsConversao(this IEnumerable<KitObject> kits)
            => kits.Select(ProjectModelAsConversao);

        public static KitConversao ProjectModelAsConversao(this KitObject kit)
        {
            try
            {
                var kitAuxiliar = new KitConversao();
                kitAuxiliar.SetarKit(kit.Id, kit.Ativo, kit.Descricao);

                // KitItens must not be null. A null or failing item is caught below, and the whole
                // kit fails.
                foreach (var itemKit in kit.KitItens)
                {
                    kitAuxiliar.AdicionarItemKit(itemKit.ProdutoEServicoEmpresaId, itemKit.Quantidade);
                }

                return kitAuxiliar;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(kit);
                throw new Exception($"{ex.Message} - Id Kit - {kit.Id}", ex.InnerException);
            }
        }
    }
}
