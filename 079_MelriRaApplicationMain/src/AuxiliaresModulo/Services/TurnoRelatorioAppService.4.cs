/*
 * Builds a synthetic conference report for one cash shift (turno) from its identifier. It loads
 * the shift, takes every shift entry (TurnoLancamento) of the shift's user between opening and
 * closing (or now, if still open), and sorts them into movement totals, receipts, payments,
 * instalments and cancellations. The referenced Movimentacao and ParcelaPagamento documents are
 * loaded by id to get discounts, other expenses, deferred sales and sold items. Manual account
 * movements of the same user, company and time window are added last, and everything is returned
 * in one ConferenciaTurnoSinteticoDto.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class TurnoRelatorioAppService : ITurnoRelatorioAppService
    {
        public ConferenciaTurnoSinteticoDto ObterConferenciaTurnoSintetico(string turnoReferencia)
        {
            // ObjectId.Parse throws a FormatException when turnoReferencia is not a valid
            // 24-hex-digit id, so a malformed reference fails before any query runs.
            Turno turno = _turnoRepositoryRead.GetById(ObjectId.Parse(turnoReferencia));
            // An open shift has no TurnoFechamento, so the current time closes the query window;
            // the same fallback is used again for manual movements below.
            DateTime turnoDataHoraFinal = turno.TurnoFechamento?.DataHora ?? DateTime.Now;

            // All entries of the shift's user inside the window are fetched once; every later list
            // is filtered from this one result in memory.
            IEnumerable<TurnoLancamento> lancamentos = _turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorDataInicialDataFinal(
                TurnoLancamentoSpecification.PorUsuario(turno.UsuarioReferencia),
                turno.TurnoAbertura.DataHora,
                turnoDataHoraFinal));

            // Within each short movement-type description, entries are deduplicated by
            // OrigemReferencia and only the first entry's Valor per origin counts. For example,
            // two entries for origin A at 50 and one for origin B at 30 give 80, not 130.
            List<DadosRelatorioConferenciaTurnoItemDto> movimentacoesPorTipo = lancamentos.Where(x => x.Is<TurnoMovimentacao>())
                .Where(x => !x.Cancelado)
                .GroupBy(x => x.To<TurnoMovimentacao>().TipoMovimentacao.RetornarDescricaoCurta())
                .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                {
                    Descricao = g.First().To<TurnoMovimentacao>().TipoMovimentacao.RetornarDescricaoCurta(),
                    ValorCalculado = g.GroupBy(i => i.To<TurnoMovimentacao>().OrigemReferencia)
                            .Select(grp => grp.First().Valor).Sum()
                })
                .ToListEmptyWhenNull();

            // This sequence is lazy and is not deduplicated; the repository query below resolves
            // the ids to the non-cancelled movement documents.
            IEnumerable<ObjectId> movimentacoes = lancamentos.Where(x => x.Is<TurnoMovimentacao>()).Where(x => !x.Cancelado)
                .Select(x => x.OrigemReferencia);

            List<Movimentacao> movimentos = _movimentacaoRepositoryRead
                .GetIn(x => x.Id, movimentacoes).ToListEmptyWhenNull();

            // Only settled entries with origin code 3 that are not AVista go here, summed by
            // payment-type description over ValorQuitacao.
            List<DadosRelatorioConferenciaTurnoItemDto> recebimentos = lancamentos.OfType<TurnoFinanceiroQuitado>()
                .Where(x => x.Ativo && !x.Cancelado && x.OrigemLancamento.Codigo == 3 && !x.AVista)
                .GroupBy(x => x.DescricaoEspeciePagamento)
                .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                {
                    Descricao = g.Key,
                    ValorCalculado = g.Sum(i => i.ValorQuitacao)
                })
                .ToListEmptyWhenNull();



            // Settled entries with origin code 2 point, through OrigemReferencia, to
            // ParcelaPagamento documents that are loaded next.
            IEnumerable<TurnoFinanceiroQuitado> lancamentosPagar = lancamentos.OfType<TurnoFinanceiroQuitado>()
                .Where(x => x.Ativo && !x.Cancelado && x.OrigemLancamento.Codigo == 2);

            List<ParcelaPagamento> pagamentos = _parcelaPagamentoRepositoryRead
                .GetIn(x => x.Id, lancamentosPagar.Select(pagamento => pagamento.OrigemReferencia)).ToListEmptyWhenNull();

            // Payments are split by the IsExactlyObject<Conta> check on their account; the first
            // group is flagged ContaLivroCaixa true and the second false.
            IEnumerable<ParcelaPagamento> contas = pagamentos.Where(pagamento => pagamento.Conta.IsExactlyObject<Conta>());
            IEnumerable<ParcelaPagamento> kit = pagamentos.Where(pagamento => !pagamento.Conta.IsExactlyObject<Conta>());


            List<DadosRelatorioConferenciaTurnoItemDto> contasRecebimentosAVista = contas
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                {
                    Descricao = g.Key,
                    ValorCalculado = g.Sum(i => i.ValorQuitacao),
                    ContaLivroCaixa = true
                })
                .ToListEmptyWhenNull();

            List<DadosRelatorioConferenciaTurnoItemDto> kitRecebimentosAVista = kit
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                {
                    Descricao = g.Key,
                    ValorCalculado = g.Sum(i => i.ValorQuitacao),
                    ContaLivroCaixa = false
                })
                .ToListEmptyWhenNull();

            // Both groups are appended in order, so one payment description can appear twice, once
            // per ContaLivroCaixa value.
            List<DadosRelatorioConferenciaTurnoItemDto> pagamentosList = new List<DadosRelatorioConferenciaTurnoItemDto>();

            pagamentosList.AddRange(contasRecebimentosAVista);
            pagamentosList.AddRange(kitRecebimentosAVista);


            List<DadosRelatorioConferenciaTurnoItemDto> parcelamentos = new List<DadosRelatorioConferenciaTurnoItemDto>();

            // Only entries passing IsExactlyObject<TurnoFinanceiro>, active, not cancelled and
            // with origin code 3 are candidates for instalment totals.
            List<TurnoLancamento> itensTodosRecebimentos = lancamentos.Where(x => x.IsExactlyObject<TurnoFinanceiro>())
                .Where(x => x.Ativo)
                .Where(x => !x.Cancelado)
                .Where(x => x.To<TurnoFinanceiro>().OrigemLancamento.Codigo == 3).ToListEmptyWhenNull();

            // The anonymous-type key compares by value, so only origins that occur exactly once
            // survive; with origins A, A, B only B is kept.
            var origensReceber = itensTodosRecebimentos.GroupBy(x => new{ x.OrigemReferencia}).Where(y => y.Count() == 1).Select(z => new { z.First().OrigemReferencia }).ToList();

            // With no single-occurrence origin the instalment list stays empty rather than null.
            if (origensReceber.Any())
            {
                // Kept entries are summed per payment-type description using Valor, not a
                // settlement amount.
                parcelamentos = itensTodosRecebimentos
                    .Where(x => x.OrigemReferencia.In(origensReceber.Select(y => y.OrigemReferencia).ToArray()))
                    .Where(x => x.To<TurnoFinanceiro>().OrigemLancamento.Codigo == 3)
                    .GroupBy(x => x.To<TurnoFinanceiro>().DescricaoEspeciePagamento)
                    .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.First().To<TurnoFinanceiro>().DescricaoEspeciePagamento,
                        ValorCalculado = g.Sum(i => i.Valor)
                    })
                    .ToListEmptyWhenNull();
            }

            // AVista settled entries count both ValorQuitacao and ValorTaxa; a settlement of 100
            // with a fee of 2 adds 102. The second grouping merges any rows that share a
            // Descricao.
            List<DadosRelatorioConferenciaTurnoItemDto> origensDeRecebimentos = lancamentos.OfType<TurnoFinanceiroQuitado>()
                .Where(x => x.Ativo && !x.Cancelado && x.OrigemLancamento.Codigo == 3 && x.AVista)
                .GroupBy(x => x.DescricaoEspeciePagamento)
                .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                {
                    Descricao = g.Key,
                    ValorCalculado = g.Sum(i => i.ValorQuitacao + i.ValorTaxa)
                })
                .ToListEmptyWhenNull()
                .GroupBy(x => x.Descricao)
                .Select(g => new DadosRelatorioConferenciaTurnoItemDto()
                    {
                        Descricao = g.Key,
                        ValorCalculado = g.Sum(i => i.ValorCalculado)
                    })
                .ToListEmptyWhenNull();



            // Cancelled movement entries are collected separately so their documents can be
            // totalled without touching the non-cancelled figures.
            IEnumerable<ObjectId> movimentacoesCanceladas = lancamentos.Where(x => x.Is<TurnoMovimentacao>()).Where(x => x.Cancelado)
                .Select(x => x.OrigemReferencia);

            List<Movimentacao> objMovimentosCancelados = _movimentacaoRepositoryRead
                .GetIn(x => x.Id, movimentacoesCanceladas).ToListEmptyWhenNull();

            TotalCanceladasTurnoDto totalCanceladas = new TotalCanceladasTurnoDto();

            // The check runs on the entry ids, while Quantidade counts the documents the
            // repository returned, so duplicate ids are counted once. Without cancelled entries
            // the DTO keeps its default values.
            if (movimentacoesCanceladas.Any())
            {
                totalCanceladas = new TotalCanceladasTurnoDto()
                {
                    Quantidade = objMovimentosCancelados.Count,
                    TotalBruto = objMovimentosCancelados.Sum(x => x.TotalBruto),
                    TotalLiquido = objMovimentosCancelados.Sum(x => x.Total),
                };

            }

            // Discounts are summed only over the non-cancelled movements loaded earlier; an empty
            // list leaves the default DTO.
            TotalDescontoAplicadoDto totalDescontoAplicado = new TotalDescontoAplicadoDto();

            if (movimentos.Any())
            {
                totalDescontoAplicado = new TotalDescontoAplicadoDto()
                {
                    TotalDesconto = movimentos.Sum(x => x.TotalDescontoAplicado)
                };
            }

            // Other expenses follow the same rule as discounts and use the same non-cancelled
            // movement list.
            TotalOutrasDespesasAplicadoDto totalOutrasDespesasAplicado = new TotalOutrasDespesasAplicadoDto();

            if (movimentos.Any())
            {
                totalOutrasDespesasAplicado = new TotalOutrasDespesasAplicadoDto()
                {
                    TotalOutrasDespesas = movimentos.Sum(x => x.TotalOutrasDespesasAplicado)
                };
            }

            // Only fiscal documents with a positive deferred total are listed as deferred sales.
            IEnumerable<DocumentoFiscal> movimentosAPrazo = movimentos.OfType<DocumentoFiscal>()
                .Where(x => x.PagamentoRecebimento.TotalAPrazo > 0);

            List<DadosRelatorioConferenciaTurnoVendaPrazoDto> movimentosAPrazoList = new List<DadosRelatorioConferenciaTurnoVendaPrazoDto>();

            if (movimentosAPrazo.Any())
            {
                // Pessoa is formatted as the formatted CPF/CNPJ, a hyphen, then the name with
                // non-printable characters removed.
                movimentosAPrazoList = movimentosAPrazo
                       .Select(x => new DadosRelatorioConferenciaTurnoVendaPrazoDto()
                       {
                           Numero = x.Numero,
                           Pessoa = string.Format("{0}-{1}", x.Pessoa.CpfCnpjFormatado, x.Pessoa.Nome.RemoverCaracteresNaoImprimiveis()),
                           Total = x.Total,
                           ValorVista = x.PagamentoRecebimento.TotalAVista,
                           ValorPrazo = x.PagamentoRecebimento.TotalAPrazo,
                           NumeroParcelas = x.PagamentoRecebimento.Parcelas.Count()
                       })
                       .ToListEmptyWhenNull();
            }

            // Movements are kept when their runtime type implements IMovimentacaoSaida, found by
            // reflection; from them only non-cancelled IItemDocumentoAuxiliar items whose fiscal
            // operation moves stock are taken.
            List<IItemDocumentoAuxiliar> itens = movimentos
                .Where(movimentacao => movimentacao.GetType().GetInterfaces()
                    .Any(type => type == typeof(IMovimentacaoSaida)))
                .SelectMany(x => x.Itens.OfType<IItemDocumentoAuxiliar>()
                    .Where(a => !a.Cancelado && a.OperacaoFiscal.MovimentaEstoque)
                    .ToListEmptyWhenNull()).ToListEmptyWhenNull();

            List<DadosRelatorioConferenciaTurnoItemVendidoDto> itensVendidos = new List<DadosRelatorioConferenciaTurnoItemVendidoDto>();

            if (itens.Any())
            {
                // Items are grouped by internal code, barcode and description, so the same code
                // with a different description or barcode produces separate rows. The barcode is
                // read with a null-conditional after To<ProdutoHistorico>, so a null result gives
                // a null barcode key. Quantity and net total are summed per row.
                itensVendidos.AddRange(
                    itens
                    .GroupBy(
                        produto => new 
                        { 
                            produto.ProdutoServico.CodigoInterno, 
                            CodigoBarras = produto.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras, 
                            produto.ProdutoServico.Descricao
                        })
                    .Select(itemNaoCombustivel => new DadosRelatorioConferenciaTurnoItemVendidoDto
                    {
                        Codigo = itemNaoCombustivel.Key.CodigoInterno,
                        Barras = itemNaoCombustivel.Key.CodigoBarras,
                        Descricao = itemNaoCombustivel.Key.Descricao,
                        Quantidade = itemNaoCombustivel.Sum(x => x.Quantidade),
                        Valor = itemNaoCombustivel.Sum(x => x.TotalLiquido)
                    })
                    .ToListEmptyWhenNull());
            }


            // The specification chain keeps active movements of the shift's company, within the
            // shift window, flagged as manual and made by the shift's user; the end time is read
            // again, so for an open shift it is slightly later than the value used for entries.
            ISpecification<MovimentoConta> turnoManual = MovimentoContaSpecificationEx.PorNomeUsuario(MovimentoContaSpecificationEx
                   .PorLancamentoManual(MovimentoContaSpecificationEx
                   .PorDataInformada(EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(turno.EmpresaReferencia),
                                    turno.TurnoAbertura.DataHora,
                                    turno.TurnoFechamento?.DataHora ?? DateTime.Now)), turno.Usuario);

            IEnumerable<MovimentoConta> movimentoContasLancamentos = _movimentoContaRepositoryRead
                .Find(turnoManual);

            List<DadosRelatorioConferenciaTurnoMovimentoContaDto> lancamentosManuais = new List<DadosRelatorioConferenciaTurnoMovimentoContaDto>();

            // Each manual movement becomes one row carrying its competence date, texts and the
            // CreditoDebito value.
            if (movimentoContasLancamentos.Any())
            {
                lancamentosManuais.AddRange(movimentoContasLancamentos
                    .Select(movimentoConta => new DadosRelatorioConferenciaTurnoMovimentoContaDto()
                    {
                        DataHoraCompetencia = movimentoConta.DataHoraCompetencia,
                        Descricao = movimentoConta.Descricao,
                        Documento = movimentoConta.Documento,
                        Historico = movimentoConta.Historico,
                        Valor = movimentoConta.CreditoDebito.Valor
                    }));
            }

            // An open shift reports DateTime.MinValue as closing time, even though its queries ran
            // up to the current time.
            return new ConferenciaTurnoSinteticoDto()
            {
                Usuario = turno.Usuario.Nome,
                DataHoraAbertura = turno.TurnoAbertura.DataHora,
                DataHoraFechamento = turno.TurnoFechado ? turno.TurnoFechamento.DataHora : DateTime.MinValue,
                TurnoFechado = turno.TurnoFechado,
                MovimentacoesPorTipo = movimentacoesPorTipo,
                Recebimentos = recebimentos,
                Pagamentos = pagamentosList,
                ParcelamentosReceber = parcelamentos,
                RecebimentosDeMovimentacoesAVista = origensDeRecebimentos,
                TotalCanceladasTurno = totalCanceladas,
                TotalDescontoAplicado = totalDescontoAplicado,
                TotalOutrasDespesasAplicado = totalOutrasDespesasAplicado,
                MovimentacoesAPrazo = movimentosAPrazoList,
                ItensVendidos = itensVendidos,
                LancamentosManuais = lancamentosManuais
            };
        }
    }
}
