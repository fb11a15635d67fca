/*
 * Maps items in both directions between Det and DetDto. ProjectedAsCollectionDto flattens each
 * Det, including its taxes through Imposto.ProjectedAsDto, into a DetDto for
 * CFeProjections.ProjectedAsCFeDto. Morfar and MorfarCollection rebuild Det objects from DTOs
 * through a DetFactory chain for CFeProjections.Morfar. Both collection methods return lazy Select
 * sequences, so the work happens, and new objects are created, each time the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class DetProjections
    {
        public static IEnumerable<DetDto> ProjectedAsCollectionDto(this IEnumerable<Det> dets)
        {
            return dets.Select(x => new DetDto
            {
                NumeroItem = x.nItem,
                Codigo = x.Prod.cProd,
                CodigoBarras = x.Prod.cEAN,
                Descricao = x.Prod.xProd,
                CodigoNcm = x.Prod.NCM,
                Cfop = x.Prod.CFOP,
                UnidadeMedida = x.Prod.uCom,
                Quantidade = x.Prod.qCom,
                PrecoUnitario = x.Prod.vUnCom,
                ValorDesconto = x.Prod.vDesc,
                ValorAcrescimo = x.Prod.vOutro,
                ValorTotal = x.Prod.vProd,
                Imposto = x.Imposto.ProjectedAsDto(),
                Observacao = x.infAdProd.ToStringEmptyWhenNull().RemoverAcentos(false).Trim(),
                Cest = x.Prod.Cest == 0 ? string.Empty : x.Prod.Cest.ToString(),
                ObsFiscoDet = x.Prod.ObsFiscoDets.ProjectedAsCollection()
            });
        }


        /// <summary>
        /// The versaoLayoutXml given here is applied to every item.
        /// </summary>
        public static IEnumerable<Det> MorfarCollection(this IEnumerable<DetDto> detsDto, VersaoLayoutXml versaoLayoutXml)
        {
            return detsDto.Select(x => x.Morfar(versaoLayoutXml));
        }

        /// <summary>
        /// detDto.Imposto and its ICMS, PIS, COFINS and ISSQN parts must all be non-null, since the
        /// chain reads their members directly. ValorTotal is not passed, so a line total set on the
        /// DTO does not reach the factory.
        /// </summary>
        public static Det Morfar(this DetDto detDto, VersaoLayoutXml versaoLayoutXml)
        {
            // The setters may come in any order. SetarVersaoLayoutXml comes last and is still in
            // place before Criar runs.
            return FluentFactory<DetFactory>.Init()
                .SetarCfop(detDto.Cfop)
                .SetarCodigo(detDto.Codigo)
                .SetarCodigoBarras(detDto.CodigoBarras)
                .SetarCodigoNcm(detDto.CodigoNcm)
                .SetarDescricao(detDto.Descricao)
                .SetarNumeroItem(detDto.NumeroItem)
                .SetarPrecoUnitario(detDto.PrecoUnitario)
                .SetarQuantidade(detDto.Quantidade)
                .SetarUnidadeMedida(detDto.UnidadeMedida)
                .SetarValorAcrescimo(detDto.ValorAcrescimo)
                .SetarValorDesconto(detDto.ValorDesconto)
                .SetarValorImpostoAproximado(detDto.Imposto.ValorImpostoAproximado)
                .SetarCodigoCstCsosn(detDto.Imposto.ICMS.SituacaoTributaria)
                .SetarOrigemMercadoria(detDto.Imposto.ICMS.Origem)
                .SetarPercentualIcms(detDto.Imposto.ICMS.Percentual)
                .SetarCstPis(detDto.Imposto.PIS.CST)
                .SetarBaseCalculoPis(detDto.Imposto.PIS.ValorBaseCalculo)
                .SetarQuantidadePis(detDto.Imposto.PIS.QuantidadeBaseCalculo)
                .SetarValorUnidadePis(detDto.Imposto.PIS.ValorUnidade)
                .SetarPercentualPis(detDto.Imposto.PIS.Percentual)
                .SetarCstCofins(detDto.Imposto.COFINS.CST)
                .SetarBaseCalculoCofins(detDto.Imposto.COFINS.ValorBaseCalculo)
                .SetarQuantidadeCofins(detDto.Imposto.COFINS.QuantidadeBaseCalculo)
                .SetarValorUnidadeCofins(detDto.Imposto.COFINS.ValorUnidade)
                .SetarPercentualCofins(detDto.Imposto.COFINS.Percentual)
                .SetarValorDeducaoIss(detDto.Imposto.ISSQN.ValorDeducao)
                .SetarAliquotaIss(detDto.Imposto.ISSQN.Percentual)
                .SetarCodigoMunicipioOcorrenciaIss(detDto.Imposto.ISSQN.CodigoMunicipioOcorrencia)
                .SetarCodigoAtividadeIss(detDto.Imposto.ISSQN.CodigoAtividade)
                .SetarNaturezaOperacaoIss(detDto.Imposto.ISSQN.NaturezaOperacao)
                .SetarIndicadorIncentivoIss(detDto.Imposto.ISSQN.IndicadorIncentivo)
                .SetarIsServico(detDto.Imposto.ISSQN.IsServico)
                .SetarInformacaoAdicional(detDto.Observacao)
                .SetarCest(detDto.Cest)
                .SetarObsFiscoDet(detDto.ObsFiscoDet.MorfarCollection())
                .SetarVersaoLayoutXml(versaoLayoutXml)
                .Criar();

        }
    }
}
