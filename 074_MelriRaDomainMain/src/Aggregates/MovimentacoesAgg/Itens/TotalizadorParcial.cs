/*
 * Computes fiscal codes and tax rates for sale items and registered products or services, for the
 * J2, D3, ECF and P2 records. Each method first tells the product branch (state ICMS percentage)
 * apart from the service branch (municipal ISS). Items that are not IItemDocumentoAuxiliarSaida
 * give Isento or zero. A rate is read only when the percentage is IPercentualTributado or the ISS
 * is IISSNormal, and zero is used otherwise. The J2 string is built in two steps: the public
 * method gathers the taxation type and rate, then the private formatter renders them.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Classe extendida para obter as informaçőes referente ao Totalizador Parcial utilizada no Sintegra, Registro J2
    /// </summary>
    public static class TotalizadorParcial
    {
        /// <summary>
        /// Metodo responsável por retornar a string da situaçăo tribitária SP para o Totalizador Parcial
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ObterTotalizadorParcialParaRegistroJ2(this IItem item)
        {
            // Items outside auxiliary output documents have no J2 totalizer and give an empty
            // string rather than a code.
            if (!(item is IItemDocumentoAuxiliarSaida))
                return string.Empty;

            // These defaults survive when neither callback below assigns, so the formatter then
            // gets Isento with zero and returns only its PAF abbreviation.
            Tributacao tipo = Tributacao.Isento;
            Decimal percentual = 0;

            HelperObject.ToDo<IItemSaidaProduto>(item, (IItemSaidaProduto produto) =>
            {
                tipo = produto.Percentual.SituacaoTributaria.Tipo;

                // Only a taxed percentage carries PercentualIcms; any other percentage kind leaves
                // the rate at zero.
                percentual = HelperObject.To<IPercentualTributado>(produto.Percentual) == null
                    ? 0
                    : HelperObject.To<IPercentualTributado>(produto.Percentual).PercentualIcms;
            });

            // This runs after the product callback, so if both assigned, the service values would
            // be the ones kept.
            HelperObject.ToDo<IItemSaidaServico>(item, (IItemSaidaServico servico) =>
            {
                tipo = servico.ISS.CstIss.Tipo;
                percentual = HelperObject.To<IISSNormal>(servico.ISS) == null
                    ? 0
                    : HelperObject.To<IISSNormal>(servico.ISS).Percentual;
            });

            return RetornarValorTributadoJ2(tipo, percentual);
        }

        /// <summary>
        /// Metodo responsável por retornar a string da situaçăo tribitária SP para o Totalizador Parcial
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RetornarValorTributadoJ2(Tributacao tributacao, Decimal percentual)
        {

            // Only Tributado and IcmsSubstituicaoTributaria carry a rate in the code; every other
            // type is just its abbreviation.
            switch (tributacao)
            {
                case Tributacao.Tributado:

                    // The prefix, then the SiglaPafAttribute text, then the rate padded to four
                    // digits, so a rate of 18 becomes "0018" after the abbreviation.
                    return $"{"01"}{HelperEnum.RetornarDescricaoPeloValor<SiglaPafAttribute>(tributacao)}{percentual.ToString("0000")}";

                case Tributacao.IcmsSubstituicaoTributaria:

                    return $"{"02"}{HelperEnum.RetornarDescricaoPeloValor<SiglaPafAttribute>(tributacao)}{percentual.ToString("0000")}";

                default:

                    // For the default branch the percentage passed in is ignored.
                    return HelperEnum.RetornarDescricaoPeloValor<SiglaPafAttribute>(tributacao);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tributacao ObterSituacaoTributariaParaRegistroD3(this IItem item)
        {
            // A non-auxiliary item gives Isento; otherwise product items read the percentage's
            // situation type, and every other item is treated as a service and reads its CST ISS
            // type.
            return
                !(item is IItemDocumentoAuxiliarSaida) ? Tributacao.Isento
                :
                HelperObject.Is<IItemSaidaProduto>(item)
                ?
                HelperObject.To<IItemSaidaProduto>(item).Percentual.SituacaoTributaria.Tipo
                :
                HelperObject.To<IItemSaidaServico>(item).ISS.CstIss.Tipo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Decimal ObterAliquotaParaRegistroD3(this IItem item)
        {
            if (!(item is IItemDocumentoAuxiliarSaida))
                return decimal.Zero;

            if (HelperObject.Is<IItemSaidaProduto>(item))
            {
                // The product's percentage is narrowed to IPercentualTributado; a null result
                // means the rate is zero.
                IPercentualTributado percentualTributado = HelperObject.To<IPercentualTributado>(HelperObject.To<IItemSaidaProduto>(item).Percentual);
 
                return percentualTributado == null ? 0 : percentualTributado.PercentualIcms;
            }

            // Reaching here assumes the item is a service sale item whose ISS may or may not be
            // the normal kind.
            IISSNormal iss = HelperObject.To<IISSNormal>(HelperObject.To<IItemSaidaServico>(item).ISS);

            return iss == null ? decimal.Zero : iss.Percentual;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ObterAliquotaEcf(this IItemCupomFiscal item)
        {
            // Products return the ECF rate stored on the item itself, not one derived from a
            // percentage object.
            if (HelperObject.Is<ItemDocumentoFiscalSaidaProdutoCupomFiscal>(item))
            {
                ItemDocumentoFiscalSaidaProdutoCupomFiscal itemDocumentoFiscalSaidaProdutoCupomFiscal = item as ItemDocumentoFiscalSaidaProdutoCupomFiscal;

                if (itemDocumentoFiscalSaidaProdutoCupomFiscal == null)
                    return decimal.Zero;

                // Only substitution and taxed ECF types report AliquotaEcf; isento and other types
                // give zero.
                if (itemDocumentoFiscalSaidaProdutoCupomFiscal.TributacaoEcf == Tributacao.IcmsSubstituicaoTributaria)
                    return itemDocumentoFiscalSaidaProdutoCupomFiscal.AliquotaEcf;

                if (itemDocumentoFiscalSaidaProdutoCupomFiscal.TributacaoEcf == Tributacao.Tributado)
                    return itemDocumentoFiscalSaidaProdutoCupomFiscal.AliquotaEcf;

                return decimal.Zero;
            }

            // Any item that is not the product cup type is read as a service cup item, and its
            // rate comes only from a normal ISS.
            IISSNormal iss = HelperObject.To<IISSNormal>(HelperObject.To<ItemDocumentoFiscalSaidaServicoCupomFiscal>(item).ISS);

            return iss == null ? decimal.Zero : iss.Percentual;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tributacao ObterSituacaoTributariaParaRegistroP2(this ProdutoServicoEmpresa item)
        {
            Tributacao tributacao = Tributacao.Isento;

            // An explicit ECF taxation on the state setup wins; without one, the situation type of
            // the non-contributor percentage is used.
            HelperObject.ToDo<ProdutoEmpresa>(item,
                produtoEmpresa => tributacao = produtoEmpresa.TributacaoEstadual.TributacaoEcf == null ?
                produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte().SituacaoTributaria.Tipo : produtoEmpresa.TributacaoEstadual.TributacaoEcf.Tributacao);

            // Services take the CST ISS type of their municipal taxation; an item of neither kind
            // stays Isento.
            HelperObject.ToDo<ServicoEmpresa>(item,
                servicoEmpresa => tributacao = servicoEmpresa.TributacaoMunicipal.Iss.CstIss.Tipo);

            return tributacao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Decimal ObterAliquotaParaRegistroP2(this ProdutoServicoEmpresa item)
        {
            Decimal? percentual = null;

            if (HelperObject.Is<ProdutoEmpresa>(item))
            {
                ProdutoEmpresa produto = HelperObject.To<ProdutoEmpresa>(item);

                // The null-conditional chain yields null when the state taxation or its ECF setup
                // is missing, which becomes zero below.
                percentual = produto.TributacaoEstadual?.TributacaoEcf?.Percentual;

                return percentual ?? decimal.Zero;
            }

            IISSNormal iss = HelperObject.To<IISSNormal>(HelperObject.To<ServicoEmpresa>(item).TributacaoMunicipal.Iss);

            return iss == null ? decimal.Zero : iss.Percentual;
        }
    }
}
