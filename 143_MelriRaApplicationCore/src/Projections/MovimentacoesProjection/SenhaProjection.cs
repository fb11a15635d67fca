/*
 * Projects Senha domain objects and their SituacaoSenha and HistoricoSenha children into DTOs,
 * including a mobile variant, and turns a SenhaDto back into a Senha through a fluent factory. The
 * single-object projections return the matching DtoNull instance for null input. The collection
 * projections return an empty sequence instead of null. SenhaDto projection nests the situation
 * and history projections defined alongside it.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Senhas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Senhas;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class SenhaProjection
    {
        public static SenhaDto ProjectedAsDto(this Senha senha)
        {
            if (senha.IsNull())
            {
                return new SenhaDtoNull();
            }
            // The initializer result is passed, together with the source senha, to a further
            // ProjectedAsDto overload, and that overload's return value is what the caller
            // receives.
            return new SenhaDto()
            {
                Valor = senha.Valor.ToStringEmptyWhenNull(),
                NumeroPainel = senha.NumeroPainel,
                Situacao  = senha.Situacao.ProjectedAsDto(),
                Historicos = senha.Historicos.ProjectedAsCollectionDto()
            }.ProjectedAsDto(senha);
        }

        public static SituacaoSenhaDto ProjectedAsDto(this SituacaoSenha situacaoSenha)
        {
            if ( situacaoSenha.IsNull())
            {
                return new SituacaoSenhaDtoNull();
            }

            return new SituacaoSenhaDto()
            {
                Codigo = situacaoSenha.Codigo,
                Descricao = situacaoSenha.Descricao.ToStringEmptyWhenNull(),
                Cor = situacaoSenha.Cor.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<HistoricoSenhaDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoSenha> historicos)
        {
            // The list is checked once. When it has elements, the result is a lazy Select, so each
            // element is projected during enumeration and projected again on every re-enumeration.
            var historicosLista = historicos.ToListEmptyWhenNull();
            if (historicosLista.Any())
            {
                return historicosLista.Select(ProjectedAsDto);
            }
            // The empty List<HistoricoSenhaDtoNull> is returned as IEnumerable<HistoricoSenhaDto>
            // through interface covariance, so callers get an empty sequence and not null.
            IEnumerable<HistoricoSenhaDto> historicoSenhaDtoNullList = new List<HistoricoSenhaDtoNull>();
            return historicoSenhaDtoNullList;
        }

        public static HistoricoSenhaDto ProjectedAsDto(this HistoricoSenha historico)
        {
            if (historico.IsNull())
            {
                return new HistoricoSenhaDtoNull();
            }

            // NomeUsuario is lowercased and then passed to PrimeiraLetraMaiuscula. A null name
            // short-circuits the ?. chain, and ?? turns the result into an empty string.
            return new HistoricoSenhaDto()
            {
                SituacaoSenha = historico.SituacaoSenha.ProjectedAsDto(),
                DataHora = historico.DataHora,
                NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                Observacao = historico.Observacao.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<SenhaDto> ProjectedAsCollectionDto(this IEnumerable<Senha> senhas)
        {
            var senhasLista = senhas.ToListEmptyWhenNull();
            if (senhasLista.Any())
            {
                return senhasLista.Select(ProjectedAsDto);
            }
            IEnumerable<SenhaDto> senhaDtoNullList = new List<SenhaDtoNull>();
            return senhaDtoNullList;
        }

        public static SenhaMobileDto ProjectedAsSenhaMobileDto(this Senha senha)
        {
            if (senha.IsNull())
            {
                return new SenhaMobileDtoNull();
            }
            // Unlike the SenhaDto projection, Valor is copied without ToStringEmptyWhenNull, and
            // the timestamp comes from senha.Historico. In the format string, / and : are
            // culture-sensitive separators, so the text depends on the current culture.
            return new SenhaMobileDto()
            {
                Valor = senha.Valor,
                Situacao = senha.Situacao.ProjectedAsDto(),
                DataUltimaAlteracao = senha.Historico.DataHora.ToString("dd/MM/yyyy HH:mm:ss")
            }.ProjectedAsDto(senha);
        }

        public static IEnumerable<SenhaMobileDto> ProjectedAsSenhaMobileCollectionDto(this IEnumerable<Senha> senhas)
        {
            var senhasLista = senhas.ToListEmptyWhenNull();
            if (senhasLista.Any())
            {
                return senhasLista.Select(ProjectedAsSenhaMobileDto);
            }
            IEnumerable<SenhaMobileDto> senhaDtoNullList = new List<SenhaMobileDtoNull>();
            return senhaDtoNullList;
        }

        public static Senha Morfar(this SenhaDto senhaDto, int numeroPainel, string nomeUsuario)
        {
            if (!senhaDto.Is<SenhaDtoNull>())
            {
                // Only Valor and Id come from the DTO, while the panel number and user name come
                // from the parameters. Criar must run after the setters. A SenhaDtoNull yields
                // null.
                return FluentFactory<SenhaFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarValor(senhaDto.Valor)
                .SetarNumeroPainel(numeroPainel)
                .SetarId(senhaDto.Id)
                .Criar();
                    
            }
            return null;
        }
    }
}
