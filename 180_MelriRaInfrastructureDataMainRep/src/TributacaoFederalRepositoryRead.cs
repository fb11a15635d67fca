/*
 * Reads TributacaoFederal documents and attaches their IPI and PIS/COFINS tributacoes, which live
 * in other repositories and are referenced by id. Each read override runs the base query, then
 * Preencher, which makes one GetIn per referenced repository for all returned items and lets each
 * persisted item build the full object through Criar. ObterReferenciasIpiPisCofinsEmUso scans the
 * whole collection and collects every non-empty id found in either reference field.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TributacaoFederalRepositoryRead : RepositoryRead<TributacaoFederal>, ITributacaoFederalRepositoryRead
    {
        private readonly IRepositoryRead<TributacaoIPI> _tributacaoIpiRepositoryRead;
        private readonly IRepositoryRead<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryRead;

        public TributacaoFederalRepositoryRead(IRepositoryRead<TributacaoIPI> tributacaoIpiRepositoryRead,
            IRepositoryRead<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryRead)
        {
            _tributacaoIpiRepositoryRead = tributacaoIpiRepositoryRead;
            _tributacaoPisCofinsRepositoryRead = tributacaoPisCofinsRepositoryRead;
        }

        /// <summary>
        /// Only Lista is taken from the base page; the result is a new Page built from the
        /// requested pagina and tamanho with the filled items.
        /// </summary>
        public override async Task<IPage<TributacaoFederal>> Find(ISpecification<TributacaoFederal> specification, string informacao,
            short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, Expression<Func<TributacaoFederal, object>> pOrderBy = null)
        {
            var itens = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            return new Page<TributacaoFederal>(pagina, tamanho, Preencher(itens.Lista));
        }

        public override IEnumerable<TributacaoFederal> Find(ISpecification<TributacaoFederal> specification)
        {
            var tributacoesFederal = base.Find(specification);
            
            return Preencher(tributacoesFederal);
        }

        public override TributacaoFederal GetOneBy<TField>(Expression<Func<TributacaoFederal, TField>> field, TField fieldData)
        {
            var tributacoesFederal = base.GetOneBy(field, fieldData);

            // Returns null before Preencher so no reference lookups run for a missing document.
            if (HelperObject.IsNull(tributacoesFederal))
                return null;
            
            // Wraps the single match in a list to reuse the batched fill path.
            return Preencher(new List<TributacaoFederal> { tributacoesFederal }).FirstOrDefault();
        }

        public override IEnumerable<TributacaoFederal> GetIn<TField>(Expression<Func<TributacaoFederal, TField>> field, IEnumerable<TField> fieldData)
        {
            var tributacoesFederal = base.GetIn(@field, fieldData);

            return Preencher(tributacoesFederal);
        }

        /// <summary>
        /// Each item must be a TributacaoFederalPersistencia at run time or the casts throw
        /// InvalidCastException. The final Select is deferred, so Criar runs again each time the
        /// returned sequence is enumerated.
        /// </summary>
        private IEnumerable<TributacaoFederal> Preencher(IEnumerable<TributacaoFederal> tributacoesFederal)
        {
            IEnumerable<TributacaoIPI> tributacoesIpi = _tributacaoIpiRepositoryRead
                .GetIn(x => x.Id, tributacoesFederal.Select(x => ((TributacaoFederalPersistencia)x).TributacaoIpiReferencia));
            
            IEnumerable<TributacaoPISCOFINS> tributacoesPisCofins = _tributacaoPisCofinsRepositoryRead
                .GetIn(x => x.Id, tributacoesFederal.Select(x => ((TributacaoFederalPersistencia)x).TributacaoPisCofinsReferencia));

            return tributacoesFederal.Select(x => ((TributacaoFederalPersistencia)x).Criar(tributacoesIpi, tributacoesPisCofins));
        }

        public IEnumerable<ObjectId> ObterReferenciasIpiPisCofinsEmUso()
        {
            HashSet<ObjectId> referencias = new HashSet<ObjectId>();
            // Distinct with an empty filter covers all documents; the field name string must match
            // the stored element name, and ObjectId.Empty values are left out.
            foreach (var id in Collection.Distinct<ObjectId>("TributacaoIpiReferencia", Builders<TributacaoFederal>.Filter.Empty).ToList())
            {
                if (!id.Equals(ObjectId.Empty))
                {
                    referencias.Add(id);
                }
            }

            // Example: IPI refs {A, A, Empty} and PIS/COFINS refs {A, B} yield {A, B}, since the
            // HashSet drops the repeated A across both fields.
            foreach (var id in Collection.Distinct<ObjectId>("TributacaoPisCofinsReferencia", Builders<TributacaoFederal>.Filter.Empty).ToList())
            {
                if (!id.Equals(ObjectId.Empty))
                {
                    referencias.Add(id);
                }
            }

            return referencias;
        }
    }
}
