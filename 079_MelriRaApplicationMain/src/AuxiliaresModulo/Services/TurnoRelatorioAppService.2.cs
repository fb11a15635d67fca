/*
 * Assembles the reconciliation report for one shift in a single large method of the partial
 * TurnoRelatorioAppService. It loads the shift and reads the shift launches of the shift's user
 * between opening and closing, or up to now while the shift is open. From those launches it
 * fetches the linked movements, receivable and payable parcels and abastecimentos through the read
 * repositories. Most report sections are computed independently from these collections; the
 * per-especie balance is built first from financial launches and then adjusted by supplies and
 * then by withdrawals, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class TurnoRelatorioAppService : ITurnoRelatorioAppService
    {
        /// <summary>
        /// Takes the shift id as a string; ObjectId.Parse throws if it is not a valid ObjectId.
        /// Several DTO properties are filled from differently named locals: Suprimentos from
        /// recebimentos, Recebimentos from quitacoes, Movimentacoes from suprimentos and
        /// EspeciesRecebimento from especiesPagar. Check the return block before renaming any of
        /// them. ObterValorInformadoNoTurno and PreencherEspecieRecebimentoSemMovimentacao are
        /// members of this partial class declared elsewhere.
        /// </summary>
        public ConferenciaTurnoDto ObterConferenciaTurno(string turnoReferencia)
        {
            // The code below dereferences turno, TurnoAbertura and UsuarioReferencia directly, so
            // the id must resolve to a shift with an opening record.
            var turno = _turnoRepositoryRead.GetById(ObjectId.Parse(turnoReferencia));
            // An open shift has no closing record, so the window for launches, calibrations and
            // abastecimentos runs up to the current time. The report of an open shift therefore
            // changes between calls.
            var dataHoraLimite = turno.TurnoFechamento?.DataHora ?? DateTime.Now;

            // Launches are selected through the user and date-range specifications. ToList
            // materialises them because this list is filtered many times below.
            var turnoLancamentos = _turnoLancamentoRepositoryRead.Find(
                TurnoLancamentoSpecification.PorDataInicialDataFinal(
                    TurnoLancamentoSpecification.PorUsuario(turno.UsuarioReferencia),
                    turno.TurnoAbertura.DataHora,
                    dataHoraLimite)).ToList();

            // Despite its name, this becomes the Movimentacoes section: non-cancelled
            // TurnoMovimentacao launches grouped by the description of their movement type. Within
            // a group, launches sharing an OrigemReferencia count once, using the first one's
            // Valor. For example, two launches of 50 for the same origin plus one of 30 for
            // another origin give 80.
            var suprimentos = HelperIEnumerable.ToListEmptyWhenNull(
                turnoLancamentos
                    .Where(x => x.Is<TurnoMovimentacao>())
                    .Where(x => !x.Cancelado)
                    .GroupBy(x => (HelperEnum.RetornarDescricao(((TurnoMovimentacao)x).TipoMovimentacao)))
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = HelperEnum.RetornarDescricao(g.First().To<TurnoMovimentacao>().TipoMovimentacao),
                        ValorCalculado = g.GroupBy(i => i.To<TurnoMovimentacao>().OrigemReferencia)
                            .Select(grp => grp.First().Valor).Sum(),
                    }));

            // Origins of the non-cancelled movement launches, used to load the movement documents
            // themselves.
            var idOrigemMovimentacao = turnoLancamentos
                .Where(x => x.Is<TurnoMovimentacao>())
                .Where(x => !x.Cancelado).Select(x => x.OrigemReferencia);
            // movimentacoes feeds the convenio, fuel, discount, term-sale, digital-wallet and sold
            // and bought item sections further down.
            var movimentacoes = HelperIEnumerable.ToListEmptyWhenNull(_movimentacaoRepositoryRead.GetIn(x => x.Id,
                idOrigemMovimentacao));

            // Returned as Suprimentos: active TurnoSuprimento launches grouped by especie
            // description and observation together. The same especie with two different
            // observations therefore yields two rows, each with the same ValorInformado looked up
            // by especie. These rows are later added into the matching especie balance.
            var recebimentos = HelperIEnumerable.ToListEmptyWhenNull(
                turnoLancamentos
                    .Where(x => x.Is<TurnoSuprimento>() && x.Ativo)
                    .GroupBy(x => new
                    {
                        x.To<TurnoSuprimento>().EspecieRecebimento.Descricao,
                        Observacao = x.To<TurnoSuprimento>().Observacao
                    })
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.First().To<TurnoSuprimento>().EspecieRecebimento.Descricao,
                        ValorCalculado = g.Sum(i => i.Valor),
                        ValorInformado =
                            ObterValorInformadoNoTurno(turno,
                                g.First().To<TurnoSuprimento>().EspecieRecebimento.Descricao),
                        Observacao = g.First().To<TurnoSuprimento>().Observacao,
                    }));

            // Same grouping as the supplies, but for active TurnoSangria launches. Each row is
            // later subtracted from the matching especie balance.
            var sangrias = HelperIEnumerable.ToListEmptyWhenNull(
                turnoLancamentos
                    .Where(x => x.Is<TurnoSangria>() && x.Ativo)
                    .GroupBy(x => new
                    {
                        x.To<TurnoSangria>().EspecieRecebimento.Descricao,
                        Observacao = x.To<TurnoSangria>().Observacao
                    })
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.First().To<TurnoSangria>().EspecieRecebimento.Descricao,
                        ValorCalculado = g.Sum(i => i.Valor),
                        ValorInformado =
                            ObterValorInformadoNoTurno(turno,
                                g.First().To<TurnoSangria>().EspecieRecebimento.Descricao),
                        Observacao = g.First().To<TurnoSangria>().Observacao
                    }));

            // Returned as Recebimentos: active, non-cancelled settlement launches with origin code
            // 3 that are not à vista, summed per payment-especie description.
            var quitacoes = HelperIEnumerable.ToListEmptyWhenNull(
                turnoLancamentos
                    .OfType<TurnoFinanceiroQuitado>()
                    .Where(x => x.Ativo && !x.Cancelado)
                    .Where(x => x.OrigemLancamento.Codigo == 3)
                    .Where(x => !x.AVista)
                    .GroupBy(x => x.DescricaoEspeciePagamento)
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.Key,
                        ValorCalculado = g.Sum(i => i.ValorQuitacao)
                    }));

            // Same filter as quitacoes, keeping only the origin ids so the settled receivable
            // parcels can be loaded for the detail list.
            var origensReceber = turnoLancamentos
                .OfType<TurnoFinanceiroQuitado>()
                .Where(x => x.Ativo && !x.Cancelado)
                .Where(x => x.OrigemLancamento.Codigo == 3)
                .Where(x => !x.AVista)
                .Select(x => x.OrigemReferencia).ToArray();

            // Code 3 origins are resolved against the receivables repository; the code 2 origins
            // further down go to the payment-parcel repository.
            var parcelasRecebidas = _recebimentoRepositoryRead.GetIn(x => x.Id, origensReceber);
            // One detail row per loaded parcel. Pessoa is built as "document-name" with
            // null-conditional access, so a parcel without a person yields just "-".
            var recebimentoQuitacaos = HelperIEnumerable.ToListEmptyWhenNull(parcelasRecebidas
                .Select(a => new DadosRelatorioConferenciaTurnoRecebimentoDto()
                {
                    Documento = a.Documento.ToStringEmptyWhenNull(),
                    Ordem = a.Ordem,
                    Pessoa = $"{a.Pessoa?.CpfCnpjFormatado}-{a.Pessoa?.Nome?.RemoverCaracteresNaoImprimiveis()}",
                    DataEmissao = a.DataEmissao,
                    DataVencimento = a.Vencimento,
                    ValorOriginal = a.ValorTotal,
                    ValorQuitado = a.ValorQuitacao,
                }));

            // Keeps parcels whose latest history entry is an IHistoricoQuitadoParcial and takes
            // the ParcelaOriginalReferencia it records. Because of the null-conditional access,
            // the list can hold null references.
            var origemReceberParciais = HelperIEnumerable.ToListEmptyWhenNull(parcelasRecebidas
                .Where(x => x.Historico.LastOrDefault().Is<IHistoricoQuitadoParcial>())
                .Select(a => a.Historico.LastOrDefault().To<IHistoricoQuitadoParcial>()?.ParcelaOriginalReferencia));

            // Loads the parcels referenced by those partial settlements and projects them like the
            // settled parcels. The result is returned as ParcelasGeradasDeRecebimentosParciais.
            var parcelasGeradasDeRecebimentosParciais = HelperIEnumerable.ToListEmptyWhenNull(
                _recebimentoRepositoryRead.GetIn(x => x.Id, origemReceberParciais)
                    .Select(a => new DadosRelatorioConferenciaTurnoRecebimentoDto()
                    {
                        Documento = a.Documento.ToStringEmptyWhenNull(),
                        Ordem = a.Ordem,
                        Pessoa = $"{a.Pessoa?.CpfCnpjFormatado}-{a.Pessoa?.Nome?.RemoverCaracteresNaoImprimiveis()}",
                        DataEmissao = a.DataEmissao,
                        DataVencimento = a.Vencimento,
                        ValorOriginal = a.ValorTotal,
                        ValorQuitado = a.ValorQuitacao,
                    }));

            // Active, non-cancelled settlement launches with origin code 2. Unlike the receivable
            // side, there is no à vista filter here.
            var parcelasPagas = turnoLancamentos
                .OfType<TurnoFinanceiroQuitado>()
                .Where(x => x.Ativo && !x.Cancelado)
                .Where(x => x.OrigemLancamento.Codigo == 2);

            // Loads the payment parcels those launches point to; the next two queries split them
            // by their Conta.
            var origensPagar =
                _parcelaPagamentoRepositoryRead.GetIn(x => x.Id,
                    parcelasPagas.Select(pagamento => pagamento.OrigemReferencia));

            // Parcels whose Conta fails IsExactlyObject<Conta>. Their ids are also excluded from
            // both especie groupings below.
            var parcelasPagamentoOutrasContas = origensPagar
                .Where(pagamento => !((Parcela)pagamento).Conta.IsExactlyObject<Conta>());

            // The complement of the previous set; these are the parcels summed into Pagamentos.
            var parcelasPagamentosContasPadrao = origensPagar
                .Where(pagamento => ((Parcela)pagamento).Conta.IsExactlyObject<Conta>());

            // Sums the parcels' ValorQuitacao, not the launch value, per especie description.
            var pagamentos = HelperIEnumerable.ToListEmptyWhenNull(
                parcelasPagamentosContasPadrao
                    .GroupBy(x => x.EspeciePagamento.Descricao)
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.Key,
                        ValorCalculado = g.Sum(i => i.ValorQuitacao)
                    }));

            // Same per-especie summary for the other-account parcels, returned as
            // PagamentosOutrasContas.
            var pagamentosOutrasContas = HelperIEnumerable.ToListEmptyWhenNull(
                parcelasPagamentoOutrasContas
                    .GroupBy(x => x.EspeciePagamento.Descricao)
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.Key,
                        ValorCalculado = g.Sum(i => i.ValorQuitacao)
                    }));

            // Deferred grouping of active, non-cancelled settlement launches by receiving-especie
            // description, leaving out launches whose origin is an other-account payment parcel.
            // It is enumerated in the first loop and again by each FirstOrDefault in the second
            // loop, so the query runs each time.
            var agrupamentoRecebimentoEspeciePagamento = turnoLancamentos
                .OfType<TurnoFinanceiroQuitado>()
                .Where(x => x.Ativo && !x.Cancelado &&
                            !HelperBool.In(x.OrigemReferencia,
                                parcelasPagamentoOutrasContas
                                    .Select(parcela => parcela.Id)
                                    .ToArray()))
                .GroupBy(x => x.EspecieRecebimento.Descricao);

            // Applies the same exclusion to all TurnoFinanceiro launches, grouped by
            // payment-especie description. It is read only when building the "Prazo" row.
            var agrupamentoPagamentoEspeciePagamento = turnoLancamentos
                .OfType<TurnoFinanceiro>()
                .Where(x => x.Ativo && !x.Cancelado &&
                            !HelperBool.In(x.OrigemReferencia,
                                parcelasPagamentoOutrasContas
                                    .Select(parcela => parcela.Id)
                                    .ToArray()))
                .GroupBy(x => x.DescricaoEspeciePagamento);

            // Per-especie balance returned as EspeciesRecebimento. Rows are added in the order of
            // especiesMovimentadas.
            var especiesPagar = new List<DadosRelatorioConferenciaTurnoItemDto>();
            // Starts from the especies that have an informed value in the closing record, as pairs
            // whose Value is the especie description. An open shift starts with an empty list.
            var especiesMovimentadas = (turno.TurnoFechamento?.ObterPropriedadesComValorInformado()
                                        ?? new List<KeyValuePair<string, string>>())
                .ToList();
            // Adds especies that had settlements in the shift but no informed value, so they still
            // get a balance row.
            foreach (var agrupamentoEspecieRecebimento in agrupamentoRecebimentoEspeciePagamento)
            {
                // Matching is by description against Value, so an especie already present is not
                // added a second time.
                if (!especiesMovimentadas.Any(x => x.Value == agrupamentoEspecieRecebimento.Key))
                {
                    // Looks the group's description up in PropriedadesValores by Value; the Key
                    // check below skips descriptions that have no match.
                    var valorEspecie = PropriedadesValores.FirstOrDefault(x =>
                        x.Value.Equals(agrupamentoEspecieRecebimento.Key));
                    // Settlements in an especie that PropriedadesValores does not list get no
                    // balance row.
                    if (valorEspecie.Key.IsNotNull())
                        especiesMovimentadas.Add(
                            new KeyValuePair<string, string>(valorEspecie.Key,
                                valorEspecie.Value));
                }
            }

            // Builds one row per especie. "Prazo" pools several payment-especie groups; every
            // other especie takes its own settlement group.
            foreach (var especiesMovimentada in especiesMovimentadas)
            {
                // This comparison is exact and case-sensitive, as are the group-key comparisons
                // below.
                if (especiesMovimentada.Value.Equals("Prazo"))
                {
                    // The "Prazo" row pools the payment groups keyed "Prazo", "Boleto" and "Pgto
                    // posterior".
                    var turnoFinanceiroQuitados = HelperIEnumerable
                        .ToListEmptyWhenNull(agrupamentoPagamentoEspeciePagamento
                            .Where(x => x.Key.Equals(especiesMovimentada.Value) ||
                                        x.Key.Equals("Boleto") || x.Key.Equals("Pgto posterior")));
                    if (turnoFinanceiroQuitados.Any())
                    {
                        // Launch Valor is added for origin code 3 and subtracted for any other
                        // code. For example, 100 received on term and 40 paid by boleto give 60.
                        // The informed value is always looked up under "Prazo".
                        var item = new DadosRelatorioConferenciaTurnoItemDto()
                        {
                            Descricao = especiesMovimentada.Value,
                            ValorCalculado = turnoFinanceiroQuitados
                                .SelectMany(g => g).Sum(i => i.OrigemLancamento.Codigo == 3
                                    ? i.Valor
                                    : (i.Valor * -1)),
                            ValorInformado = ObterValorInformadoNoTurno(turno, "Prazo")
                        };
                        especiesPagar.Add(item);
                    }
                    else
                    {
                        // A "Prazo" especie with no pooled launches is handed, with the list under
                        // construction, to PreencherEspecieRecebimentoSemMovimentacao.
                        PreencherEspecieRecebimentoSemMovimentacao(especiesMovimentada, turno, especiesPagar);
                    }
                }
                else
                {
                    // Finds the settlement group whose receiving-especie description equals this
                    // especie's Value.
                    var agrupamentoEspecieRecebimento = agrupamentoRecebimentoEspeciePagamento.FirstOrDefault(
                        x => x.Key.Equals(especiesMovimentada.Value));
                    if (agrupamentoEspecieRecebimento.IsNotNull())
                    {
                        // ValorQuitacao is signed by origin code as in the "Prazo" row: code 3
                        // adds and any other code subtracts. For example, 300 received and 50 paid
                        // in the same especie give 250. The informed value uses the first launch's
                        // especie description, which equals the group key.
                        var item = new DadosRelatorioConferenciaTurnoItemDto()
                        {
                            Descricao = especiesMovimentada.Value,
                            ValorCalculado = agrupamentoEspecieRecebimento.Sum(i => i.OrigemLancamento.Codigo == 3
                                ? i.ValorQuitacao
                                : (i.ValorQuitacao * -1)),
                            ValorInformado =
                                ObterValorInformadoNoTurno(turno,
                                    agrupamentoEspecieRecebimento.First().EspecieRecebimento.Descricao)
                        };
                        especiesPagar.Add(item);
                    }
                    else
                    {
                        // An especie with an informed value but no settlement group is handed,
                        // with the list under construction, to
                        // PreencherEspecieRecebimentoSemMovimentacao.
                        PreencherEspecieRecebimentoSemMovimentacao(especiesMovimentada, turno, especiesPagar);
                    }
                }
            }

            //Adicionar especie de dinheiro se caso não tenha dinheiro já lançado no turno.
            if (recebimentos.Any())
            {
                // Only the Descricao of this Dinheiro instance is used, to match the cash row.
                var dinheiro = new Dinheiro();
                // Without this row, cash supplies would have no row to add into in the loop below.
                // Its calculated value starts at 0 and then receives supplies and withdrawals.
                if (!especiesPagar.Any(x => x.Descricao.Equals(dinheiro.Descricao)))
                {
                    especiesPagar.Add(new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = dinheiro.Descricao,
                        ValorCalculado = 0,
                        ValorInformado = ObterValorInformadoNoTurno(turno, dinheiro.Descricao)
                    });
                }
            }

            // Adds each supply row into the balance row with the same description. A supply in an
            // especie with no balance row is not reflected here. When one especie has two
            // observation rows, both are added.
            foreach (var especie in recebimentos)
            {
                // Select sets ValorCalculado on every item, changing only rows whose description
                // matches, and rebuilds the list with ToList.
                especiesPagar = especiesPagar.Select(item =>
                {
                    item.ValorCalculado = item.Descricao == especie.Descricao
                        ? item.ValorCalculado + especie.ValorCalculado : item.ValorCalculado;
                    return item;
                }).ToList();
            }

            // Withdrawals are applied after supplies. For example, a cash row at 500 with a 100
            // supply and a 200 withdrawal ends at 400.
            foreach (var especie in sangrias)
            {
                especiesPagar = especiesPagar.Select(item =>
                {
                    item.ValorCalculado = item.Descricao == especie.Descricao
                        ? item.ValorCalculado - especie.ValorCalculado : item.ValorCalculado;
                    return item;
                }).ToList();
            }

            // Returned as ParcelamentosReceber. It stays empty when no origin has exactly one
            // launch.
            var recebimentosMovimentacoesAVista = new List<DadosRelatorioConferenciaTurnoItemDto>();
            // Active, non-cancelled launches with origin code 3 that pass
            // IsExactlyObject<TurnoFinanceiro>.
            var turnoFinanceirosRecebidos = HelperIEnumerable
                .ToListEmptyWhenNull(
                    turnoLancamentos
                        .Where(x => x.IsExactlyObject<TurnoFinanceiro>())
                        .Where(x => x.Ativo)
                        .Where(x => !x.Cancelado)
                        .Where(x => x.To<TurnoFinanceiro>().OrigemLancamento.Codigo == 3));

            // Keeps origins that occur exactly once among those launches. For example, origin A
            // with two launches and origin B with one leave only B, so A's launches are not
            // counted.
            var orgigensReceber =
                turnoFinanceirosRecebidos.GroupBy(x => new { x.OrigemReferencia })
                    .Where(y => y.Count() == 1)
                    .Select(z => new { z.First().OrigemReferencia })
                    .ToList();

            if (orgigensReceber.Any())
            {
                // Sums Valor per payment-especie description over the launches of the
                // single-launch origins.
                recebimentosMovimentacoesAVista = HelperIEnumerable.ToListEmptyWhenNull(
                    turnoFinanceirosRecebidos
                        .Where(x => HelperBool.In(x.OrigemReferencia,
                            orgigensReceber.Select(y => y.OrigemReferencia).ToArray())
                        ).Where(x => x.To<TurnoFinanceiro>().OrigemLancamento.Codigo == 3)
                        .GroupBy(x => x.To<TurnoFinanceiro>().DescricaoEspeciePagamento)
                        .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                        {
                            Descricao = g.First().To<TurnoFinanceiro>().DescricaoEspeciePagamento,
                            ValorCalculado = g.Sum(i => i.Valor)
                        }));
            }

            // Payable mirror of the previous block, using origin code 2 and returned as
            // ParcelamentosPagar.
            var pagamentosMovimentacoesAVista = new List<DadosRelatorioConferenciaTurnoItemDto>();
            var turnoFinanceirosPagos = HelperIEnumerable
                .ToListEmptyWhenNull(
                    turnoLancamentos
                        .Where(x => x.IsExactlyObject<TurnoFinanceiro>())
                        .Where(x => x.Ativo)
                        .Where(x => !x.Cancelado)
                        .Where(x => x.To<TurnoFinanceiro>().OrigemLancamento.Codigo == 2));

            // Applies the same exactly-once rule to the payable origins.
            var orgigensPagar =
                turnoFinanceirosPagos.GroupBy(x => new { x.OrigemReferencia })
                    .Where(y => y.Count() == 1)
                    .Select(z => new { z.First().OrigemReferencia })
                    .ToList();

            if (orgigensPagar.Any())
            {
                pagamentosMovimentacoesAVista = HelperIEnumerable.ToListEmptyWhenNull(
                    turnoFinanceirosPagos
                        .Where(x => HelperBool.In(x.OrigemReferencia,
                            orgigensPagar.Select(y => y.OrigemReferencia).ToArray())
                        ).Where(x => x.To<TurnoFinanceiro>().OrigemLancamento.Codigo == 2)
                        .GroupBy(x => x.To<TurnoFinanceiro>().DescricaoEspeciePagamento)
                        .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                        {
                            Descricao = g.First().To<TurnoFinanceiro>().DescricaoEspeciePagamento,
                            ValorCalculado = g.Sum(i => i.Valor)
                        }));
            }

            // Movements that implement IMovimentacaoConvenio and have a Convenio set. The query is
            // deferred, so each Sum below enumerates it again.
            var totalMovimentacoes =
                movimentacoes.Where(x => x is IMovimentacaoConvenio &&
                                         x.To<IMovimentacaoConvenio>().Convenio != null);

            // Holds at most one summary row, added only when such movements exist.
            var convenioDescontos = new List<TotalConvenioTurnoDto>();

            if (totalMovimentacoes.Any())
            {
                // TotalBruto adds product and service totals. TotalDescontoConvenio sums each
                // movement's TotalDescontoAplicado, and TotalLiquido sums its Total.
                convenioDescontos.Add(new TotalConvenioTurnoDto()
                {
                    TotalBruto = totalMovimentacoes.Sum(x => x.TotalProdutos) +
                                 totalMovimentacoes.Sum(x => x.TotalServicos),
                    TotalDescontoConvenio = totalMovimentacoes.Sum(x => x.TotalDescontoAplicado),
                    TotalLiquido = totalMovimentacoes.Sum(x => x.Total)
                });
            }

            // Fuel items from all loaded movements, whatever the movement type. Their
            // AbastecimentoReferencia links them to abastecimento records.
            var itensSaidaCombustivel =
                HelperIEnumerable.ToListEmptyWhenNull(
                    movimentacoes
                        .SelectMany(x =>
                            x.Itens.OfType<IItemSaidaCombustivel>()));

            // This lookup runs even when there are no fuel items; its result is only used when
            // items exist.
            var abastecimentos = _abastecimentoRepositoryRead.GetIn(
                x => x.Abastecimento.Id,
                itensSaidaCombustivel.Select(x => x.AbastecimentoReferencia));

            var produtosCombustiveis = new List<DadosRelatorioConferenciaTurnoItemCombustiveDto>();
            if (itensSaidaCombustivel.Any())
            {
                // One row per abastecimento record. Faturado total and discount come from the last
                // fuel item referencing that record, or 0 when no item matches, and Afericao is
                // false.
                produtosCombustiveis
                    .AddRange(
                        abastecimentos.Select(
                            abastecimentoDoItem => new DadosRelatorioConferenciaTurnoItemCombustiveDto()
                            {
                                NumeroBico = abastecimentoDoItem.Abastecimento.NumeroDoBicoNoSoftware,
                                Descricao = abastecimentoDoItem.Abastecimento.DescricaoProduto,
                                Quantidade = abastecimentoDoItem.Abastecimento.Litros,
                                TotalLiquidoFaturado = itensSaidaCombustivel
                                    .LastOrDefault(x => x.AbastecimentoReferencia != null &&
                                                        x.AbastecimentoReferencia.Equals(
                                                            abastecimentoDoItem.Abastecimento.Id))?.TotalLiquido ??
                                                       0,
                                DescontoAplicado = itensSaidaCombustivel
                                    .LastOrDefault(x => x.AbastecimentoReferencia != null &&
                                                        x.AbastecimentoReferencia.Equals(
                                                            abastecimentoDoItem.Abastecimento.Id))?.TotalDesconto ??
                                                   0,
                                Valor = abastecimentoDoItem.Abastecimento.ValorTotal,
                                Afericao = false
                            }));
            }

            // Closing stock balances. The list stays empty for an open shift or for a closing
            // without stock lines.
            var estoques = new List<DadosRelatorioConferenciaTurnoEstoqueFechamentoDto>();
            if (turno.TurnoFechamento?.EstoquesFechamento != null &&
                turno.TurnoFechamento.EstoquesFechamento.Any())
            {
                estoques.AddRange(turno.TurnoFechamento.EstoquesFechamento.Select(estoqueFechamento =>
                    new DadosRelatorioConferenciaTurnoEstoqueFechamentoDto()
                    {
                        Descricao = estoqueFechamento.Descricao,
                        QuantidadeSaldo = estoqueFechamento.QuantidadeSaldo
                    }));
            }

            // Calibrations are searched only when the shift has a loaded Usuario, over the same
            // time window.
            if (HelperObject.IsNotNull(turno.Usuario))
            {
                var afericoes = _abastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorAfericaoUsuario(
                    turno.Usuario, turno.TurnoAbertura.DataHora, dataHoraLimite));
                if (afericoes.Any())
                {
                    // Calibration rows go into the same list as the abastecimentos, flagged
                    // Afericao true, with faturado total and discount left unset.
                    produtosCombustiveis.AddRange(afericoes.Select(
                        afericao => new DadosRelatorioConferenciaTurnoItemCombustiveDto()
                        {
                            NumeroBico = afericao.Abastecimento.NumeroDoBicoNoSoftware,
                            Descricao = afericao.Abastecimento.DescricaoProduto,
                            Quantidade = afericao.Abastecimento.Litros,
                            Valor = afericao.Abastecimento.ValorTotal,
                            Afericao = true
                        }));
                }
            }

            // Returned as RecebimentosDeMovimentacoesAVista: à vista settlements with origin code
            // 3 summed per payment especie. Each settlement contributes ValorQuitacao plus
            // ValorTaxa, so 100 settled with a fee of 2 counts as 102. The outer step regroups the
            // rows by Descricao and sums them again.
            var recebimentosMovimentacoesAVistaGroup = HelperIEnumerable.ToListEmptyWhenNull(
                HelperIEnumerable.ToListEmptyWhenNull(
                        turnoLancamentos
                            .OfType<TurnoFinanceiroQuitado>()
                            .Where(x => x.Ativo && !x.Cancelado)
                            .Where(x => x.OrigemLancamento.Codigo == 3)
                            .Where(x => x.AVista)
                            .GroupBy(x => x.DescricaoEspeciePagamento)
                            .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                            {
                                Descricao = g.Key,
                                ValorCalculado = g.Sum(i => i.ValorQuitacao + i.ValorTaxa)
                            }))
                    .GroupBy(x => x.Descricao)
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.Key,
                        ValorCalculado = g.Select(i => i.ValorCalculado).Sum(),
                    }));

            // Origins of cancelled movement launches. These are kept apart from movimentacoes,
            // which is built from non-cancelled launches only.
            var idOrigemMovimentacaoCanceladas = turnoLancamentos.Where(x => x.Is<TurnoMovimentacao>())
                .Where(x => x.Cancelado).Select(x => x.OrigemReferencia);

            var movimentacoesCanceladas = HelperIEnumerable.ToListEmptyWhenNull(
                _movimentacaoRepositoryRead.GetIn(x => x.Id,
                    idOrigemMovimentacaoCanceladas));

            var turnoTotalCanceladas = new TotalCanceladasTurnoDto();
            // The empty default DTO is returned when no movement launch was cancelled. Quantidade
            // counts loaded documents, not launches.
            if (idOrigemMovimentacaoCanceladas.Any())
            {
                turnoTotalCanceladas = new TotalCanceladasTurnoDto()
                {
                    Quantidade = movimentacoesCanceladas.Count,
                    TotalBruto = movimentacoesCanceladas.Sum(x => x.TotalBruto),
                    TotalLiquido = movimentacoesCanceladas.Sum(x => x.Total)
                };
            }

            var totalDescontoAplicado = new TotalDescontoAplicadoDto();
            // Both the discount and other-expenses totals stay as default DTOs when no movement
            // was loaded.
            if (movimentacoes.Any())
            {
                totalDescontoAplicado = new TotalDescontoAplicadoDto()
                {
                    TotalDesconto = movimentacoes.Sum(x => x.TotalDescontoAplicado)
                };
            }

            var totalOutrasDespesasAplicadoDto = new TotalOutrasDespesasAplicadoDto();
            if (movimentacoes.Any())
            {
                totalOutrasDespesasAplicadoDto = new TotalOutrasDespesasAplicadoDto()
                {
                    TotalOutrasDespesas = movimentacoes.Sum(x => x.TotalOutrasDespesasAplicado)
                };
            }

            // Term-sale details, returned as MovimentacoesAPrazo.
            var relatorioVendaPrazo = new List<DadosRelatorioConferenciaTurnoVendaPrazoDto>();
            // Fiscal documents whose payment has a positive term total.
            var documentosFiscaisPrazo = movimentacoes.OfType<DocumentoFiscal>()
                .Where(x => x.PagamentoRecebimento.TotalAPrazo > 0);
            if (documentosFiscaisPrazo.Any())
            {
                // NumeroParcelas counts every parcel, while Parcelas lists only the non-à-vista
                // ones. For example, one à vista parcel and three term parcels give NumeroParcelas
                // 4 and three detail rows.
                relatorioVendaPrazo = HelperIEnumerable.ToListEmptyWhenNull(documentosFiscaisPrazo.Select(x =>
                    new DadosRelatorioConferenciaTurnoVendaPrazoDto()
                    {
                        Numero = x.Numero,
                        Pessoa = $"{x.Pessoa.CpfCnpjFormatado}-{x.Pessoa.Nome.RemoverCaracteresNaoImprimiveis()}",
                        Total = x.Total,
                        ValorVista = x.PagamentoRecebimento.TotalAVista,
                        ValorPrazo = x.PagamentoRecebimento.TotalAPrazo,
                        NumeroParcelas = x.PagamentoRecebimento.Parcelas.Count(),
                        Parcelas = HelperIEnumerable.ToListEmptyWhenNull(
                            x.PagamentoRecebimento.Parcelas.Where(y => !y.AVista).Select(a =>
                                new DadosRelatorioConferenciaTurnoVendaPrazoParcelaDto()
                                {
                                    Numero = a.Documento.ToStringEmptyWhenNull(),
                                    Ordem = a.Ordem,
                                    Descricao = a.Descricao.ToStringEmptyWhenNull(),
                                    Vencimento = a.Vencimento,
                                    Valor = a.ValorTotal,
                                }))
                    }));
            }

            // Builds the same projection for RegistroVenda movements with a positive term total.
            var documentosAuxiliaresPrazo = movimentacoes.OfType<RegistroVenda>()
                .Where(x => x.PagamentoRecebimento.TotalAPrazo > 0);
            if (documentosAuxiliaresPrazo.Any())
            {
                relatorioVendaPrazo = HelperIEnumerable.ToListEmptyWhenNull(documentosAuxiliaresPrazo.Select(x =>
                    new DadosRelatorioConferenciaTurnoVendaPrazoDto()
                    {
                        Numero = x.Numero,
                        Pessoa = $"{x.Pessoa.CpfCnpjFormatado}-{x.Pessoa.Nome.RemoverCaracteresNaoImprimiveis()}",
                        Total = x.Total,
                        ValorVista = x.PagamentoRecebimento.TotalAVista,
                        ValorPrazo = x.PagamentoRecebimento.TotalAPrazo,
                        NumeroParcelas = x.PagamentoRecebimento.Parcelas.Count(),
                        Parcelas = HelperIEnumerable.ToListEmptyWhenNull(
                            x.PagamentoRecebimento.Parcelas.Where(y => !y.AVista).Select(a =>
                                new DadosRelatorioConferenciaTurnoVendaPrazoParcelaDto()
                                {
                                    Numero = a.Documento.ToStringEmptyWhenNull(),
                                    Ordem = a.Ordem,
                                    Descricao = a.Descricao.ToStringEmptyWhenNull(),
                                    Vencimento = a.Vencimento,
                                    Valor = a.ValorTotal,
                                }))
                    }));
            }

            // Cheque settlements with origin code 3 that are active and not cancelled.
            var cheques = HelperIEnumerable.ToListEmptyWhenNull(
                turnoLancamentos.OfType<TurnoFinanceiroQuitado>()
                    .Where(x => x.Ativo && !x.Cancelado && x.OrigemLancamento.Codigo == 3 &&
                                x.EspeciePagamento.Is<EspeciePagamentoCheque>()));
            var chequesRecebidos = new List<DadosRelatorioConferenciaTurnoChequeDto>();
            if (cheques.Any())
            {
                // Each field is read through To<EspeciePagamentoCheque>() with null-conditional
                // access. Valor falls back to 0 and PreDatado to DateTime.MinValue when that
                // result is null.
                chequesRecebidos = HelperIEnumerable.ToListEmptyWhenNull(
                    cheques.Select(x => new DadosRelatorioConferenciaTurnoChequeDto()
                    {
                        Banco = x.EspeciePagamento.To<EspeciePagamentoCheque>()?.Cheque.Banco.Descricao,
                        Agencia = x.EspeciePagamento.To<EspeciePagamentoCheque>()?.Cheque.Agencia,
                        Conta = x.EspeciePagamento.To<EspeciePagamentoCheque>()?.Cheque.Conta,
                        Numero = x.EspeciePagamento.To<EspeciePagamentoCheque>()?.Cheque.Numero,
                        Valor = x.EspeciePagamento.To<EspeciePagamentoCheque>()?.Cheque.Valor ?? 0M,
                        PreDatado = x.EspeciePagamento.To<EspeciePagamentoCheque>()?.Cheque.PreDatado ?? DateTime.MinValue
                    }));
            }

            // Abastecimentos for the shift's whole company in the time window, not only the shift
            // user's, feed RelatorioEncerrantePorPeriodo.
            var abastecimentosEncerrantes = HelperIEnumerable.ToListEmptyWhenNull(
                _abastecimentoRepositoryRead.Find(
                    AbastecimentoSpecifications.PorAbastecimentoDataHora(
                        EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(turno.EmpresaReferencia),
                        turno.TurnoAbertura.DataHora, dataHoraLimite)).Select(x => x.Abastecimento));
            // Non-fuel items of exit movements that are not cancelled and whose fiscal operation
            // moves stock.
            var itensDocumentosAuxiliares = movimentacoes.Where(movimentacao => movimentacao is IMovimentacaoSaida)
                .SelectMany(x => x.Itens.OfType<IItemDocumentoAuxiliar>().Where(a =>
                    HelperObject.IsNot<IItemSaidaCombustivel>(a) && !a.Cancelado && a.OperacaoFiscal.MovimentaEstoque));
            // Fuel items with a null or empty abastecimento reference are counted among sold
            // products instead of as abastecimento rows.
            var itensDocumentosAuxiliaresSemAbastecimento =
                itensSaidaCombustivel.Where(a => string.IsNullOrEmpty(a.AbastecimentoReferencia));
            // The cast lets these fuel items join the same sequence, and both parts are grouped
            // together below.
            var itensDocumentosAuxiliaresAgrupados = HelperIEnumerable.ToListEmptyWhenNull(itensDocumentosAuxiliares
                .Concat((IEnumerable<IItemDocumentoAuxiliar>)itensDocumentosAuxiliaresSemAbastecimento));

            var produtosVendidos = new List<DadosRelatorioConferenciaTurnoItemVendidoDto>();
            if (itensDocumentosAuxiliaresAgrupados.Any())
            {
                // Groups by internal code, barcode and description, summing quantity and net total
                // per group. The result is returned as ItensVendidos.
                produtosVendidos
                    .AddRange(itensDocumentosAuxiliaresAgrupados.GroupBy(produto => new
                        {
                            produto.ProdutoServico.CodigoInterno, CodigoBarras = produto.ProdutoServico
                                .To<ProdutoHistorico>()?.CodigoBarras, produto.ProdutoServico.Descricao
                        })
                        .Select(itemNaoCombustivel => new DadosRelatorioConferenciaTurnoItemVendidoDto()
                        {
                            Codigo = itemNaoCombustivel.Key.CodigoInterno,
                            Barras = itemNaoCombustivel.Key.CodigoBarras,
                            Descricao = itemNaoCombustivel.Key.Descricao,
                            Quantidade = itemNaoCombustivel.Sum(x => x.Quantidade),
                            Valor = itemNaoCombustivel.Sum(x => x.TotalLiquido)
                        }));
            }

            // Items of entry movements, excluding cancelled items but with no stock-operation
            // filter. They are grouped and summed the same way and returned as ItensComprados.
            var produtosComprados = HelperIEnumerable.ToListEmptyWhenNull(movimentacoes
                .Where(movimentacao => movimentacao is IMovimentacaoEntrada)
                .SelectMany(x => x.Itens.Where(a => !a.Cancelado))
                .GroupBy(produto => new
                {
                    produto.ProdutoServico.CodigoInterno, CodigoBarras = produto.ProdutoServico.To<ProdutoHistorico>()
                        ?.CodigoBarras, produto.ProdutoServico.Descricao
                }).Select(itemNaoCombustivel => new DadosRelatorioConferenciaTurnoItemVendidoDto()
                {
                    Codigo = itemNaoCombustivel.Key.CodigoInterno,
                    Barras = itemNaoCombustivel.Key.CodigoBarras,
                    Descricao = itemNaoCombustivel.Key.Descricao,
                    Quantidade = itemNaoCombustivel.Sum(x => x.Quantidade),
                    Valor = itemNaoCombustivel.Sum(x => x.TotalLiquido)
                }));

            // RelatorioEncerrantePorPeriodo is built twice from the same abastecimentos: once for
            // the text report and once for the per-nozzle list.
            var encerrantesToText = new RelatorioEncerrantePorPeriodo(abastecimentosEncerrantes).Relatorio;
            var encerrantes =
                HelperIEnumerable.ToListEmptyWhenNull(new RelatorioEncerrantePorPeriodo(abastecimentosEncerrantes)
                    .Encerrantes.Select(x => new EncerranteDto()
                    {
                        EncerranteFinal = x.EncerranteFinal,
                        EncerranteInicial = x.EncerranteInicial,
                        NumeroBico = x.NumeroBico,
                    }));

            // Card settlements with origin code 3 that are active and not cancelled.
            var quitacoes2 = HelperIEnumerable.ToListEmptyWhenNull(
                turnoLancamentos
                    .OfType<TurnoFinanceiroQuitado>()
                    .Where(x => x.Ativo && !x.Cancelado)
                    .Where(x => x.OrigemLancamento.Codigo == 3
                                && x.EspeciePagamento.Is<EspeciePagamentoCartao>()));

            var resultadoCartoes = new List<DadosRelatorioConferenciaTurnoRedeCartaoDto>();
            if (quitacoes2.Any())
            {
                // Sums ValorQuitacao per card DescricaoRelatorio, returned as RedeCartaoRecebidos.
                resultadoCartoes = HelperIEnumerable.ToListEmptyWhenNull(
                    quitacoes2
                        .GroupBy(x => x.EspeciePagamento.To<EspeciePagamentoCartao>()?.DescricaoRelatorio)
                        .Select(x => new DadosRelatorioConferenciaTurnoRedeCartaoDto()
                        {
                            Rede = x.Key,
                            Valor = x.Sum(y => y.ValorQuitacao)
                        }));
            }


            // The first of three digital-wallet sources: transaction information on wallet payment
            // items, summed by Tipo.
            var taxasInformacoesCarteiraDigital = HelperIEnumerable.ToListEmptyWhenNull(
                movimentacoes.OfType<IMovimentacaoPagamento>().SelectMany(x => HelperIEnumerable
                    .ToListEmptyWhenNull(x.Pagamentos)
                    .OfType<ItemPagamentoCarteiraDigital>()).SelectMany(x => x.InformacoesTransacao)
                .GroupBy(x => x.Tipo)
                .Select(x => new DadosRelatorioConferenciaTurnoCarteiraDigitalDto()
                {
                    Tipo = x.Key,
                    Valor = x.Sum(y=>y.Valor)
                }));
            // The second source: POS transactions flagged as digital wallet, grouped by Rede with
            // " (POS)" appended so they stay apart from wallet types of the same name.
            var taxasPagamentoCarteiraDigital =
                HelperIEnumerable.ToListEmptyWhenNull(movimentacoes.OfType<IMovimentacaoPagamento>().SelectMany(x =>
                            HelperIEnumerable.ToListEmptyWhenNull(x.Pagamentos).OfType<ItemPagamentoTerminalPos>())
                        .SelectMany(x => x.PagamentosTransacoes)
                        .Where(x => x.IsCarteiraDigital)
                        .GroupBy(x => x.Rede)
                        .Select(x => new DadosRelatorioConferenciaTurnoCarteiraDigitalDto()
                        {
                            Tipo = $"{x.Key} (POS)",
                            Valor = x.Sum(y=>y.Valor)
                        }));
            // The third source: quitted history entries of digital-wallet receivable parcels on
            // fiscal documents, grouped by wallet Tipo.
            var recebimentosCarteiraDigital =
                HelperIEnumerable.ToListEmptyWhenNull(movimentacoes.OfType<DocumentoFiscal>().SelectMany(x =>
                            x.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoCarteiraDigital>()
                                .SelectMany(a => a.Historico.OfType<HistoricoQuitado>()))
                        .Where(x => x.EspeciePagamento.Is<EspeciePagamentoCarteiraDigital>())
                        .GroupBy(x => ((EspeciePagamentoCarteiraDigital)x.EspeciePagamento)?.Tipo)
                        .Select(x => new DadosRelatorioConferenciaTurnoCarteiraDigitalDto()
                        {
                            Tipo = x.Key,
                            Valor = x.Sum(y => y.Valor)
                        }));

            // Merges the three sources, grouping rows whose Tipo matches regardless of case and
            // keeping the first row's spelling. For example, "Abc" 30 and "ABC" 20 become one
            // "Abc" row of 50.
            var unionCarteiraDigital = HelperIEnumerable.ToListEmptyWhenNull(
                taxasInformacoesCarteiraDigital.Union(taxasPagamentoCarteiraDigital)
                    .Union(recebimentosCarteiraDigital)
                    .GroupBy(x => x.Tipo?.ToLower())
                    .Select(x => new DadosRelatorioConferenciaTurnoCarteiraDigitalDto()
                    {
                        Tipo = x.First().Tipo,
                        Valor = x.Sum(y => y.Valor)
                    }));

            // DataHoraFechamento is DateTime.MinValue for an open shift. Usuario falls back to
            // "Não definido" when no user is loaded.
            return new ConferenciaTurnoDto()
            {
                Usuario = turno.Usuario?.Nome ?? "Não definido",
                DataHoraAbertura = turno.TurnoAbertura.DataHora,
                DataHoraFechamento = turno.TurnoFechado ? turno.TurnoFechamento.DataHora : DateTime.MinValue,
                TurnoFechado = turno.TurnoFechado,
                Suprimentos = recebimentos,
                Sangrias = sangrias,
                Recebimentos = quitacoes,
                ParcelasRecebidas = recebimentoQuitacaos,
                ParcelasGeradasDeRecebimentosParciais = parcelasGeradasDeRecebimentosParciais,
                Pagamentos = pagamentos,
                PagamentosOutrasContas = pagamentosOutrasContas,
                EspeciesRecebimento = especiesPagar,
                ParcelamentosReceber = recebimentosMovimentacoesAVista,
                ParcelamentosPagar = pagamentosMovimentacoesAVista,
                Movimentacoes = suprimentos,
                TotalDescontosConvenios = convenioDescontos,
                Abastecimentos = produtosCombustiveis,
                RecebimentosDeMovimentacoesAVista = recebimentosMovimentacoesAVistaGroup,
                TotalCanceladasTurno = turnoTotalCanceladas,
                TotalDescontoAplicado = totalDescontoAplicado,
                TotalOutrasDespesasAplicado = totalOutrasDespesasAplicadoDto,
                MovimentacoesAPrazo = relatorioVendaPrazo,
                ChequesRecebidos = chequesRecebidos,
                RedeCartaoRecebidos = resultadoCartoes,
                CarteiraDigitalPorTipo = unionCarteiraDigital,
                EncerrantesToText = encerrantesToText,
                ItensVendidos = produtosVendidos,
                ItensComprados = produtosComprados,
                Encerrantes = encerrantes,
                EstoquesFechamento = estoques,
            };
        }
    }
}
