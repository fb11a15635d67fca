/*
 * Projects shifts (Turno) and their closing data into DTOs, in a full version and in a mobile
 * version. The full TurnoDto takes opening values from TurnoAbertura, projects the user with the
 * supplied Sistema, and nests the closing, audit and history data. The mobile version formats
 * dates as text and nests a reduced closing DTO. Null entities become matching null-object DTOs,
 * and empty collections become empty sequences.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Turnos
{
    public static class TurnoProjection
    {
        /// <summary>
        /// TurnoAbertura is read directly, so it must not be null; closing and audit go through
        /// their own null-aware projections. Sistema is needed only to project Usuario. The DTO
        /// built here is then passed with the turno to another ProjectedAsDto overload, whose
        /// result is what the caller gets.
        /// </summary>
        public static TurnoDto ProjectedAsDto(this Turno turno, Sistema sistema)
        {
            if (turno.IsNull())
            {
                return new TurnoDtoNull();
            }

            return new TurnoDto
            {
                SaldoInicial = turno.TurnoAbertura.SaldoInicial,
                Observacao = turno.TurnoAbertura.Observacao.ToStringEmptyWhenNull(),
                DataHoraAbertura = turno.TurnoAbertura.DataHora,
                TurnoFechado = turno.TurnoFechado,
                TurnoConferido = turno.TurnoConferido,
                Usuario = turno.Usuario.ProjectedAsDto(sistema),
                Fechamento = turno.TurnoFechamento.ProjectedAsDto(),
                Conferencia = turno.TurnoConferencia.ProjectedAsDto(),
                IsMobile = turno.TurnoAbertura.IsMobile,
                Historicos = turno.ObterHistoricos()
            }.ProjectedAsDto(turno);
        }

        public static IEnumerable<TurnoDto> ProjetedAsCollectionDto(this IEnumerable<Turno> turnos, Sistema sistema)
        {
            var turnosList = turnos.ToListEmptyWhenNull();

            if (!turnosList.Any())
            {
                IEnumerable<TurnoDto> retorno = Enumerable.Empty<TurnoDtoNull>();
                return retorno;
            }

            // The lambda captures sistema, so every shift in the sequence is projected with the
            // same one. Like Select in general, it runs only when the result is enumerated.
            return turnosList.Select(x => x.ProjectedAsDto(sistema));
        }

        /// <summary>
        /// Field names change here: Dinheiro is exposed as TotalEspecie, and each other amount gets
        /// a "Total" prefix. A closing with no stock list gets an empty EstoquesFechamento. Empty
        /// and absent lists therefore look the same to the consumer.
        /// </summary>
        public static FechamentoDto ProjectedAsDto(this TurnoFechamento fechamento)
        {
            if (fechamento.IsNull())
            {
                return new FechamentoDtoNull();
            }

            return new FechamentoDto
            {
                DataHoraFechamento = fechamento.DataHora,
                Observacao = fechamento.Observacao.ToStringEmptyWhenNull(),
                TotalCartao = fechamento.Cartao,
                TotalCheque = fechamento.Cheque,
                TotalEspecie = fechamento.Dinheiro,
                TotalVale = fechamento.Vale,
                TotalDepositoBancario = fechamento.DepositoBancario,
                TotalTed = fechamento.Ted,
                TotalDoc = fechamento.Doc,
                TotalValePresente = fechamento.ValePresente,
                TotalOutrasEspecies = fechamento.OutrasEspecies,
                TotalCarteirasDigitais = fechamento.CarteirasDigitais,
                TotalPrazo = fechamento.Prazo,
                TotalCreditoLoja = fechamento.CreditoLoja,
                EstoquesFechamento = fechamento.EstoquesFechamento?.ProjetedAsCollectionDto() ?? Enumerable.Empty<EstoqueFechamentoDtoNull>()
            };
        }

        /// <summary>
        /// The product reference goes through ToStringEmptyWhenDefault, so an unset reference is
        /// not turned into the text of a default value.
        /// </summary>
        public static EstoqueFechamentoDto ProjectedAsDto(this EstoqueFechamento estoqueFechamento)
        {
            if (estoqueFechamento.IsNull())
            {
                return new EstoqueFechamentoDtoNull();
            }

            return new EstoqueFechamentoDto
            {
                ProdutoServicoReferencia = estoqueFechamento.ProdutoServicoReferencia.ToStringEmptyWhenDefault(),
                Descricao = estoqueFechamento.Descricao.ToStringEmptyWhenNull(),
                QuantidadeSaldo = estoqueFechamento.QuantidadeSaldo
            };
        }

        public static IEnumerable<EstoqueFechamentoDto> ProjetedAsCollectionDto(
            this IEnumerable<EstoqueFechamento> estoquesFechamento)
        {
            var estoqueFechamentosList = estoquesFechamento.ToListEmptyWhenNull();

            if (!estoqueFechamentosList.Any())
            {
                IEnumerable<EstoqueFechamentoDto> retorno = Enumerable.Empty<EstoqueFechamentoDtoNull>();
                return retorno;
            }

            // The method group resolves to the EstoqueFechamento overload because the compiler
            // picks it from the list's element type.
            return estoqueFechamentosList.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Unlike the full TurnoDto, this carries no user, audit, history or stock data, and it
        /// needs no Sistema. The opening time is a preformatted string with the pattern "dd/MM/yyyy
        /// HH:mm" rather than a date value.
        /// </summary>
        public static TurnoMobileDto ProjectedAsMobileDto(this Turno turno)
        {
            if (turno.IsNull())
            {
                return new TurnoMobileDtoNull();
            }

            return new TurnoMobileDto
            {
                SaldoInicial = turno.TurnoAbertura.SaldoInicial,
                Observacao = turno.TurnoAbertura.Observacao.ToStringEmptyWhenNull(),
                DataHoraAbertura = turno.TurnoAbertura.DataHora.ToString("dd/MM/yyyy HH:mm"),
                FechamentoMobile = turno.TurnoFechamento.ProjectedAsMobileDto()
            }.ProjectedAsDto(turno);
        }

        /// <summary>
        /// Carries the same amounts as the full FechamentoDto, with Dinheiro again mapped to
        /// TotalEspecie. It leaves out the stock list, and the closing time is text with the
        /// pattern "dd/MM/yyyy HH:mm".
        /// </summary>
        public static FechamentoMobileDto ProjectedAsMobileDto(this TurnoFechamento turnoFechamento)
        {
            if (turnoFechamento.IsNull())
            {
                return new FechamentoMobileDtoNull();
            }

            return new FechamentoMobileDto
            {
                DataHoraFechamento = turnoFechamento.DataHora.ToString("dd/MM/yyyy HH:mm"),
                Observacao = turnoFechamento.Observacao.ToStringEmptyWhenNull(),
                TotalCartao = turnoFechamento.Cartao,
                TotalCheque = turnoFechamento.Cheque,
                TotalEspecie = turnoFechamento.Dinheiro,
                TotalVale = turnoFechamento.Vale,
                TotalDepositoBancario = turnoFechamento.DepositoBancario,
                TotalTed = turnoFechamento.Ted,
                TotalDoc = turnoFechamento.Doc,
                TotalValePresente = turnoFechamento.ValePresente,
                TotalOutrasEspecies = turnoFechamento.OutrasEspecies,
                TotalCarteirasDigitais = turnoFechamento.CarteirasDigitais,
                TotalPrazo = turnoFechamento.Prazo,
                TotalCreditoLoja = turnoFechamento.CreditoLoja
            };
        }
    }
}
