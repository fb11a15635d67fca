/*
 * Reads RomaneioCarga records and attaches each one's carrier person before returning them. Both
 * Find overloads run the inherited query first, then pass the results to Preencher, which loads
 * every referenced person in one batch and gives that batch to each romaneio.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using System;
using System.Linq.Expressions;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class RomaneioCargaRepositoryRead : RepositoryRead<RomaneioCarga>, IRomaneioCargaRepositoryRead
    {
        /// <summary>
        /// Person reader that Preencher uses to load the carriers.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public RomaneioCargaRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }


        public override async Task<IPage<RomaneioCarga>> Find(ISpecification<RomaneioCarga> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, Expression<Func<RomaneioCarga, object>> pOrderBy = null)
        {
            var resultado = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            // Only the returned page's list is filled.
            Preencher(resultado.Lista);
            return resultado;
        }
        public override IEnumerable<RomaneioCarga> Find(ISpecification<RomaneioCarga> specification)
        {
            var result = base.Find(specification);

            Preencher(result);

            return result;
        }

        private void Preencher(IEnumerable<RomaneioCarga> romaneios)
        {
            // The TransportadoraReferencia values of all romaneios go into a single GetIn call
            // matched on Id, so a page of 20 romaneios costs one person query rather than 20.
            var transportadoras = _pessoaRepositoryRead.GetIn(x => x.Id, romaneios.Select(x => x.TransportadoraReferencia));
            foreach (var romaneio in romaneios)
            {
                // Each romaneio receives the whole batch; PreencherPessoa picks out its own match.
                romaneio.PreencherPessoa(transportadoras);
            }
        }
    }
}
