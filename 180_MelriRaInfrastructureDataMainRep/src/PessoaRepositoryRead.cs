/*
 * Reads people from the MongoDB person collection, either filling each result with related records
 * or turning them into report rows. FindOne and both Find overloads send their results through
 * Preencher. Preencher batch-loads price tables, sellers, payment forms, credit and cashback items
 * and carriers, then hands them to each person's Setar methods. The other public methods build
 * report DTOs: document numbers, birthdays on a day or in a period, people by segmentation month,
 * and overdue clients. GetFilter widens the base text search with a prefix regex on
 * InformacoesPesquisa.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Linq;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Domain.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class PessoaRepositoryRead : RepositoryRead<Pessoa>, IPessoaRepositoryRead
    {
        #region ObterDocumentos

        /// <summary>
        /// Cpf values come first, then Cnpj values. Each list is distinct only within its own
        /// field, so a value stored under both fields appears twice.
        /// </summary>
        public IEnumerable<string> ObterDocumentos()
        {
            var retorno = new List<string>();

            retorno.AddRange(ObterDocumentos("Cpf"));
            retorno.AddRange(ObterDocumentos("Cnpj"));

            return retorno;
        }

        private IEnumerable<string> ObterDocumentos(string documento)
        {
            // The empty BsonDocument is a match-all filter, so the distinct runs over the whole
            // collection.
            var documentos = Collection.Distinct<string>(documento, new BsonDocument())
                                       .ToList();
            return documentos;
        }

        #endregion

        #region FindOne

        public override Pessoa FindOne(ISpecification<Pessoa> specification)
        {
            var retorno = Collection
                .FindSync(specification.SatisfiedBy())
                .FirstOrDefault();

            // The single result, possibly null, goes through Preencher as a one-element array so
            // that it is filled the same way as list results.
            return Preencher(retorno).FirstOrDefault();
        }

        #endregion

        public override async Task<IPage<Pessoa>> Find(ISpecification<Pessoa> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue,
            SortType pSort = SortType.Ascending, System.Linq.Expressions.Expression<Func<Pessoa, Object>> pOrderBy = null)
        {
            // The base class pages and filters the results. Only the page number, the size and the
            // filled list are passed to the new Page built below.
            var find = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            var retorno = new Page<Pessoa>(pagina, tamanho, Preencher(find.Lista.ToArray()));

            return retorno;
        }

        #region Preenchimentos

        /// <summary>
        /// Runs six queries, each an $in over IDs collected from all the given people, so the
        /// number of round trips does not grow with the number of people. The returned Select is
        /// lazy: the Setar calls run when the caller enumerates it, and run again on each further
        /// enumeration.
        /// </summary>
        private IEnumerable<Pessoa> Preencher(params Pessoa[] pessoas)
        {
            // Returning early when every element passes IsNull skips all six lookups.
            if (pessoas.All(x => x.IsNull()))
                return Enumerable.Empty<Pessoa>();

            var tabelasPreco = GetCollection<Domain.Main.Aggregates.CadastrosAgg.TabelasPreco.TabelaPreco>()
                .Find(Builders<Domain.Main.Aggregates.CadastrosAgg.TabelasPreco.TabelaPreco>.Filter.In(x => x.Id,
                        pessoas.Select(x => x.Cliente?.TabelaPrecoReferencia)))
                .ToList();

            // Sellers are Pessoa documents in this same collection, matched by
            // Cliente.VendedorReferencia. A person with no Cliente contributes a null to the $in
            // list.
            var vendedores = Collection
                .Find(Builders<Pessoa>.Filter
                    .In(x => x.Id, pessoas.Select(x => x.Cliente?.VendedorReferencia)))
                .ToList();

            // Client and supplier payment-form references are merged into one lookup, and Union
            // removes repeated IDs.
            var formasPagamento = GetCollection<Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento.FormaPagamento>()
                .Find(Builders<Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento.FormaPagamento>.Filter
                .In(x => x.Id, pessoas.Select(x => x.Cliente?.FormaPagamentoReferencia)
                .Union(pessoas.Select(x => x.Fornecedor?.FormaPagamentoReferencia))))
                .ToList();

            // Credit and debit items point back at the person, so this filter matches on their
            // PessoaReferencia rather than on their own Id.
            var itensCredito = GetCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente.ItemCreditoDebitoCliente>()
                .Find(Builders<Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente.ItemCreditoDebitoCliente>.Filter
                .In(x => x.PessoaReferencia, pessoas.Select(p => p.Id)))
                .ToList();

            var itensCreditoCashback = GetCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback.ItemCreditoDebitoCashback>()
                .Find(Builders<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback.ItemCreditoDebitoCashback>.Filter
                .In(x => x.PessoaReferencia, pessoas.Select(p => p.Id)))
                .ToList();

            // Carriers are also read from the person collection, using
            // Cliente.TransportadoraReferencia.
            var transporadoras = Collection
                .Find(Builders<Pessoa>.Filter
                    .In(x => x.Id, pessoas.Select(x => x.Cliente?.TransportadoraReferencia)))
                .ToList();

            // Every person receives the full lists. Picking the entries that belong to that person
            // is left to the Setar methods.
            return pessoas.Select(x => x.SetarTabelaPreco(tabelasPreco)
                                        .SetarVendedor(vendedores)
                                        .SetarFormaPagamento(formasPagamento)
                                        .SetarItensCreditoDebito(itensCredito)
                                        .SetarItensCreditoDebitoCashback(itensCreditoCashback)
                                        .SetarTransportadora(transporadoras));
        }

        #endregion

        public override IEnumerable<Pessoa> Find(ISpecification<Pessoa> specification)
        {
            // The synchronous overload fills its results in the same way as the paged one.
            var retorno = base.Find(specification);
            return Preencher(retorno.ToArray());
        }

        #region Aniversariantes

        /// <summary>
        /// Only Fisica documents are read. For tipoPessoa, Cliente keeps people with a Cliente role
        /// and Colaborador keeps those with a Vendedor or Tecnico role. Any other value keeps
        /// people with any of these three roles.
        /// </summary>
        public IEnumerable<AniversarianteDto> ObterAniversariantesDoDia(DateTime data, int tipoPessoa)
        {
            IQueryable<Fisica> queryPessoas;
            switch (tipoPessoa)
            {
                case (int)TipoPessoaAniversariante.Cliente:
                    queryPessoas = Collection.AsQueryable()
                                             .OfType<Fisica>()
                                             .Where(fisica => fisica.Cliente != null);
                    break;
                case (int)TipoPessoaAniversariante.Colaborador:
                    queryPessoas = Collection.AsQueryable()
                                             .OfType<Fisica>()
                                             .Where(fisica => fisica.Vendedor != null
                                             || fisica.Tecnico != null);
                    break;
                default:
                    queryPessoas = Collection.AsQueryable()
                                             .OfType<Fisica>()
                                             .Where(fisica => fisica.Cliente != null
                                             || fisica.Vendedor != null
                                             || fisica.Tecnico != null);
                    break;
            }

            // The stored day and month are compared with data, and the year is ignored. For
            // example, data = 15 March matches every active person whose DiaNascimento is 15 and
            // MesNascimento is 3. Null and DateTime.MinValue birth dates are excluded.
            var pessoas = queryPessoas.Where(pessoa => pessoa.DataNascimento != null
                                                     && pessoa.DataNascimento > DateTime.MinValue
                                                     && pessoa.DiaNascimento == data.Day
                                                     && pessoa.MesNascimento == data.Month
                                                     && pessoa.Ativo);

            // Enumerating pessoas.Select(x => x.Id) here runs the person query against the server.
            // The ToList below runs it a second time.
            var parcelas = GetCollection<ParcelaRecebimento>()
                .Find(Builders<ParcelaRecebimento>.Filter
                    .In(recebimento => recebimento.PessoaReferencia, pessoas.Select(x => x.Id)))
                .ToList();

            // ValorAtrasado adds up the person's installments that have no Situacao, or that are
            // EmAberto and fall due before today. For example, an open installment of 100 due
            // yesterday, an open one of 50 due tomorrow and one of 30 with no Situacao give 130.
            return pessoas.ToList().Select(fisica => new AniversarianteDto
            {
                PessoaReferencia = fisica.Id.ToStringEmptyWhenDefault(),
                Email = fisica.Carteira?.EmailPrincipal?.Endereco,
                Nome = fisica.Nome,
                DataNascimento = fisica.DataNascimento ?? DateTime.MinValue,
                Celular = fisica.Carteira?.Celulares?.FirstOrDefault()?.Numero,
                WhatsApp = fisica.Carteira?.TelefoneWhatsApp?.Numero,
                Telefone = fisica.Carteira?.TelefonePrincipal?.Numero,
                UltimaVenda = fisica.Cliente?.DataUltimaVenda,
                ValorAtrasado = parcelas
                .Where(x => x.PessoaReferencia.Equals(fisica.Id) && (x.Situacao == null ||
                                                                            (x.Situacao.Codigo == (int)Situacao.EmAberto &&
                                                                             x.Vencimento < DateTime.Today)))
                .Sum(x => x.Valor),
            })
                .ToList();
        }

        /// <summary>
        /// Uses the same role filter as ObterAniversariantesDoDia, but matches a date range built
        /// by PeriodoAniversario instead of a single day.
        /// </summary>
        public IEnumerable<AniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, int tipoPessoa, int ordenacao)
        {
            IQueryable<Fisica> queryPessoas;
            switch (tipoPessoa)
            {
                case (int)TipoPessoaAniversariante.Cliente:
                    queryPessoas = Collection.AsQueryable()
                                             .OfType<Fisica>()
                                             .Where(fisica => fisica.Cliente != null);
                    break;
                case (int)TipoPessoaAniversariante.Colaborador:
                    queryPessoas = Collection.AsQueryable()
                                             .OfType<Fisica>()
                                             .Where(fisica => fisica.Vendedor != null
                                             || fisica.Tecnico != null);
                    break;
                default:
                    queryPessoas = Collection.AsQueryable()
                                             .OfType<Fisica>()
                                             .Where(fisica => fisica.Cliente != null
                                             || fisica.Vendedor != null
                                             || fisica.Tecnico != null);
                    break;
            }

            var periodo = PeriodoAniversario.Criar(dataInicial, dataFinal);

            // The months of the period become a list of nullable ints, which the server-side
            // Contains below compares with MesNascimento.
            var meses = periodo.Meses.Select(mes => (int?)mes).ToList();

            // The month filter runs on the server as a coarse cut. The exact day range is then
            // checked in memory with periodo.Contem, after ToList.
            var aniversariantes = queryPessoas.Where(pessoa => pessoa.DataNascimento != null
                                                     && pessoa.DataNascimento > DateTime.MinValue
                                                     && meses.Contains(pessoa.MesNascimento)
                                                     && pessoa.Ativo)
                                         .ToList()
                                         .Where(fisica => periodo.Contem(fisica.DataNascimento ?? DateTime.MinValue))
                                         .ToList();

            // The ID list comes from the people already loaded in memory, so the driver sends it
            // as a fixed set of values in the filter.
            var parcelas = GetCollection<ParcelaRecebimento>()
                .Find(recebimento => aniversariantes.Select(x => x.Id).Contains(recebimento.PessoaReferencia))
                .ToList();

            var retorno = aniversariantes.Select(fisica => new AniversarianteDto
            {
                PessoaReferencia = fisica.Id.ToStringEmptyWhenDefault(),
                Email = fisica.Carteira?.EmailPrincipal?.Endereco,
                Nome = fisica.Nome,
                DataNascimento = fisica.DataNascimento ?? DateTime.MinValue,
                Celular = fisica.Carteira?.Celulares?.FirstOrDefault()?.Numero,
                WhatsApp = fisica.Carteira?.TelefoneWhatsApp?.Numero,
                Telefone = fisica.Carteira?.TelefonePrincipal?.Numero,
                UltimaVenda = fisica.Cliente?.DataUltimaVenda,
                ValorAtrasado = parcelas
                .Where(x => x.PessoaReferencia.Equals(fisica.Id) && (x.Situacao == null ||
                                                                            (x.Situacao.Codigo == (int)Situacao.EmAberto &&
                                                                             x.Vencimento < DateTime.Today)))
                .Sum(x => x.Valor),
            })
                .ToList();

            // PorNome sorts alphabetically. Any other value sorts by periodo.Posicao of the birth
            // date, an ordering that PeriodoAniversario defines.
            return ordenacao == (int)Ordenacao.PorNome
                ? retorno.OrderBy(x => x.Nome).ToList()
                : retorno.OrderBy(x => periodo.Posicao(x.DataNascimento)).ToList();
        }

        #endregion

        /// <summary>
        /// mes = 0 returns every active person, whether or not they have a segmentation. Otherwise
        /// only people whose Segmentacao.Mes equals mes and whose Segmentacao.Data is set are kept.
        /// Unlike the birthday queries, this one is not limited to Fisica.
        /// </summary>
        public IEnumerable<PessoaMalaDiretaDto> ObterPessoaPorMesSegmentacao(int mes, int ordenacao)
        {
            IQueryable<Pessoa> queryPessoas;
            if (mes == 0)
            {
                queryPessoas =
                    Collection
                        .AsQueryable()
                        .Where(pessoa => pessoa.Ativo);
            }
            else
            {
                queryPessoas = Collection
                    .AsQueryable()
                    .Where(pessoa => pessoa.Segmentacao.Data > DateTime.MinValue
                                                                && pessoa.Segmentacao.Mes == mes
                                                                && pessoa.Ativo);
            }

            // When a person has no Segmentacao, Data falls back to DateTime.MinValue and the type
            // fields resolve to the helpers' defaults.
            var aniversariantes = queryPessoas
                .ToList()
                .Select(pessoa => new PessoaMalaDiretaDto()
                {
                    PessoaReferencia = pessoa.Id.ToStringEmptyWhenDefault(),
                    Email = pessoa.Carteira?.EmailPrincipal?.Endereco,
                    Nome = pessoa.Nome,
                    Data = pessoa.Segmentacao?.Data ?? DateTime.MinValue,
                    WhatsApp = pessoa.Carteira?.TelefoneWhatsApp?.Numero,
                    Celular = pessoa.Carteira?.Celulares?.FirstOrDefault()?.Numero,
                    Telefone = pessoa.Carteira?.TelefonePrincipal?.Numero,
                    UltimaVenda = pessoa.Cliente?.DataUltimaVenda,
                    IdTipoSegmentacao = pessoa.Segmentacao?.Tipo?.Id.ToStringEmptyWhenDefault(),
                    DescricaoTipoSegmentacao = pessoa.Segmentacao?.Tipo?.Descricao.ToStringEmptyWhenNull()
                })
                .ToList();

            // The non-name ordering uses only the day of the month of Data. For example, the 3rd
            // sorts before the 20th whatever the month, and a MinValue date counts as day 1.
            return ordenacao == (int)Ordenacao.PorNome ? aniversariantes.OrderBy(x => x.Nome).ToList() : aniversariantes.OrderBy(x => x.Data.Day).ToList();
        }

        #region ObterClientesInadimplentes

        public IEnumerable<ClienteInadimplenteDto> ObterClientesInadimplentes(int numeroRegistros)
        {
            // Overdue means active, EmAberto, and due strictly before today. An installment due
            // today is not counted.
            var recebimentosEmAtraso = GetCollection<ParcelaRecebimento>()
                .Find(Builders<ParcelaRecebimento>.Filter
                    .Where(x => x.Ativo) &
                    Builders<ParcelaRecebimento>.Filter
                        .Eq(x => x.Situacao.Codigo, (int)Situacao.EmAberto) &
                    Builders<ParcelaRecebimento>.Filter
                        .Lt(x => x.Vencimento, DateTime.Today))
                .ToList();

            // A person with several overdue installments appears here more than once. The $in
            // filter below still returns that person only once.
            var pessoasInad = recebimentosEmAtraso.Select(parcela => parcela.PessoaReferencia);

            var pessoas = Collection.Find(Builders<Pessoa>.Filter
                .In(x => x.Id, pessoasInad)).ToList();

            // Each group becomes one row whose ValorAtrasado is the sum of that person's overdue
            // installments. If the person document is not found, the text fields become empty
            // strings and UltimaVenda becomes DateTime.MinValue.
            var agrupamento = recebimentosEmAtraso.GroupBy(parcelaRecebimento => parcelaRecebimento.PessoaReferencia)
                .Select(grouping => new ClienteInadimplenteDto
                {
                    Nome = pessoas.FirstOrDefault(x => x.Id.Equals(grouping.Key))?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                    Celular = pessoas.FirstOrDefault(x => x.Id.Equals(grouping.Key))?.Carteira?.Celulares?.FirstOrDefault()?.Numero ?? string.Empty,
                    Telefone = pessoas.FirstOrDefault(x => x.Id.Equals(grouping.Key))?.Carteira?.TelefonePrincipal?.Numero ?? string.Empty,
                    UltimaVenda = pessoas.FirstOrDefault(x => x.Id.Equals(grouping.Key))?.Cliente?.DataUltimaVenda ?? DateTime.MinValue,
                    ValorAtrasado = grouping.Sum(x => x.Valor),
                    Email = pessoas.FirstOrDefault(x => x.Id.Equals(grouping.Key))?.Carteira?.EmailPrincipal?.Endereco ?? string.Empty,
                });

            // A count of zero or less returns every group in grouping order. Otherwise the largest
            // debts come first, so with A owing 200 + 300 = 500 and B owing 400, numeroRegistros =
            // 1 returns only A.
            return numeroRegistros <= 0 ? agrupamento.ToList()
                : agrupamento.OrderByDescending(x => x.ValorAtrasado).Take(numeroRegistros).ToList();
        }

        #endregion

        protected override FilterDefinition<Pessoa> GetFilter(ISpecification<Pessoa> specification, string informacao)
        {
            // The base filter is kept as one side of the OR, so anything it already matches is
            // still returned.
            var filterInformacoesPesquisa = base.GetFilter(specification, informacao);

            // informacao must not be null because ToLower is called on it. It is lowercased and
            // escaped so that regex symbols match literally, and "^" anchors it as a prefix. For
            // example, "Ana.S" becomes "^ana\.s.*".
            var filtro = Builders<Pessoa>.Filter.Regex(pessoa => pessoa.InformacoesPesquisa, new BsonRegularExpression("^" + Regex.Escape(informacao.ToLower()) + ".*"));
            // The prefix match applies only together with the specification, so the regex cannot
            // bring in people that the specification excludes.
            var filtroComNomeCompleto =
                Builders<Pessoa>.Filter.And(filtro, (FilterDefinition<Pessoa>)specification.SatisfiedBy());

            return Builders<Pessoa>.Filter.Or(filterInformacoesPesquisa, filtroComNomeCompleto);
        }
    }


}
