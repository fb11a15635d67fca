/*
 * Maps export declarations between the domain aggregate and DeclaracaoExportacaoDto in both
 * directions. ProjectedAsDto copies the numbers and dates and turns the three code-type fields
 * into code/description DTOs. It hands the country and the outgoing export invoices to their own
 * projections, and ProjectedAsCollectionDto applies it across a sequence. Morfar goes the other
 * way through DeclaracaoExportacaoFactory, but the company reference and the invoice entities come
 * from the caller rather than from the DTO, so the caller must resolve them before calling.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class DeclaracaoExportacaoProjection
    {
        public static DeclaracaoExportacaoDto ProjectedAsDto(this DeclaracaoExportacao declaracaoExportacao)
        {
            // A null declaration becomes the DeclaracaoExportacaoDtoNull null object, which Morfar
            // recognises and turns back into null.
            if (HelperObject.IsNull(declaracaoExportacao))
                return new DeclaracaoExportacaoDtoNull();

            // The DTO built here is passed, together with the source entity, to a further
            // ProjectedAsDto overload, and that overload's result is what gets returned.
            return new DeclaracaoExportacaoDto
            {
                TipoDocumentoExportacao = CodigoDescricaoProjection.ProjectedAsDto(declaracaoExportacao.TipoDocumentoExportacao),
                Numero = declaracaoExportacao.Numero,
                Data = declaracaoExportacao.Data,
                TipoNaturezaExportacao = CodigoDescricaoProjection.ProjectedAsDto(declaracaoExportacao.TipoNaturezaExportacao),
                NumeroRegistro = declaracaoExportacao.NumeroRegistro,
                DataRegistro = declaracaoExportacao.DataRegistro,
                NumeroConhecimentoEmbarque = declaracaoExportacao.NumeroConhecimentoEmbarque,
                DataConhecimentoEmbarque = declaracaoExportacao.DataConhecimentoEmbarque,
                DataAverbacao = declaracaoExportacao.DataAverbacao,
                TipoConhecimentoEmbarque = CodigoDescricaoProjection.ProjectedAsDto(declaracaoExportacao.TipoConhecimentoEmbarque),
                Pais = declaracaoExportacao.Pais.ProjectedAsDto(),
                NotasFiscaisEletronicasSaidaExportacao = declaracaoExportacao.NotasFiscaisEletronicasSaidaExportacao.ProjectedAsCollectionDto()
            }.ProjectedAsDto(declaracaoExportacao);
        }

        public static IEnumerable<DeclaracaoExportacaoDto> ProjectedAsCollectionDto(this IEnumerable<DeclaracaoExportacao> declaracoesExportacao)
        {
            // Null input is treated as an empty list. When there are items, the returned Select is
            // lazy, so each ProjectedAsDto call runs only when the result is enumerated.
            var exportacoes = declaracoesExportacao.ToListEmptyWhenNull();
            // The empty fallback is a List<DeclaracaoExportacaoDtoNull>, returned as
            // IEnumerable<DeclaracaoExportacaoDto> through interface covariance.
            return exportacoes.Any() ? exportacoes.Select(ProjectedAsDto) : new List<DeclaracaoExportacaoDtoNull>();
        }

        public static DeclaracaoExportacao Morfar(this DeclaracaoExportacaoDto declaracaoExportacaoDto, string empresaReferencia, IEnumerable<NotaFiscalEletronicaSaidaExportacao> listaNotasFiscaisEletronicasSaidaExportacao)
        {
            // The three code types are rebuilt from their Codigo alone by their own factories, so
            // any description sent in the DTO is not used. The DTO's own invoice list is also
            // ignored in favour of listaNotasFiscaisEletronicasSaidaExportacao.
            return (declaracaoExportacaoDto.Is<DeclaracaoExportacaoDtoNull>()
                ? null
                : FluentFactory<DeclaracaoExportacaoFactory>
                    .Init()
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarAtivo(declaracaoExportacaoDto.Ativo)
                    .SetarVersao(declaracaoExportacaoDto.Versao)
                    .SetarId(declaracaoExportacaoDto.Id)
                    .SetarTipoDocumentoExportacao(FluentFactory<TipoDocumentoExportacaoFactory>.Init().Criar(declaracaoExportacaoDto.TipoDocumentoExportacao.Codigo))
                    .SetarNumero(declaracaoExportacaoDto.Numero)
                    .SetarData(declaracaoExportacaoDto.Data)
                    .SetarTipoNaturezaExportacao(FluentFactory<TipoNaturezaExportacaoFactory>.Init().Criar(declaracaoExportacaoDto.TipoNaturezaExportacao.Codigo))
                    .SetarNumeroRegistro(declaracaoExportacaoDto.NumeroRegistro)
                    .SetarDataRegistro(declaracaoExportacaoDto.DataRegistro)
                    .SetarNumeroConhecimentoEmbarque(declaracaoExportacaoDto.NumeroConhecimentoEmbarque)
                    .SetarDataConhecimentoEmbarque(declaracaoExportacaoDto.DataConhecimentoEmbarque)
                    .SetarDataAverbacao(declaracaoExportacaoDto.DataAverbacao)
                    .SetarTipoConhecimentoEmbarque(FluentFactory<TipoConhecimentoEmbarqueFactory>.Init().Criar(declaracaoExportacaoDto.TipoConhecimentoEmbarque.Codigo))
                    .SetarPais(declaracaoExportacaoDto.Pais.Morfar())
                    .AdicionarNotasFiscaisEletronicasSaidaExportacao(listaNotasFiscaisEletronicasSaidaExportacao)
                    .Criar());
        }
    }
}
