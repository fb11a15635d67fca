/*
 * Maps the EfdContribuicao parameters entity to GeradorArquivoEfdContribuicaoDto and back.
 * ProjectedAsDto copies each field one to one and turns a null entity into the
 * GeradorArquivoEfdContribuicaoDtoNull null object. Morfar maps that null object back to null.
 * Otherwise it feeds every DTO field, plus the caller's company reference, into a FluentFactory
 * builder and calls Criar.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ParametrosArquivoEfdContribuicaoProjection
    {
        /// <summary>
        /// Id becomes a string via ToStringEmptyWhenDefault, and NumeroRecibo, IdentificacaoScp and
        /// DescricaoScp go through ToStringEmptyWhenNull. The indicator and revenue fields are
        /// copied unchanged.
        /// </summary>
        public static GeradorArquivoEfdContribuicaoDto ProjectedAsDto(this ParametrosArquivoEfdContribuicao obj)
        {
            if (obj != null)
            {
                return new GeradorArquivoEfdContribuicaoDto()
                {
                    Id = obj.Id.ToStringEmptyWhenDefault(),
                    IndicadorDeSituacaoEspecial = obj.IndicadorDeSituacaoEspecial,
                    Finalidade = obj.Finalidade,
                    NumeroRecibo = obj.NumeroRecibo.ToStringEmptyWhenNull(),
                    IndicadorDeIncidenciaTributaria = obj.IndicadorDeIncidenciaTributaria,
                    IndicadorDeMetodoDeApropriacaoDeCreditos = obj.IndicadorDeMetodoDeApropriacaoDeCreditos,
                    IndicadorDoTipoDeContribuicao = obj.IndicadorDoTipoDeContribuicao,
                    AtividadePreponderante = obj.AtividadePreponderante,
                    IndicadorNaturezaPessoaJuridica = obj.IndicadorNaturezaPessoaJuridica,
                    ContribuinteDoIpi = obj.ContribuinteDoIpi,
                    ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno = obj.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno,
                    ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno = obj.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno,
                    ReceitaBrutaNaoCumulativaExportacao = obj.ReceitaBrutaNaoCumulativaExportacao,
                    ReceitaBrutaCumulativa = obj.ReceitaBrutaCumulativa,
                    ReceitaBrutaTotal = obj.ReceitaBrutaTotal,
                    IdentificacaoScp = obj.IdentificacaoScp.ToStringEmptyWhenNull(),
                    DescricaoScp = obj.DescricaoScp.ToStringEmptyWhenNull()
                };
            }
            // Returning a null object instead of null lets callers use the DTO without a null
            // check, and it is the marker Morfar tests for.
            return new GeradorArquivoEfdContribuicaoDtoNull();
        }

        /// <summary>
        /// empresaReferencia is not part of the DTO; the caller supplies it, and it is set on the
        /// builder next to the DTO's Id.
        /// </summary>
        public static ParametrosArquivoEfdContribuicao Morfar(this GeradorArquivoEfdContribuicaoDto dto, string empresaReferencia)
        {
            // This returns before any builder is created, so the null object never reaches the
            // factory.
            if (dto.Is<GeradorArquivoEfdContribuicaoDtoNull>()) return null;

            // Fields go to the builder unchanged and in the same order as in ProjectedAsDto, which
            // keeps the two mappings easy to compare when a field is added. The entity exists only
            // after Criar.
            return FluentFactory<ParametrosArquivoEfdContribuicaoFactory>.Init()
                .SetarId(dto.Id)
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarIndicadorDeSituacaoEspecial(dto.IndicadorDeSituacaoEspecial)
                .SetarFinalidade(dto.Finalidade)
                .SetarNumeroRecibo(dto.NumeroRecibo)
                .SetarIndicadorDeIncidenciaTributaria(dto.IndicadorDeIncidenciaTributaria)
                .SetarIndicadorDeMetodoDeApropriacaoDeCreditos(dto.IndicadorDeMetodoDeApropriacaoDeCreditos)
                .SetarIndicadorDoTipoDeContribuicao(dto.IndicadorDoTipoDeContribuicao)
                .SetarAtividadePreponderante(dto.AtividadePreponderante)
                .SetarIndicadorNaturezaPessoaJuridica(dto.IndicadorNaturezaPessoaJuridica)
                .SetarContribuinteDoIpi(dto.ContribuinteDoIpi)
                .SetarReceitaBrutaNaoCumulativaTributadaNoMercadoInterno(dto.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno)
                .SetarReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno(dto.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno)
                .SetarReceitaBrutaNaoCumulativaExportacao(dto.ReceitaBrutaNaoCumulativaExportacao)
                .SetarReceitaBrutaCumulativa(dto.ReceitaBrutaCumulativa)
                .SetarReceitaBrutaTotal(dto.ReceitaBrutaTotal)
                .SetarIdentificacaoScp(dto.IdentificacaoScp)
                .SetarDescricaoScp(dto.DescricaoScp)
                .Criar();
        }
    }
}
