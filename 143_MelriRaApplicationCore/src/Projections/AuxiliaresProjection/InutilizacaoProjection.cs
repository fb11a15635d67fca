/*
 * Projects Inutilizacao records, each covering a numbered range from NumeroInicial to NumeroFinal,
 * into DTOs together with their history entries. It also builds an Inutilizacao back from a DTO,
 * the issuing Emitente and a user name. The outward path fills the DTO from the aggregate, then
 * overlays status, reason, protocol and time from the current history entry when that entry is a
 * HistoricoInutilizacaoProcessado. Finally, EntityProjection adds the shared entity fields.
 * History entries are handled by private overloads with the same names, chosen by parameter type.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class InutilizacaoProjection
    {
        public static InutilizacaoDto ProjectedAsDto(this Inutilizacao inutilizacao)
        {
            if (inutilizacao.IsNull())
                return (InutilizacaoDto)new InutilizacaoDtoNull();

            var inutilizacaoDto = new InutilizacaoDto
            {
                Cnpj = inutilizacao.Cnpj,
                Situacao = inutilizacao.Situacao.RetornarDescricao(),
                DataHora = inutilizacao.Historico.DataHora,
                Ano = inutilizacao.Ano,
                Modelo = inutilizacao.Modelo,
                Serie = inutilizacao.Serie.ToStringEmptyWhenNull(),
                NumeroInicial = inutilizacao.NumeroInicial,
                NumeroFinal = inutilizacao.NumeroFinal,
                Justificativa = inutilizacao.Justificativa.ToStringEmptyWhenNull(),
                Efetivado = inutilizacao.Situacao == SituacaoInutilizacao.Homologado,
                Historicos = inutilizacao.Historicos.ProjectedAsCollectionDto(),
            };

            // The action receives Historico as a HistoricoInutilizacaoProcessado. It replaces the
            // DataHora set above and fills CodigoStatus, Motivo and Protocolo, which the
            // initializer leaves unset.
            inutilizacao.Historico.ToDo<HistoricoInutilizacaoProcessado>(x =>
            {
                inutilizacaoDto.CodigoStatus = x.CodigoStatus;
                inutilizacaoDto.Motivo = x.Motivo.ToStringEmptyWhenNull();
                inutilizacaoDto.Protocolo = x.Protocolo.ToStringEmptyWhenNull();
                inutilizacaoDto.DataHora = x.DataHora;
            });

            // EntityProjection adds the shared entity data taken from the aggregate. The cast back
            // is needed because that call does not return InutilizacaoDto itself.
            return (InutilizacaoDto)EntityProjection.ProjectedAsDto(inutilizacaoDto,
                inutilizacao);
        }

        /// <summary>
        /// Private overload reached through the Historicos collection projection. A null entry
        /// becomes HistoricoInutilizacaoDtoNull rather than null.
        /// </summary>
        private static HistoricoInutilizacaoDto ProjectedAsDto(this HistoricoInutilizacao historico)
        {
            if (historico.IsNull())
                return new HistoricoInutilizacaoDtoNull();

            var historicoDto = new HistoricoInutilizacaoDto
            {
                Situacao = historico.Situacao.RetornarDescricao(),
                DataHora = historico.DataHora,
                NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                Observacao = historico.Motivo.ToStringEmptyWhenNull()
            };

            // For processed entries, Observacao is replaced by status code, reason and protocol
            // joined by single spaces. For example, code 5, reason R and protocol P give "5 R P",
            // and missing parts leave blank gaps between the spaces.
            historico.ToDo<HistoricoInutilizacaoProcessado>(x => historicoDto.Observacao = $"{x.CodigoStatus} {x.Motivo.ToStringEmptyWhenNull()} {x.Protocolo.ToStringEmptyWhenNull()}");

            return historicoDto;
        }

        public static IEnumerable<InutilizacaoDto> ProjectedAsCollectionDto(this IEnumerable<Inutilizacao> inutilizacoes)
        {
            var inutilizacoesList = inutilizacoes.ToListEmptyWhenNull();
            // Both collection methods return a lazy Select over the copied list, or a new empty
            // List when there is nothing to map.
            if (inutilizacoesList.Any())
                return inutilizacoesList.Select(ProjectedAsDto);
            else
                return new List<InutilizacaoDto>();
        }

        private static IEnumerable<HistoricoInutilizacaoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoInutilizacao> historicos)
        {
            var historicosList = historicos.ToListEmptyWhenNull();
            if (historicosList.Any())
                return historicosList.Select(ProjectedAsDto);
            else
                return new List<HistoricoInutilizacaoDto>();
        }

        public static Inutilizacao Morfar(this InutilizacaoDto inutilizacaoDto, Emitente empresa, string nomeUsuario)
        {
            // A null-object DTO maps back to null, the inverse of what ProjectedAsDto returns for
            // a null aggregate.
            if (inutilizacaoDto.Is<InutilizacaoDtoNull>())
                return null;

            // Company id, CNPJ and the UF IBGE code come from the Emitente, not the DTO. The UF
            // code walks Carteira, the main national address, the municipality and the UF, so the
            // call throws if any link in that chain is null.
            var inutilizacao = FluentFactory<InutilizacaoFactory>.Init()
                .SetarEmpresaReferencia(empresa.Id)
                .SetarCnpj(empresa.Cnpj)
                .SetarCodigoIbgeUf(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                .SetarAtivo(inutilizacaoDto.Ativo)
                .SetarVersao(inutilizacaoDto.Versao)
                .SetarId(inutilizacaoDto.Id)
                .SetarAno(inutilizacaoDto.Ano)
                .SetarModelo(inutilizacaoDto.Modelo)
                .SetarSerie(inutilizacaoDto.Serie)
                .SetarNumeroInicial(inutilizacaoDto.NumeroInicial)
                .SetarNumeroFinal(inutilizacaoDto.NumeroFinal)
                .SetarJustificativa(inutilizacaoDto.Justificativa)
                .SetarNomeUsuario(nomeUsuario)
                .Criar();

            // The direct cast throws if Criar returns another type, unlike the as casts used in
            // the other projections.
            return (Inutilizacao)inutilizacao;
        }
    }
}
