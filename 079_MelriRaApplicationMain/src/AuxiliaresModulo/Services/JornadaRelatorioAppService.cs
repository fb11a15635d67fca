/*
 * Builds a read-only summary of one Jornada for one company, covering its dates, received amounts
 * by species, closed shifts, per-nozzle meter readings, items sold, and settled and pending
 * installments. ObterResumoJornada loads the Jornada and checks that it belongs to the requested
 * company. It then calls each private builder in turn. Every builder runs its own query through
 * one of the injected read repositories, filtered by the Jornada's EmpresaReferencia and its
 * Abertura to Fechamento window. The builders share no state beyond those repositories, so their
 * call order does not change the result. For each closed shift, ObterResumoTurno runs a further
 * query to add sangria and suprimento data.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class JornadaRelatorioAppService : IJornadaRelatorioAppService
    {
        /// <summary>
        /// All repositories are read-only dependencies assigned once in the constructor; nothing in
        /// this class writes through them.
        /// </summary>
        private readonly IRepositoryRead<Jornada> _jornadaRepositoryRead;
        private readonly ITurnoRepositoryRead _turnoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IRepositoryEmpresaRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryRead<TurnoLancamento> _turnoLancamentoRepositoryRead;

        public JornadaRelatorioAppService(
            IRepositoryRead<Jornada> jornadaRepositoryRead,
            ITurnoRepositoryRead turnoRepositoryRead,
            IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IRepositoryEmpresaRead<Movimentacao> movimentacaoRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IRepositoryRead<TurnoLancamento> turnoLancamentoRepositoryRead)
        {
            _jornadaRepositoryRead = jornadaRepositoryRead;
            _turnoRepositoryRead = turnoRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _turnoLancamentoRepositoryRead = turnoLancamentoRepositoryRead;
        }

        /// <summary>
        /// The repository calls are synchronous, so the whole assembly runs inside
        /// Task.Factory.StartNew to give callers an awaitable. Both ids go through ObjectId.Parse,
        /// which throws FormatException when a string is not a valid ObjectId.
        /// </summary>
        public async Task<ResumoJornadaDto> ObterResumoJornada(string jornadaReferencia, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
            {
                var resumoJornada = new ResumoJornadaDto();
                var jornada = _jornadaRepositoryRead.GetById(ObjectId.Parse(jornadaReferencia));
                // If the Jornada belongs to another company, the method returns a fresh DTO with
                // default values and no lists, rather than throwing.
                if (jornada.EmpresaReferencia != ObjectId.Parse(idEmpresa))
                {
                    return resumoJornada;
                }
                resumoJornada.DataAbertura = jornada.Abertura;
                resumoJornada.DataFechamento = jornada.Fechamento;
                resumoJornada.EspeciesRecebimento = ObterEspeciesRecebimentoDaJornada(jornada);
                resumoJornada.Turnos = ObterTurnosDaJornada(jornada);
                resumoJornada.Encerrantes = ObterEncerrantesDaJornada(jornada);
                resumoJornada.ItensVendidos = ObterItensVendidosDaJornada(jornada);
                resumoJornada.Pagamentos = ObterPagamentosDaJornada(jornada);
                resumoJornada.Recebimentos = ObterRecebimentosDaJornada(jornada);
                resumoJornada.ParcelamentosPagar = ObterParcelamentosPagarDaJornada(jornada);
                resumoJornada.ParcelamentosReceber = ObterParcelamentosReceberDaJornada(jornada);
                return resumoJornada;
            });
        }

        /// <summary>
        /// Pending receivable installments issued inside the Jornada window. The specifications
        /// compose inside-out: active installments for the company, then restricted by emission
        /// within Abertura and Fechamento, then by pending situation. The three methods below use
        /// the same mapping and differ only in repository, date field and situation.
        /// </summary>
        private IEnumerable<ResumoJornadaPagamentoERecebimentoDto> ObterParcelamentosReceberDaJornada(Jornada jornada)
        {
            return _parcelaRecebimentoRepositoryRead
                .Find(
                    ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                        ParcelaRecebimentoSpecifications.PorEmissaoParaJornada(
                            ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(jornada.EmpresaReferencia.ToString()),
                            jornada.Abertura,
                            jornada.Fechamento
                        )
                    )
                )
                .Select(x => new ResumoJornadaPagamentoERecebimentoDto
                {
                    Numero = x.Documento,
                    Ordem = x.Ordem,
                    Valor = x.Valor,
                    Vencimento = x.Vencimento,
                    DataQuitado = x.DataQuitacao,
                    ValorQuitado = x.ValorQuitacao,
                    EspeciePagamento = x.EspeciePagamento.Descricao
                })
                .ToListEmptyWhenNull();
        }

        private IEnumerable<ResumoJornadaPagamentoERecebimentoDto> ObterParcelamentosPagarDaJornada(Jornada jornada)
        {
            // Same as the receivables version, but reads payable installments; pending ones
            // emitted in the window become ParcelamentosPagar.
            return _parcelaPagamentoRepositoryRead
                .Find(
                    ParcelaPagamentoSpecifications.PorSituacaoPendente(
                        ParcelaPagamentoSpecifications.PorEmissaoParaJornada(
                            ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(jornada.EmpresaReferencia.ToString()),
                            jornada.Abertura,
                            jornada.Fechamento
                        )
                    )
                )
                .Select(x => new ResumoJornadaPagamentoERecebimentoDto
                {
                    Numero = x.Documento,
                    Ordem = x.Ordem,
                    Valor = x.Valor,
                    Vencimento = x.Vencimento,
                    DataQuitado = x.DataQuitacao,
                    ValorQuitado = x.ValorQuitacao,
                    EspeciePagamento = x.EspeciePagamento.Descricao
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Received installments: the date filter here is the settlement date within the window,
        /// not emission, and only settled installments are kept, so DataQuitado and ValorQuitado
        /// are populated.
        /// </summary>
        private IEnumerable<ResumoJornadaPagamentoERecebimentoDto> ObterRecebimentosDaJornada(Jornada jornada)
        {
            return _parcelaRecebimentoRepositoryRead
                .Find(
                    ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                        ParcelaRecebimentoSpecifications.PorQuitacaoParaJornada(
                            ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(jornada.EmpresaReferencia.ToString()),
                            jornada.Abertura,
                            jornada.Fechamento
                        )
                    )
                )
                .Select(x => new ResumoJornadaPagamentoERecebimentoDto
                {
                    Numero = x.Documento,
                    Ordem = x.Ordem,
                    Valor = x.Valor,
                    Vencimento = x.Vencimento,
                    DataQuitado = x.DataQuitacao,
                    ValorQuitado = x.ValorQuitacao,
                    EspeciePagamento = x.EspeciePagamento.Descricao
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Settled payable installments whose settlement date falls in the window, mapped exactly
        /// like the other three installment lists.
        /// </summary>
        private IEnumerable<ResumoJornadaPagamentoERecebimentoDto> ObterPagamentosDaJornada(Jornada jornada)
        {
            return _parcelaPagamentoRepositoryRead
                .Find(
                    ParcelaPagamentoSpecifications.PorSituacaoQuitada(
                        ParcelaPagamentoSpecifications.PorQuitacaoParaJornada(
                            ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(jornada.EmpresaReferencia.ToString()),
                            jornada.Abertura,
                            jornada.Fechamento
                        )
                    )
                )
                .Select(x => new ResumoJornadaPagamentoERecebimentoDto
                {
                    Numero = x.Documento,
                    Ordem = x.Ordem,
                    Valor = x.Valor,
                    Vencimento = x.Vencimento,
                    DataQuitado = x.DataQuitacao,
                    ValorQuitado = x.ValorQuitacao,
                    EspeciePagamento = x.EspeciePagamento.Descricao
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Groups the company's fuel records in the window by NumeroDoBicoNoSoftware. Example:
        /// nozzle 3 with a record at 08:00 (inicial 1000, final 1040, 40 L) and one at 10:00
        /// (inicial 1040, final 1100, 60 L) yields EncerranteInicial 1000, taken from the earliest
        /// record, and EncerranteFinal 1100, from the latest, with TotalLitros 100. Preco is a
        /// plain average of unit prices per record and is not weighted by litres. Afericao casts
        /// every Registro to RegistroC2, so a record holding another type throws
        /// InvalidCastException.
        /// </summary>
        private IEnumerable<ResumoJornadaEncerranteDto> ObterEncerrantesDaJornada(Jornada jornada)
        {
            var encerrantes = _abastecimentoRepositoryRead
                .Find(Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos.AbastecimentoSpecifications.PorDataHora(
                    EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(jornada.EmpresaReferencia),
                    jornada.Abertura,
                    jornada.Fechamento))
                .OrderBy(o => o.Abastecimento.DataHora)
                .GroupBy(g => g.Abastecimento.NumeroDoBicoNoSoftware)
                .Select(item => new ResumoJornadaEncerranteDto
                {
                    Bico = item.Key,
                    EncerranteInicial = item.OrderBy(x => x.Abastecimento.DataHora).Select(z => z.Abastecimento.EncerranteInicial).FirstOrDefault(),
                    EncerranteFinal = item.OrderByDescending(x => x.Abastecimento.DataHora).Select(z => z.Abastecimento.EncerranteFinal).FirstOrDefault(),
                    Preco = item.Average(a => a.Abastecimento.PrecoUnitario),
                    TotalLitros = item.Sum(s => s.Abastecimento.Litros),
                    Afericao = item.Where(x => ((RegistroC2)x.Registro).StatusDoAbastecimento == StatusDoAbastecimento.Afericao).Sum(s => s.Abastecimento.Litros),
                })
                .ToListEmptyWhenNull();

            // Adds the tank, pump, fuel and the Jornada's own opening and closing readings from
            // the matching entry in jornada.Bicos. Nozzles with no match keep default values in
            // those fields. Because each DTO's properties are set through the loop variable, the
            // DTO is a reference type and the changes show up in the returned collection.
            foreach (var encerrante in encerrantes)
            {
                var bico = jornada.Bicos.FirstOrDefault(x => x.Numero == encerrante.Bico);

                if (!bico.IsNull())
                {
                    encerrante.Tanque = bico.NumeroTanque;
                    encerrante.Bomba = bico.NumeroBomba;
                    encerrante.Combustivel = bico.Combustivel;
                    encerrante.EncerranteInicialJornada = bico.EncerranteInicial;
                    encerrante.EncerranteFinalJornada = bico.EncerranteFinal;
                }
            }

            return encerrantes;
        }

        private IEnumerable<ResumoJornadaItemVendidoDto> ObterItensVendidosDaJornada(Jornada jornada)
        {
            // OR-combination of six fiscal document types. A movement matching any one of them
            // passes this part of the filter.
            var documentosFiscais = MovimentacaoSpecification.OrPorTipo<CupomFiscal>(
                MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                    MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                MovimentacaoSpecification.PorTipo<NotaFiscalConsumidorEletronica>()
                            )
                        )
                    )
                )
            );

            // AND of the two parts: active, concluded movements of the company emitted within the
            // window, which must also be one of the fiscal types above.
            var specificationPesquisa = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorSituacaoConcluido(
                        MovimentacaoSpecification.AtivoPorEmpresa(jornada.EmpresaReferencia)
                    ),
                    jornada.Abertura,
                    jornada.Fechamento
                ),
                documentosFiscais
            );

            // The repository result is materialized, but the flattening and grouping that follow
            // are deferred, so they are recomputed each time the returned sequence is enumerated.
            // Only items implementing IItemDocumentoFiscal that are not cancelled are counted. The
            // grouping key is the pair of code and description, so one code with two descriptions
            // gives two rows. Example: lines of 2 units at 5.00 and 1 unit at 6.00 under the same
            // key give QuantidadeVendida 3 and Preco 5.50, a per-line average.
            var itensVendidos = _movimentacaoRepositoryRead
                .Find(specificationPesquisa)
                .ToListEmptyWhenNull()
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado))
                .GroupBy(g => new
                {
                    g.ProdutoServico.CodigoInterno,
                    g.ProdutoServico.Descricao
                })
                .Select(item => new ResumoJornadaItemVendidoDto
                {
                    CodigoInterno = item.Key.CodigoInterno,
                    Descricao = item.Key.Descricao,
                    QuantidadeVendida = item.Sum(x => x.Quantidade),
                    Preco = item.Average(x => x.PrecoUnitario),
                    Desconto = item.Sum(x => x.TotalDesconto),
                    Total = item.Sum(x => x.Total),
                });

            return itensVendidos;
        }

        /// <summary>
        /// The query filters only by activity, settlement and the window, without a company filter.
        /// Company ownership is decided in memory by the EmpresaReferencia of the last Historico
        /// entry, so all companies' matching installments are loaded before that Where runs.
        /// </summary>
        private IEnumerable<ResumoJornadaEspecieRecebimentoDto> ObterEspeciesRecebimentoDaJornada(Jornada jornada)
        {
            var recebimentosJornada = _parcelaRecebimentoRepositoryRead
                .Find(ParcelaRecebimentoSpecifications.PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorQuitacaoParaJornada(EntitySpecification<ParcelaRecebimento>.Ativo(), jornada.Abertura, jornada.Fechamento)))
                .Where(x => x.Historico.LastOrDefault().EmpresaReferencia.Equals(jornada.EmpresaReferencia));

            if (recebimentosJornada.IsNull())
            {
                return Enumerable.Empty<ResumoJornadaEspecieRecebimentoDto>();
            }

            // Totals settled amounts per payment species description. Example: two installments
            // settled in the same species for 30 and 70 give one row with Valor 100.
            return recebimentosJornada
                .GroupBy(g => g.EspeciePagamento.Descricao)
                .Select(z => new ResumoJornadaEspecieRecebimentoDto
                {
                    Especie = z.Key,
                    Valor = z.Sum(x => x.ValorQuitacao)
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Only shifts that are in the Fechado situation, belong to the company and fall in the
        /// window are included. ObterResumoTurno issues one additional repository query per shift.
        /// </summary>
        private IEnumerable<ResumoTurnoDto> ObterTurnosDaJornada(Jornada jornada)
        {
            var turnos = _turnoRepositoryRead.Find(TurnoSpecification.PorDataHora(TurnoSpecification.AtivoPorSituacao(TurnoSpecification.PorEmpresa(jornada.EmpresaReferencia), SituacaoTurno.Fechado), jornada.Abertura, jornada.Fechamento));

            if (!turnos.IsEmpty())
            {
                var turnosDto = turnos.Select(ObterResumoTurno).ToList();
                return turnosDto;
            }

            return Enumerable.Empty<ResumoTurnoDto>();
        }

        /// <summary>
        /// Sangria and suprimento entries are selected by the shift's user and the shift's opening
        /// and closing timestamps, not by a direct link to the shift, together with the active and
        /// type filters.
        /// </summary>
        private ResumoTurnoDto ObterResumoTurno(Turno turno)
        {
            var lancamentosTurno = _turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorDataInicialDataFinal(TurnoLancamentoSpecification.PorAtivo(TurnoLancamentoSpecification.PorTipoSangriaOuSuprimento(TurnoLancamentoSpecification.PorUsuario(turno.UsuarioReferencia))), turno.TurnoAbertura.DataHora, turno.TurnoFechamento.DataHora));
            var totalSuprimentos = lancamentosTurno.OfType<TurnoSuprimento>().Sum(x => x.Valor);
            // The sangria total is negated. If a shift's sangrias are stored as 50 and 100,
            // totalSangria becomes -150.
            var totalSangria = lancamentosTurno.OfType<TurnoSangria>().Sum(x => x.Valor) * -1;

            // The Dinheiro row subtracts suprimentos and the already negated sangria from the
            // closing cash. Example: Dinheiro 500, suprimentos 100 and totalSangria -150 give 500
            // - 100 + 150 = 550. The list always has the same 14 rows in a fixed order. Sangria
            // and Suprimento also appear as their own rows, with Sangria carrying the negated
            // total.
            var resumoTurno = new ResumoTurnoDto
            {
                Usuario = turno.Usuario.Nome,
                DataHoraAbertura = turno.TurnoAbertura.DataHora,
                DataHoraFechamento = turno.TurnoFechamento.DataHora,
                Total = turno.TurnoFechamento.Total,
                Observacao = turno.TurnoFechamento.Observacao.ToStringEmptyWhenNull(),
                ResumoTurnoLancamentos = new List<ResumoTurnoLancamentoDto>
                {
                    new ResumoTurnoLancamentoDto { Descricao = "Dinheiro", Valor = turno.TurnoFechamento.Dinheiro - totalSuprimentos - totalSangria},
                    new ResumoTurnoLancamentoDto { Descricao = "Cartão", Valor = turno.TurnoFechamento.Cartao },
                    new ResumoTurnoLancamentoDto { Descricao = "Cheque", Valor = turno.TurnoFechamento.Cheque },
                    new ResumoTurnoLancamentoDto { Descricao = "Vale", Valor = turno.TurnoFechamento.Vale },
                    new ResumoTurnoLancamentoDto { Descricao = "Vale Presente", Valor = turno.TurnoFechamento.ValePresente },
                    new ResumoTurnoLancamentoDto { Descricao = "Depósito bancário", Valor = turno.TurnoFechamento.DepositoBancario },
                    new ResumoTurnoLancamentoDto { Descricao = "DOC", Valor = turno.TurnoFechamento.Doc },
                    new ResumoTurnoLancamentoDto { Descricao = "TED", Valor = turno.TurnoFechamento.Ted },
                    new ResumoTurnoLancamentoDto { Descricao = "Carteira Digital", Valor = turno.TurnoFechamento.CarteirasDigitais },
                    new ResumoTurnoLancamentoDto { Descricao = "Outras espécies", Valor = turno.TurnoFechamento.OutrasEspecies },
                    new ResumoTurnoLancamentoDto { Descricao = "Prazo", Valor = turno.TurnoFechamento.Prazo },
                    new ResumoTurnoLancamentoDto { Descricao = "Sangria", Valor = totalSangria },
                    new ResumoTurnoLancamentoDto { Descricao = "Suprimento", Valor = totalSuprimentos },
                    new ResumoTurnoLancamentoDto { Descricao = "Crédito loja", Valor = turno.TurnoFechamento.CreditoLoja }
                }
            };

            // The condition keeps entries that are a TurnoSuprimento or a TurnoSangria; every
            // other type is skipped. Each entry's Valor is copied as stored, so sangria details
            // are not negated, unlike the Sangria total row above.
            var detalhamentos = new List<DetalhamentoSangriaSuprimentoDto>();
            foreach (var lancamento in lancamentosTurno)
            {
                if (!lancamento.IsNot<TurnoSuprimento>() || !lancamento.IsNot<TurnoSangria>())
                {
                    detalhamentos.Add(new DetalhamentoSangriaSuprimentoDto
                    {
                        Descricao = lancamento.Is<TurnoSuprimento>() ? "Suprimento" : "Sangria",
                        DataHora = lancamento.DataHora,
                        Valor = lancamento.Valor,
                        Observacao = lancamento.Observacao
                    });
                }
            }

            // Set after the main initializer because the detail list is built by iterating the
            // same lancamentosTurno result used for the totals.
            resumoTurno.DetalhamentosSangriaSuprimento = detalhamentos;

            return resumoTurno;
        }
    }
}
