/*
 * Reads account movements and stored account balances from MongoDB to build balances at a date,
 * cumulative month-end balances for a year, per-account movement listings, and grouped totals for
 * a trial balance. Balance queries narrow the movements with a specification, then group them on
 * the server by account, month or code and sum CreditoDebito.Valor. Listing methods load active
 * accounts, companies projected into the Empresa struct and the stored SaldoConta documents, then
 * call ObterMovimentos once per account. ObterMovimentos fetches that account's movements and
 * resolves plan, cost-center and person data in batches through the three injected repositories.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    /// <summary>
    /// Holds no state of its own beyond the three injected read repositories; collections come from
    /// the base class.
    /// </summary>
    public class MovimentoContaRepositoryRead : RepositoryEmpresaRead<MovimentoConta>, IMovimentoContaRepositoryRead
    {
        /// <summary>
        /// Resolves each movement's PlanoContaCodigo into a plan entry through GetByListCodigoUnico
        /// and Obter, and supplies descriptions for balance-sheet items.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        /// <summary>
        /// Same role as the plan repository, but for CentroCustoCodigo.
        /// </summary>
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        /// <summary>
        /// Loads, in a single GetIn call, the persons referenced by statement, payment and receipt
        /// movements.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;

        public MovimentoContaRepositoryRead(IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, IRepositoryRead<Pessoa> pessoaRepositoryRead)
        {
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Obtém o saldo atual. Buscando na coleção SaldoConta.
        /// </summary>
        /// <returns></returns>
        private async Task<IEnumerable<SaldoConta>> ObterSaldoAtual()
        {
            // Obtém o saldo atual do SaldoConta
            var saldos = await GetCollection<SaldoConta>().Find(x => true).ToListAsync();
            // No filter is applied, so this holds every stored balance of every company; callers
            // narrow it in memory.
            return saldos;
        }

        /// <summary>
        /// Obter o saldo atual de todas as contas de todas as empresas.
        /// Será o saldo atual de cada conta.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SaldoConta> ObterSaldo()
        {
            // Obtém o saldo atual do SaldoConta
            var saldos = GetCollection<SaldoConta>().Find(x => true).ToList();
            return saldos;
        }

        /// <summary>
        /// Obtém a soma das movimentações até uma data (incluindo a data + hora)
        /// para a conta informada, de todas as empresas ou apenas da empresa informada.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public SaldoConta ObterSaldoDia(DateTime data, bool consolidado, string idEmpresa, string contaReferencia)
        {
            // When consolidado is true, only the active rule applies and idEmpresa does not
            // restrict the query; otherwise movements must also belong to idEmpresa.
            var specBase = consolidado
                          ? EntitySpecification<MovimentoConta>.Ativo()
                          : EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(idEmpresa);

            // Extends the base spec with the date limit and the account, so the match below covers
            // one account's history up to data.
            var specDataConta =
                specBase.MenorIgualData(data)
                    .PorConta(contaReferencia);

            // The group key is ContaReferencia, so when the spec limits the match to one account
            // there is at most one group; FirstOrDefault yields null when nothing matched.
            var saldo = Collection.Aggregate()
                .Match(specDataConta.SatisfiedBy())
                .Group(movimentoConta => movimentoConta.ContaReferencia,
                        contas => new
                                  {
                                      Valor = contas.Sum(x => x.CreditoDebito.Valor)
                                  })
                .FirstOrDefault();
            // No matching movements gives a balance of 0 rather than null; idEmpresa is parsed and
            // stored even in consolidated mode.
            return new SaldoConta(
                contaReferencia.TryParseReferencia(), // pesquisa por conta
                idEmpresa.TryParseReferencia(),
                saldo?.Valor ?? 0 // soma as movimentações até a data
                );
        }

        /// <summary>
        /// Obtém, para cada conta informada, o saldo acumulado até o último dia
        /// de cada mês do ano base.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SaldoContaFluxoCaixaAnual> ObterSaldosUltimoDiaDeCadaMes(int anoBase, bool consolidado, string idEmpresa, IEnumerable<KeyValuePair<string, string>> contas)
        {
            // Materialized because the accounts are enumerated twice: once for the $in filter and
            // once to build the result.
            var listaConta = contas.ToList();

            // Twelve dates, one for the last calendar day of each month of anoBase, adjusted by
            // ToFinalDia; DaysInMonth gives 29 for February in a leap year.
            var finaisMes = Enumerable.Range(1, 12)
                                      .Select(mes => new DateTime(anoBase, mes, DateTime.DaysInMonth(anoBase, mes)))
                                      .Select(x => x.ToFinalDia())
                                      .ToList();

            // Same company rule as ObterSaldoDia: consolidated ignores idEmpresa.
            var spec = consolidado
                          ? EntitySpecification<MovimentoConta>.Ativo()
                          : EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(idEmpresa);

            // Only the December limit bounds the date, with no lower bound, so movements from
            // earlier years are included; ObjectId.Parse throws if an account key is not a valid
            // ObjectId.
            var filtro =
                Builders<MovimentoConta>.Filter.And(
                    Builders<MovimentoConta>.Filter.Where(spec.MenorIgualData(finaisMes.Last()).SatisfiedBy()),
                    Builders<MovimentoConta>.Filter.In(x => x.ContaReferencia, listaConta.Select(conta => ObjectId.Parse(conta.Key))));

            // Builds a nested $cond from the inside out, starting with 12 as the fallback, so the
            // pipeline assigns each movement the first month whose end is not before its
            // DataHoraCompetencia.
            BsonValue expressaoMes = finaisMes.Count;
            // For i = 10 down to 0 it wraps the expression as "date <= end of month i+1 ? i+1 :
            // inner". A mid-March movement fails the January and February tests and gets 3.
            // Anything after the November end falls through to 12, and anything before the year
            // gets 1.
            for (var i = finaisMes.Count - 2; i >= 0; i--)
                expressaoMes = new BsonDocument("$cond",
                        new BsonArray { new BsonDocument("$lte", new BsonArray { "$DataHoraCompetencia", SerializarDataHoraCompetencia(finaisMes[i]) }), i + 1, expressaoMes });

            // Groups by the pair (account, month) and sums the values; the dictionary key is a
            // Tuple of the ObjectId and the month number, which the loop below looks up.
            var valores = Collection.Aggregate()
                .Match(filtro)
                .Group(new BsonDocument
                                   {
                                       {
                                           "_id", new BsonDocument
                                                  {
                                                      { "Conta", "$ContaReferencia" },
                                                      { "Mes", expressaoMes }
                                                  }
                                           },
                                       { "Valor", new BsonDocument("$sum", "$CreditoDebito.Valor") }
                                   })
                .ToList()
                .ToDictionary(x => Tuple.Create(x["_id"]["Conta"].AsObjectId, x["_id"]["Mes"].ToInt32()), x => ParaDecimal(x["Valor"]));

            // Result order follows the input accounts, and every input account appears even with
            // no movements, in which case all twelve months are 0.
            return listaConta
                       .Select(conta =>
                               {
                                   var key = ObjectId.Parse(conta.Key);
                                   var saldo = SaldoContaFluxoCaixaAnual.Criar();
                                   saldo.ComContaReferencia(conta.Key);
                                   saldo.ComContaDescricao(conta.Value);
                                   decimal valorAnterior = 0;
                                   // finaisMes always has 12 entries, so m runs 1 to 12, matching
                                   // the cases handled by ComValorMes.
                                   for (var m = 1; m <= finaisMes.Count; m++)
                                   {
                                       decimal valor;
                                       // Months with no group keep the running total. Example:
                                       // January sums to 100, February to -30 and March has
                                       // nothing, giving January 100, February 70 and March 70.
                                       // Because January also absorbs all earlier history, each
                                       // value is a closing balance, not a monthly change.
                                       if (valores.TryGetValue(Tuple.Create(key, m), out valor))
                                       {
                                           valorAnterior += valor;
                                       }
                                       ComValorMes(saldo, m, valorAnterior);
                                   }
                                   return saldo;
                               })
                       .ToList();
        }

        /// <summary>
        /// Returns the BSON value the driver would write for this date in DataHoraCompetencia, so
        /// the raw $lte inside the $cond compares like with like.
        /// </summary>
        private static BsonValue SerializarDataHoraCompetencia(DateTime data)
        {
            // Data Hora Competencia deve ser serializada da mesma forma como quando gravada no mongo.
            // Já que é feita uma comparação sem conversão, a queries deve ser feita usando a mesma serialização,
            // pois se for uma data UTC o GMT é alterado, sendo necessário essa serialização em duas etapas
            // para a subquerie embutida consiga comparar a DataHoraCompetencia com esse valor.
            // Não deve ser feito na mão, pois do contrário poderá haver problemas posteriores caso uma outra 
            // forma de serialização seja usada em um próximo deploy.
            var serializer = BsonSerializer.SerializerRegistry.GetSerializer<MovimentoConta>();
            // Rendering a real Lte filter through the registered MovimentoConta serializer applies
            // the same field mapping and date representation as the stored documents.
            var ret = Builders<MovimentoConta>.Filter.Lte(x => x.DataHoraCompetencia, data).Render(serializer, BsonSerializer.SerializerRegistry);
            // Aqui esta pegando o primeiro elemento do filtro renderizado, e então pegando o $lte.
            var serializedDate = ret.GetElement(0).Value["$lte"];
            return serializedDate;
        }

        /// <summary>
        /// The server's $sum can come back as any BSON numeric type; going through double handles
        /// all of them, and a failed parse leaves the result at 0.
        /// </summary>
        private static decimal ParaDecimal(BsonValue valor)
        {
            decimal resultado;
            // ToString and TryParse both use the current culture, so the decimal separator
            // round-trips consistently.
            decimal.TryParse(valor.ToDouble().ToString(), out resultado);
            return resultado;
        }

        /// <summary>
        /// Sets the named monthly property for mes 1 to 12; any other value changes nothing.
        /// </summary>
        private static void ComValorMes(SaldoContaFluxoCaixaAnual saldoContaFluxoCaixaAnual, int mes, decimal valor)
        {
            switch (mes)
            {
                case 1:
                    saldoContaFluxoCaixaAnual.ComValorJaneiro(valor);
                    break;
                case 2:
                    saldoContaFluxoCaixaAnual.ComValorFevereiro(valor);
                    break;
                case 3:
                    saldoContaFluxoCaixaAnual.ComValorMarco(valor);
                    break;
                case 4:
                    saldoContaFluxoCaixaAnual.ComValorAbril(valor);
                    break;
                case 5:
                    saldoContaFluxoCaixaAnual.ComValorMaio(valor);
                    break;
                case 6:
                    saldoContaFluxoCaixaAnual.ComValorJunho(valor);
                    break;
                case 7:
                    saldoContaFluxoCaixaAnual.ComValorJulho(valor);
                    break;
                case 8:
                    saldoContaFluxoCaixaAnual.ComValorAgosto(valor);
                    break;
                case 9:
                    saldoContaFluxoCaixaAnual.ComValorSetembro(valor);
                    break;
                case 10:
                    saldoContaFluxoCaixaAnual.ComValorOutubro(valor);
                    break;
                case 11:
                    saldoContaFluxoCaixaAnual.ComValorNovembro(valor);
                    break;
                case 12:
                    saldoContaFluxoCaixaAnual.ComValorDezembro(valor);
                    break;
            }
        }

        /// <summary>
        /// Lightweight projection of an Emitente's id and name, used only to label movements with
        /// their company name.
        /// </summary>
        internal struct Empresa
        {
            public Empresa(ObjectId id, string nome)
                : this()
            {
                Id = id;
                Nome = nome;
            }

            public ObjectId Id { get; }
            public string Nome { get; }
        }

        /// <summary>
        /// Balances are filtered in memory to this company and become each account's opening value.
        /// Movements are limited to the company and to the inclusive range dataInicial to
        /// dataFinal. ObjectId.Parse throws on an invalid empresaReferencia.
        /// </summary>
        public async Task<IEnumerable<ContaMovimentacao>> ObterSaldo(DateTime dataInicial, DateTime dataFinal, string empresaReferencia)
        {
            var saldosConta = await ObterSaldoAtual();
            // The comparison uses TryParseReferencia, while the Mongo filters below use
            // ObjectId.Parse.
            var saldos = saldosConta.Where(x => x.EmpresaReferencia.Equals(empresaReferencia.TryParseReferencia()));

            var filterMovimentos = Builders<MovimentoConta>.Filter.And(
                                                Builders<MovimentoConta>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(empresaReferencia)),
                                                Builders<MovimentoConta>.Filter.Where(i => i.DataHoraCompetencia >= dataInicial && i.DataHoraCompetencia <= dataFinal));
            var contasMovimentacao = await ObterContasEMovimentos(
                                                Builders<Emitente>.Filter.Eq(x => x.Id, ObjectId.Parse(empresaReferencia)),
                                                filterMovimentos,
                                                saldos);

            return contasMovimentacao;
        }

        /// <summary>
        /// Consolidated form: movements in the date range from any company, names taken from all
        /// active emitentes, and opening values summed across companies.
        /// </summary>
        public async Task<IEnumerable<ContaMovimentacao>> ObterSaldoConsolidado(DateTime dataInicial, DateTime dataFinal)
        {
            var saldosConta = await ObterSaldoAtual();
            // Merges one balance per account across companies with an empty company id. Example:
            // account A with 100 in one company and 50 in another becomes a single A balance of
            // 150.
            var saldos = saldosConta.GroupBy(x => x.ContaReferencia, (conta, listaSaldo) => new SaldoConta(conta, default(ObjectId), listaSaldo.Sum(x => x.Valor))).ToList();

            // Obtém os movimentos
            var contasMovimentacao = await ObterContasEMovimentos(
                                                Builders<Emitente>.Filter.Where(x => x.Ativo),
                                                Builders<MovimentoConta>.Filter.Where(i => i.DataHoraCompetencia >= dataInicial && i.DataHoraCompetencia <= dataFinal),
                                                saldos);
            return contasMovimentacao;
        }

        /// <summary>
        /// Both public ObterSaldo variants funnel through here and differ only in the company
        /// filter, the movement filter and the balances passed in.
        /// </summary>
        private async Task<IEnumerable<ContaMovimentacao>> ObterContasEMovimentos(FilterDefinition<Emitente> filterEmpresa, FilterDefinition<MovimentoConta> filterMovimentos, IEnumerable<SaldoConta> saldos)
        {
            // Obtém todas as contas ativas
            var contasTask = await GetCollection<Domain.Main.Aggregates.FinanceirosAgg.Contas.Conta>().Find(x => x.Ativo)
                                               .ToListAsync();
            var contas = contasTask;
            // Companies are loaded once and shared by every account's ObterMovimentos call, which
            // uses them to name each movement.
            var empresas = GetCollection<Emitente>().Find(filterEmpresa)
                                                    .Project(x => new Empresa(x.Id, x.Nome)).ToList().ToArray();

            // Obtém os movimentos
            return contas.Select(conta =>
                                 {
                                     var filter = Builders<MovimentoConta>.Filter.And(filterMovimentos,
                                                                                      Builders<MovimentoConta>.Filter.Eq(x => x.ContaReferencia, conta.Id));
                                     var movimentos = ObterMovimentos(filter, conta, empresas).OrderBy(x => x.Data);
                                     // The first balance whose account matches becomes the opening
                                     // value, and 0 is used when none matches.
                                     var valorAnterior = saldos.FirstOrDefault(x => x.ContaReferencia == conta.Id)?.Valor ?? 0;

                                     return new ContaMovimentacao(
                                         conta.Id,
                                         conta.Descricao,
                                         valorAnterior,
                                         movimentos);
                                 });
        }

        /// <summary>
        /// Synchronous listing for one company: every active account when contaReferencia is null
        /// or empty, otherwise just that account if it is active. Unlike ObterContasEMovimentos,
        /// the result is materialized here.
        /// </summary>
        public IEnumerable<ContaMovimentacao> ObterContasMovimentacoes(DateTime dataInicial, DateTime dataFinal, string empresaReferencia, string contaReferencia)
        {
            // Obtém todos os saldos
            var listaSaldo = GetCollection<SaldoConta>().Find(x => true).ToList();

            var filterMovimentos = Builders<MovimentoConta>.Filter.And(
                                                Builders<MovimentoConta>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(empresaReferencia)),
                                                Builders<MovimentoConta>.Filter.Where(i => i.DataHoraCompetencia >= dataInicial && i.DataHoraCompetencia <= dataFinal));

            var contas = contaReferencia.IsNullOrEmpty()
                            ? GetCollection<Domain.Main.Aggregates.FinanceirosAgg.Contas.Conta>().Find(x => x.Ativo).ToList()
                            : GetCollection<Domain.Main.Aggregates.FinanceirosAgg.Contas.Conta>().Find(x => x.Ativo && x.Id.Equals(contaReferencia.TryParseReferencia())).ToList();

            var filterEmpresa = Builders<Emitente>.Filter.Eq(x => x.Id, ObjectId.Parse(empresaReferencia));

            var empresas = GetCollection<Emitente>().Find(filterEmpresa)
                                                    .Project(x => new Empresa(x.Id, x.Nome)).ToList().ToArray();

            return contas.Select<Domain.Main.Aggregates.FinanceirosAgg.Contas.Conta, ContaMovimentacao>(conta =>
                     {
                         var filter = Builders<MovimentoConta>.Filter.And(filterMovimentos,
                                                                            Builders<MovimentoConta>.Filter.Eq(x => x.ContaReferencia, conta.Id));

                         var movimentos = ObterMovimentos(filter, conta, empresas).OrderBy(x => x.Data);

                         // Takes the first stored balance for the account, without checking the
                         // company.
                         var valorAnterior = listaSaldo.FirstOrDefault(x => x.ContaReferencia == conta.Id)?.Valor ?? 0;
                         return new ContaMovimentacao(
                             conta.Id,
                             conta.Descricao,
                             valorAnterior,
                             movimentos);
                     })
                     .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Queries the movements and re-checks the account in memory, sorting them by competence
        /// date. It then collects the distinct plan codes, cost-center codes and person references,
        /// so each repository is queried once per account rather than once per movement.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentos(FilterDefinition<MovimentoConta> filter, Domain.Main.Aggregates.FinanceirosAgg.Contas.Conta conta, params Empresa[] empresas)
        {
            // Obtém o movimento da conta
            var movimentos = GetCollection<MovimentoConta>()
                                    .Find(filter)
                                    .ToList()
                                    .Where(x => x.ContaReferencia.Equals(conta.Id))
                                    .OrderBy(x => x.DataHoraCompetencia)
                                    .ToListEmptyWhenNull();

            var codigosUnicosPlanoContas = movimentos.Select(x => x.PlanoContaCodigo).Distinct().ToListEmptyWhenNull();
            var codigosUnicosCentroCusto = movimentos.Select(x => x.CentroCustoCodigo).Distinct().ToListEmptyWhenNull();

            var planosConta = _planoContaRepositoryRead.GetByListCodigoUnico(codigosUnicosPlanoContas).ToListEmptyWhenNull();
            var centrosCusto = _centroCustoRepositoryRead.GetByListCodigoUnico(codigosUnicosCentroCusto).ToListEmptyWhenNull();

            // Only LancamentoExtrato, LancamentoPagamento and LancamentoRecebimento carry
            // PessoaReferencia here; the three lists are concatenated and de-duplicated.
            var referenciasPessoas = movimentos.OfType<LancamentoExtrato>().Select(x => x.PessoaReferencia).ToListEmptyWhenNull()
                                     .Concat(movimentos.OfType<LancamentoPagamento>().Select(x => x.PessoaReferencia).ToListEmptyWhenNull())
                                     .Concat(movimentos.OfType<LancamentoRecebimento>().Select(x => x.PessoaReferencia).ToListEmptyWhenNull())
                                     .Distinct().ToList().ToListEmptyWhenNull();

            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, referenciasPessoas).ToListEmptyWhenNull();

            return movimentos.Select(movimento =>
                                     {
                                         // Empresa is a struct, so when no company matches,
                                         // FirstOrDefault returns the default value and the name
                                         // is null instead of throwing.
                                         var nomeEmpresa = empresas.FirstOrDefault(x => x.Id.Equals(movimento.EmpresaReferencia)).Nome;
                                         // Plan and cost center come from the first tree whose
                                         // CodigosUnico contains the code. The manual flag covers
                                         // both manual types, and the reversal flag is true for
                                         // IsEstorno on person-species movements or for
                                         // LancamentoManualEstorno. The origin reference is filled
                                         // only for manual reversals and is otherwise an empty
                                         // string.
                                         return new Movimento(
                                                movimento.Id,
                                                movimento.DataHoraCompetencia,
                                                movimento.Historico,
                                                movimento.Descricao,
                                                movimento.CreditoDebito,
                                                nomeEmpresa,
                                                conta.Descricao,
                                                planosConta?.FirstOrDefault(a => a.CodigosUnico.Contains(movimento.PlanoContaCodigo))?.Obter(movimento.PlanoContaCodigo),
                                                centrosCusto?.FirstOrDefault(a => a.CodigosUnico.Contains(movimento.CentroCustoCodigo))?.Obter(movimento.CentroCustoCodigo),
                                                movimento.Is<LancamentoManual>() || movimento.Is<LancamentoManualEstorno>(),
                                                pessoas.FirstOrDefault(x => x.Id == movimento.To<IMovimentoContaPessoaEspecie>()?.PessoaReferencia),
                                                movimento.To<IMovimentoContaPessoaEspecie>()?.Especie,
                                                movimento.Documento,
                                                (movimento.To<IMovimentoContaPessoaEspecie>()?.IsEstorno ?? false) || movimento.Is<LancamentoManualEstorno>(),
                                                movimento.To<LancamentoManualEstorno>()?.ReferenciaLancamentoOrigem.ToStringEmptyWhenDefault() ?? string.Empty,
                                                movimento.Conciliado,
                                                movimento.HistoricosToText);
                                     })
                             .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Builds trial-balance groups with their per-item breakdown. The groups come from
        /// fieldCodigoUnico; the breakdown assigns each movement a grouping code (cost center when
        /// isPlanoConta, otherwise plan) and an item code (the other one). For the two to join,
        /// fieldCodigoUnico must select the same code as the grouping side.
        /// </summary>
        public IEnumerable<BalanceteItemBase> ObterItensBalancete(ISpecification<MovimentoConta> filter, Expression<Func<MovimentoConta, string>> fieldCodigoUnico, bool isPlanoConta)
        {
            var aggregation = Collection.Aggregate()
                .Match(filter.SatisfiedBy());
                         
            // Server-side totals per group; a second pipeline below runs on the same match to
            // fetch individual movements.
            var resAgrupamentos = aggregation.Group(fieldCodigoUnico, contas => new
            {
                CodigoUnico = contas.Key,
                Valor = contas.Sum(x => x.CreditoDebito.Valor)
            })
            .ToList();
            
            // Only the two codes and the value are projected; the item and grouping roles are then
            // assigned in memory from isPlanoConta.
            var resMovimentos = aggregation.Project(x => new
                                                         {
                                                             x.PlanoContaCodigo,
                                                             x.CentroCustoCodigo,
                                                             x.CreditoDebito.Valor
                                                         })
                                           .ToList()
                                           .Select(x => new 
                                                        {
                                                            CodigoItem = isPlanoConta ? x.PlanoContaCodigo : x.CentroCustoCodigo,
                                                            CodigoAgrupamento = isPlanoConta ? x.CentroCustoCodigo : x.PlanoContaCodigo,
                                                            x.Valor
                                                        })
                                           .ToList();

            var codigosItens = resMovimentos.Select(x => x.CodigoItem).Distinct().ToList();

            var descricoes = isPlanoConta
                                 ? ObterDescricoes(_centroCustoRepositoryRead.GetByListCodigoUnico(codigosItens))
                                 : ObterDescricoes(_planoContaRepositoryRead.GetByListCodigoUnico(codigosItens));

            // Movements with no grouping code are dropped, and the lookup returns an empty
            // sequence for any group without matching movements, including a group whose own code
            // is null.
            var movimentosPorAgrupamento = resMovimentos.Where(x => x.CodigoAgrupamento != null).ToLookup(x => x.CodigoAgrupamento);
            return resAgrupamentos.Select(agrupamento =>
                                   {
                                       // Items are summed per item code within the group. Example:
                                       // a group totalling 300 from movements I1 100, I1 50 and I2
                                       // 150 yields items I1 150 and I2 150.
                                       var itensAgrupamento = movimentosPorAgrupamento[agrupamento.CodigoUnico]
                                                                  .GroupBy(x => x.CodigoItem)
                                                                  .Select(y => ItemAgrupamento.Criar()
                                                                                      .ComCodigoUnico(y.Key)
                                                                                      .ComDescricao((y.Key != null && descricoes.ContainsKey(y.Key)) ? descricoes[y.Key] : null)
                                                                                      .ComValor(y.Sum(b => b.Valor)))
                                                                  .ToList();
                                       return new BalanceteItemBase(agrupamento.Valor, agrupamento.CodigoUnico, itensAgrupamento);
                                   })
                              .ToList();
        }

        /// <summary>
        /// Flattens each tree through Obter() into a code-to-description map; entries with a null
        /// code are skipped, and the first description seen for a code wins.
        /// </summary>
        private static Dictionary<string, string> ObterDescricoes<T>(IEnumerable<T> registros) where T : EntityTree<T>
        {
            Dictionary<string, string> descricoes = new Dictionary<string, string>();
            foreach (var registro in registros)
                foreach (var item in registro.Obter())
                    if (item.CodigoUnico != null && !descricoes.ContainsKey(item.CodigoUnico))
                        descricoes.Add(item.CodigoUnico, item.Descricao);
            return descricoes;
        }

        /// <summary>
        /// Same grouping and totals as ObterItensBalancete, but each group gets an empty breakdown
        /// and no descriptions are looked up.
        /// </summary>
        public IEnumerable<BalanceteItemBase> ObterValoresBalancete(ISpecification<MovimentoConta> filter, Expression<Func<MovimentoConta, string>> fieldCodigoUnico)
        {
            var aggregation = Collection.Aggregate()
                .Match(filter.SatisfiedBy());

            var resAgrupamentos = aggregation.Group(fieldCodigoUnico, contas => new
            {
                CodigoUnico = contas.Key,
                Valor = contas.Sum(x => x.CreditoDebito.Valor)
            })            
            .ToList();

            return resAgrupamentos
                    .Select(x => new BalanceteItemBase(
                                                       x.Valor,
                                                       x.CodigoUnico, 
                                                       Enumerable.Empty<IItemAgrupamento>()))
                    .ToList();
        }
    }
}
