/*
 * Builds shift (turno) reports from read-only repositories. ObterResumoTurno loads one shift by
 * its ObjectId string and collects the same user's active sangria and suprimento entries between
 * the shift's opening and closing times. It turns the closing totals into a per-payment-method
 * summary and adds a per-entry detail list. ObterListaConferenciaTurno finds a user's active
 * closed shifts in a date range and builds one conferencia result per shift through
 * ObterConferenciaTurno.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class TurnoRelatorioAppService : ITurnoRelatorioAppService
    {
        #region Properties

        /// <summary>
        /// Read-only repositories, set once by the constructor and never reassigned; every query
        /// the class runs goes through one of them.
        /// </summary>
        private readonly ITurnoRepositoryRead _turnoRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<TurnoLancamento> _turnoLancamentoRepositoryRead;
        private readonly MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        #endregion

        #region Constructors

        /// <summary>
        /// Stores each injected repository as given, with no validation, so the service holds no
        /// state beyond these references.
        /// </summary>
        public TurnoRelatorioAppService(ITurnoRepositoryRead turnoRepositoryRead,
                                        MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<TurnoLancamento> turnoLancamentoRepositoryRead,
                                        IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                        MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
                                        IUsuarioRepositoryRead usuarioRepositoryRead,
                                        IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
                                        IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
                                        IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead)
        {
            this._turnoRepositoryRead = turnoRepositoryRead;
            this._turnoLancamentoRepositoryRead = turnoLancamentoRepositoryRead;
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this._abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            this._usuarioRepositoryRead = usuarioRepositoryRead;
            this._parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            this._movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            this._recebimentoRepositoryRead = recebimentoRepositoryRead;
        }

        #endregion

        #region Methods

        public ResumoTurnoDto ObterResumoTurno(string turnoReferencia)
        {
            // ObjectId.Parse throws on a malformed reference, so only a well-formed id that
            // matches no shift reaches the null return below.
            var turno = _turnoRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(turnoReferencia));

            // Callers must handle a null result for an unknown shift; past this point the code
            // reads TurnoAbertura, TurnoFechamento and Usuario from the loaded shift.
            if (turno == null)
                return null;

            // The specifications nest inside-out: by the shift's user, then sangria-or-suprimento
            // type, then active, then the window from opening to closing time. Entries are matched
            // by user and time rather than by shift id, so any qualifying entry of that user
            // inside the window is counted.
            IEnumerable<TurnoLancamento> lancamentos = _turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorDataInicialDataFinal(TurnoLancamentoSpecification.PorAtivo(TurnoLancamentoSpecification.PorTipoSangriaOuSuprimento(TurnoLancamentoSpecification.PorUsuario(turno.UsuarioReferencia))), turno.TurnoAbertura.DataHora, turno.TurnoFechamento.DataHora));
            
            // The query result is enumerated here, again on the next line and again in the loop
            // below; each pass filters by concrete type.
            var totalSuprimento = lancamentos.OfType<TurnoSuprimento>().Sum(x => x.Valor);
            // The summed sangria values have their sign flipped, so if the sangria entries sum to
            // -50, totalSangria is 50.
            var totalSangria = lancamentos.OfType<TurnoSangria>().Sum(x => x.Valor) * -1;

            var resumo = new ResumoTurnoDto()
            {
                Usuario = turno.Usuario.Nome,
                DataHoraAbertura = turno.TurnoAbertura.DataHora,
                DataHoraFechamento = turno.TurnoFechamento.DataHora,
                Total = turno.TurnoFechamento.Total,
                Observacao = turno.TurnoFechamento.Observacao.ToStringEmptyWhenNull(),
                ResumoTurnoLancamentos = new List<ResumoTurnoLancamentoDto>() {
                    new ResumoTurnoLancamentoDto()
                    {
                        // The cash line is the closing cash minus both movements. With Dinheiro
                        // 500, totalSuprimento 100 and totalSangria 50, this shows 350; a positive
                        // sangria sum of 50 would give totalSangria -50 and 450 instead.
                        Descricao = "Dinheiro",
                        Valor = turno.TurnoFechamento.Dinheiro - totalSuprimento - totalSangria,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Cartão",
                        Valor = turno.TurnoFechamento.Cartao,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Cheque",
                        Valor = turno.TurnoFechamento.Cheque,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Vale",
                        Valor = turno.TurnoFechamento.Vale,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Vale Presente",
                        Valor = turno.TurnoFechamento.ValePresente,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Depósito bancário",
                        Valor = turno.TurnoFechamento.DepositoBancario,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "DOC",
                        Valor = turno.TurnoFechamento.Doc,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "TED",
                        Valor = turno.TurnoFechamento.Ted,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Carteira Digital",
                        Valor = turno.TurnoFechamento.CarteirasDigitais,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Outras espécies",
                        Valor = turno.TurnoFechamento.OutrasEspecies,
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Prazo",
                        Valor = turno.TurnoFechamento.Prazo
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Sangria",
                        Valor = totalSangria
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Suprimento",
                        Valor = totalSuprimento
                    },
                    new ResumoTurnoLancamentoDto()
                    {
                        Descricao = "Crédito loja",
                        Valor = turno.TurnoFechamento.CreditoLoja
                    },
                }
            };

            // Detail rows are built in the same order the repository returned the entries; an
            // empty list is still assigned when no entries match.
            List<DetalhamentoSangriaSuprimentoDto> detalhamentosSangriaSuprimento = new List<DetalhamentoSangriaSuprimentoDto>();

            foreach (var lancamento in lancamentos)
            {
                // Keeps an entry when either IsNot check is false, so only the suprimento and
                // sangria subtypes produce detail rows.
                if (!HelperObject.IsNot<TurnoSuprimento>(lancamento) || !HelperObject.IsNot<TurnoSangria>(lancamento))
                {
                    // Unlike the summary line, the detail row carries the entry's raw Valor with
                    // no sign flip. Any entry that is not a suprimento is labelled Sangria.
                    detalhamentosSangriaSuprimento.Add(new DetalhamentoSangriaSuprimentoDto
                    {
                        Descricao = HelperObject.Is<TurnoSuprimento>(lancamento) ? "Suprimento" : "Sangria",
                        DataHora = lancamento.DataHora,
                        Valor = lancamento.Valor,
                        Observacao = lancamento.Observacao,
                    });
                }
            }

            // The detail list is attached after the object initializer, so the summary lines above
            // never depend on it.
            resumo.DetalhamentosSangriaSuprimento = detalhamentosSangriaSuprimento;

            return resumo;
        }

        public List<ConferenciaTurnoDto> ObterListaConferenciaTurno(string usuarioReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // Filters on shifts in the Fechamento situation that are active and belong to the
            // user; a malformed user reference makes ObjectId.Parse throw before any query runs.
            var filtro = TurnoSpecification.AtivoPorSituacaoEPorUsuario(Infrastructure.Crosscutting.Enum.SituacaoTurno.Fechamento, MongoDB.Bson.ObjectId.Parse(usuarioReferencia));
            // The date window wraps the first filter, so both conditions apply together.
            var filtroDatas = TurnoSpecification.PorDataHora(filtro, dataInicial, dataFinal);

            // No matching shifts yields an empty list rather than null.
            var turnos = this._turnoRepositoryRead.Find(filtroDatas);

            var lista = new List<ConferenciaTurnoDto>();

            foreach (var turno in turnos)
            {
                // Each shift's id is converted back to a string and passed on, so every shift
                // costs its own ObterConferenciaTurno call. Results keep the repository's order,
                // one entry per shift found.
                var resultadoTurno = this.ObterConferenciaTurno(turno.Id.ToString());
                lista.Add(resultadoTurno);
            }

            return lista;
        }

        #endregion
    }
}
