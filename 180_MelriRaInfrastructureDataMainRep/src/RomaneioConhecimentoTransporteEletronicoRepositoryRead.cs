/*
 * Reads transport-document manifests and fills in the carrier person each one references after
 * every query. Both Find overloads run the base query first and then pass its results to
 * Preencher, which loads all referenced people in one batch and hands that list to each manifest.
 * The paged overload fills only the manifests on the returned page.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;

    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Data.Core;
    using MelriRa.Infrastructure.Data.Core.Interfaces;

    using MongoDB.Driver;

    public class RomaneioConhecimentoTransporteEletronicoRepositoryRead : RepositoryRead<RomaneioConhecimentoTransporteEletronico>, IRomaneioConhecimentoTransporteEletronicoRepositoryRead
    {
        /// <summary>
        /// Used only by Preencher to load the people the manifests point to.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public RomaneioConhecimentoTransporteEletronicoRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public override async Task<IPage<RomaneioConhecimentoTransporteEletronico>> Find(
            ISpecification<RomaneioConhecimentoTransporteEletronico> specification,
            string informacao,
            short pagina = 1,
            int tamanho = int.MaxValue,
            SortType pSort = SortType.Ascending,
            Expression<System.Func<RomaneioConhecimentoTransporteEletronico, object>> pOrderBy = null)
        {
            // The base query does the filtering, paging and sorting, and only the manifests on the
            // returned page are filled in.
            var page = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            Preencher(page.Lista);

            return page;
        }

        public override IEnumerable<RomaneioConhecimentoTransporteEletronico> Find(ISpecification<RomaneioConhecimentoTransporteEletronico> specification)
        {
            // Overrides the unpaged query so its results get the same person fill-in as the paged
            // one.
            var lista = base.Find(specification);

            Preencher(lista);

            return lista;
        }

        private void Preencher(IEnumerable<RomaneioConhecimentoTransporteEletronico> romaneios)
        {
            // A single GetIn call matches Id against every manifest's TransportadoraReferencia, so
            // the carriers are fetched in one query rather than one per manifest.
            var listaPessoa = _pessoaRepositoryRead.GetIn(x => x.Id, romaneios.Select(x => x.TransportadoraReferencia));

            //Preenche os romaneios com as pessoas
            foreach (var romaneioConhecimentoTransporteEletronico in romaneios)
            {
                // Each manifest gets the whole batch and picks out its own carrier, so the lookup
                // logic lives in the entity.
                romaneioConhecimentoTransporteEletronico.PreencherPessoa(listaPessoa);
            }
        }
    }
}
