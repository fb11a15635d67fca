/*
 * Maps the per-state tax percentages between domain and DTO forms, one for each buyer profile.
 * ProjectedAsCollectionDto returns an empty UFTributacaoDtoNull sequence when there are no
 * entries. MorfarCollection checks for exactly that runtime type and returns null, so an empty
 * projection becomes null on the way back. When rebuilding, each profile's DTO goes through
 * PercentualProjection.MorfarCalculadoSistema. Only some profiles receive the flag that says
 * whether the destination state differs from the issuing one.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using HelperObject = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual
{
    public static class UFTributacaoProjection
    {
        public static UFTributacaoDto ProjectedAsDto(this UFTributacao ufTributacao)
        {
            // A null entity yields UFTributacaoDtoNull, and each profile's null handling is left
            // to its own ProjectedAsDto.
            if (HelperObject.IsNull(ufTributacao))
                return new UFTributacaoDtoNull();

            var dto = new UFTributacaoDto()
            {
                UF = ufTributacao.Uf.ProjectedAsDto(),
                NaoContribuinte = ufTributacao.NaoContribuinte.ProjectedAsDto(),
                Contribuinte = ufTributacao.Contribuinte.ProjectedAsDto(),
                ContribuinteSimplesNacional = ufTributacao.ContribuinteSimplesNacional.ProjectedAsDto(),
                Industria = ufTributacao.Industria.ProjectedAsDto(),
                Publico = ufTributacao.Publico.ProjectedAsDto(),
                IndustriaSimplesNacional = ufTributacao.IndustriaSimplesNacional.ProjectedAsDto(),
                ProdutorRuralPessoaFisica = ufTributacao.ProdutorRuralPessoaFisica.ProjectedAsDto(),
                ProdutorRuralPessoaJuridica = ufTributacao.ProdutorRuralPessoaJuridica.ProjectedAsDto(),
            };

            return dto;
        }

        public static IEnumerable<UFTributacaoDto> ProjectedAsCollectionDto(this IEnumerable<UFTributacao> ufTributacao) 
        {
            var tributacaoes = HelperIEnumerable.ToListEmptyWhenNull(ufTributacao);

            // The empty result comes from Enumerable.Empty<UFTributacaoDtoNull>() and is never
            // null. MorfarCollection recognises it through its type.
            if (tributacaoes.Any())
                return tributacaoes.Select(x => x.ProjectedAsDto());
            
            var tributacaoesNulas = Enumerable.Empty<UFTributacaoDtoNull>();
            return tributacaoesNulas;
        }

        public static UFTributacao Morfar(this UFTributacaoDto ufTributacaoDto, int codigoUfEmitente)
        {
            // With issuing code 35, a destination of 33 gives true, while 35 gives false. A
            // destination code of 9999999 always gives false, whatever the issuing code. This is
            // computed before the null-object check, so it reads UF on every call.
            var ufDestinoDiferenteEmitente = (codigoUfEmitente != ufTributacaoDto.UF.CodigoIbge && ufTributacaoDto.UF.CodigoIbge != 9999999);

            if (HelperObject.Is<UFTributacaoDtoNull>(ufTributacaoDto))
                return null;

            // The flag goes to MorfarCalculadoSistema only for NaoContribuinte (with an extra
            // false) and for both ProdutorRural profiles. The others use the two-argument form.
            // Every profile DTO and its OperacaoFiscal must be non-null. Each result is cast with
            // "as", so a return value that is not a Percentual becomes null rather than throwing.
            var ufTributacao = UFTributacaoFactory
                .Init()
                .SetarUf(ufTributacaoDto.UF.CodigoIbge)
                .SetarPercentualParaNaoContribuinte(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.NaoContribuinte, ufTributacaoDto.NaoContribuinte.OperacaoFiscal.Id, ufDestinoDiferenteEmitente, false) as Percentual)
                .SetarPercentualParaContribuinte(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.Contribuinte, ufTributacaoDto.Contribuinte.OperacaoFiscal.Id) as Percentual)
                .SetarPercentualParaContribuinteSimplesNacional(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.ContribuinteSimplesNacional, ufTributacaoDto.ContribuinteSimplesNacional.OperacaoFiscal.Id) as Percentual)
                .SetarPercentualParaIndustria(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.Industria, ufTributacaoDto.Industria.OperacaoFiscal.Id) as Percentual)
                .SetarPercentualParaIndustriaSimplesNacional(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.IndustriaSimplesNacional, ufTributacaoDto.IndustriaSimplesNacional.OperacaoFiscal.Id) as Percentual)
                .SetarPercentualParaPublico(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.Publico, ufTributacaoDto.Publico.OperacaoFiscal.Id) as Percentual)
                .SetarPercentualParaProdutorRuralPessoaFisica(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.ProdutorRuralPessoaFisica, ufTributacaoDto.ProdutorRuralPessoaFisica.OperacaoFiscal.Id, ufDestinoDiferenteEmitente) as Percentual)
                .SetarPercentualParaProdutorRuralPessoaJuridica(PercentualProjection.MorfarCalculadoSistema(ufTributacaoDto.ProdutorRuralPessoaJuridica, ufTributacaoDto.ProdutorRuralPessoaJuridica.OperacaoFiscal.Id, ufDestinoDiferenteEmitente) as Percentual)
                .Criar();

            return ufTributacao;
        }

        public static IEnumerable<UFTributacao> MorfarCollection(this IEnumerable<UFTributacaoDto> ufsTributacaoDto, int codigoUfEmitente)
        {
            // The check is on the sequence's runtime type, not on its items. An empty
            // List<UFTributacaoDto> is not matched and yields an empty sequence, while any
            // IEnumerable<UFTributacaoDtoNull> yields null.
            if (!HelperObject.Is<IEnumerable<UFTributacaoDtoNull>>(ufsTributacaoDto))
            {
                // This is deferred, so Morfar runs for each item only on enumeration, and every
                // item gets the same issuing state code.
                var tributacaoes = ufsTributacaoDto.Select(x => x.Morfar(codigoUfEmitente));
                return tributacaoes;
            }
            return null;
        }
    }
}
