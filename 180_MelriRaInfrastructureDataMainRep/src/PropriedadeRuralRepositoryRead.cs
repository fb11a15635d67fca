/*
 * Read repository for PropriedadeRural that adds no members of its own. All its behaviour comes
 * from the generic RepositoryRead, which it exposes through IPropriedadeRuralRepositoryRead.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class PropriedadeRuralRepositoryRead : RepositoryRead<PropriedadeRural>, IPropriedadeRuralRepositoryRead
    {
    }
}
