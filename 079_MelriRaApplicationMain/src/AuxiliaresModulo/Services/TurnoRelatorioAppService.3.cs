/*
 * Builds parts of the shift conference report and the withdrawal and supply listing. A fixed list
 * pairs each payment kind's key with its report label. ObterValorInformadoNoTurno matches those
 * labels to pick the amount declared when the shift was closed.
 * PreencherEspecieRecebimentoSemMovimentacao uses that lookup to add a report row for a payment
 * kind that had no movement. ObterSangriasSuprimentosPeriodo works on its own: it lists the
 * withdrawals and supplies in a date range, with signed values and the user's name.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class TurnoRelatorioAppService : ITurnoRelatorioAppService
    {
        #region Methods

        /// <summary>
        /// Appends to the caller's list, so repeated calls for the same kind add duplicate rows.
        /// </summary>
        private void PreencherEspecieRecebimentoSemMovimentacao(KeyValuePair<string, string> especie, Turno turno,
            List<DadosRelatorioConferenciaTurnoItemDto> especiesRecebimento)
        {
            // Only especie.Value is used, as both the row text and the lookup label; especie.Key
            // plays no part here. The calculated value is zero because there was no movement.
            var itemSemMovimentacao = new DadosRelatorioConferenciaTurnoItemDto
            {
                Descricao = especie.Value,
                ValorCalculado = decimal.Zero,
                ValorInformado = ObterValorInformadoNoTurno(turno, especie.Value)
            };

            especiesRecebimento.Add(itemSemMovimentacao);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A new list is built on every read. Each Value must equal, character for character, a
        /// label tested in ObterValorInformadoNoTurno, or the lookup falls back to the "Outras
        /// espécies" amount.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> PropriedadesValores
        {
            get
            {
                return new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("Dinheiro", "Dinheiro"),
                    new KeyValuePair<string, string>("Cartao", "Cartão"),
                    new KeyValuePair<string, string>("Cheque", "Cheque"),
                    new KeyValuePair<string, string>("Vale", "Vale"),
                    new KeyValuePair<string, string>("DepositoBancario", "Depósito bancário"),
                    new KeyValuePair<string, string>("Ted", "TED"),
                    new KeyValuePair<string, string>("Doc", "DOC"),
                    new KeyValuePair<string, string>("ValePresente", "Vale Presente"),
                    new KeyValuePair<string, string>("OutrasEspecies", "Outras espécies"),
                    new KeyValuePair<string, string>("CarteirasDigitais", "Carteira Digital"),
                    new KeyValuePair<string, string>("CreditoLoja", "Crédito loja"), 
                    new KeyValuePair<string, string>("Prazo", "Prazo")
                };
            }
        }

        #endregion

        /// <summary>
        /// Both dates are passed unchanged to the specification, which decides whether the bounds
        /// are inclusive.
        /// </summary>
        public IEnumerable<SangriasSuprimentosPeriodoDto> ObterSangriasSuprimentosPeriodo(DateTime dataInicial,
          DateTime dataFinal)
        {
            // Users are loaded once, before the query, and only active ones. An entry whose user
            // is inactive or not found gets an empty Usuario instead of failing.
            var usuarios =
                _usuarioRepositoryRead.Find(UsuarioSpecifications.Ativo())
                    .ToListEmptyWhenNull();

            // The filters nest, date over active over type, so only active withdrawals or supplies
            // in the range are mapped. Any entry that is not a TurnoSuprimento is cast to
            // TurnoSangria, which relies on that type filter. Withdrawals are negated: a
            // withdrawal of 50 is listed as -50, while a supply of 50 stays 50, so summing Valor
            // gives the net movement. The result is materialized with ToList.
            return _turnoLancamentoRepositoryRead.Find(
               TurnoLancamentoSpecification
                .PorDataInicialDataFinal(
                    TurnoLancamentoSpecification.PorAtivo(
                        TurnoLancamentoSpecification.PorTipoSangriaOuSuprimento()), dataInicial,
                    dataFinal))
                .Select(
                    turnoLancamento => new SangriasSuprimentosPeriodoDto
                    {
                        DataHora = turnoLancamento.DataHora,
                        Tipo =
                            turnoLancamento.Is<TurnoSuprimento>()
                                ? "Suprimento"
                                : "Sangria",
                        Valor =
                            turnoLancamento.Is<TurnoSuprimento>()
                                ? turnoLancamento.Valor
                                : turnoLancamento.Valor*decimal.MinusOne,
                        Especie =
                            turnoLancamento.Is<TurnoSuprimento>()
                                ? turnoLancamento.To<TurnoSuprimento>().EspecieRecebimento.Descricao
                                : turnoLancamento.To<TurnoSangria>().EspecieRecebimento.Descricao,
                        Observacao = turnoLancamento.Observacao,
                        Usuario = usuarios.FirstOrDefault(x => x.Id.Equals(turnoLancamento.UsuarioReferencia))?.Nome ?? string.Empty,
                    
                    })
                .ToList();
        }

        /// <summary>
        /// Maps a payment label to the matching amount in the shift's closing record.
        /// </summary>
        private decimal ObterValorInformadoNoTurno(Turno turno, string especieRecebimentoDescricao)
        {
            // An open shift returns zero without reading TurnoFechamento.
            if (!turno.TurnoFechado)
            {
                return decimal.Zero;
            }
            // Comparisons are exact and case-sensitive, so "dinheiro" would not match here and
            // would reach the fallback.
            if (especieRecebimentoDescricao == "Dinheiro")
            {
                return turno.TurnoFechamento.Dinheiro;
            }
            if (especieRecebimentoDescricao == "Cartão")
            {
                return turno.TurnoFechamento.Cartao;
            }
            if (especieRecebimentoDescricao == "Cheque")
            {
                return turno.TurnoFechamento.Cheque;
            }
            if (especieRecebimentoDescricao == "Vale")
            {
                return turno.TurnoFechamento.Vale;
            }
            if (especieRecebimentoDescricao == "Depósito bancário")
            {
                return turno.TurnoFechamento.DepositoBancario;
            }
            if (especieRecebimentoDescricao == "TED")
            {
                return turno.TurnoFechamento.Ted;
            }
            if (especieRecebimentoDescricao == "DOC")
            {
                return turno.TurnoFechamento.Doc;
            }
            if (especieRecebimentoDescricao == "Outras espécies")
            {
                return turno.TurnoFechamento.OutrasEspecies;
            }
            if (especieRecebimentoDescricao == "Carteira Digital")
            {
                return turno.TurnoFechamento.CarteirasDigitais;
            }
            if (especieRecebimentoDescricao == "Prazo")
            {
                return turno.TurnoFechamento.Prazo;
            }
            else if (especieRecebimentoDescricao == "Vale Presente")
            {
                return turno.TurnoFechamento.ValePresente;
            }
            else if (especieRecebimentoDescricao == "Crédito loja")
            {
                return turno.TurnoFechamento.CreditoLoja;
            }
            // Any label not tested above returns the "Outras espécies" amount. For example, "Vale
            // presente" in lower case would report OutrasEspecies, not ValePresente.
            return turno.TurnoFechamento.OutrasEspecies;
        }
    }
}
