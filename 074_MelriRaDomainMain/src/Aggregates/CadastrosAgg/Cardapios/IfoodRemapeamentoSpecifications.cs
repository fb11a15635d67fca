/*
 * Builds the query for a company's remapping records for one merchant that are not undone,
 * matching the company id, the exact merchant id and a false Desfeito flag.
 */
using MongoDB.Bson;

using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    public static class IfoodRemapeamentoSpecifications {
        public static ISpecification<IfoodRemapeamento> NaoDesfeitosPorLoja(
            ObjectId empresaReferencia,
            string merchantId
        ) {
            return new DirectSpecification<IfoodRemapeamento>(x => x.EmpresaReferencia.Equals(empresaReferencia) && x.MerchantId == merchantId && !x.Desfeito);
        }
    }
}
