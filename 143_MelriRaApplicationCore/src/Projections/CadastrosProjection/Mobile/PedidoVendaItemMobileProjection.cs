/*
 * Converts the order items of a mobile sales request into document items (IItem). Each item is
 * resolved against the company products, the federal, state and IBS/CBS taxations, the price
 * tables and the fiscal operations passed in. Tax percentages are chosen by the final-consumer
 * indicator and the recipient's address. The commission is resolved by precedence. The
 * ItemDocumentoAuxiliarFactory fluent builder then assembles the item. The collection method only
 * delegates each DTO to the single-item method with the same shared arguments.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    /// <summary>
    /// Extension methods that turn PedidoVendaItemMobileDto instances into IItem objects, without
    /// keeping any state between calls.
    /// </summary>
    public static class PedidoVendaItemMobileProjection
    {
        /// <summary>
        /// Maps a sequence of mobile item DTOs. Every argument after the items is shared by all
        /// items, so a single order context (company, recipient, seller, configuration) applies to
        /// the whole list.
        /// </summary>
        public static IEnumerable<IItem> MorfarItemDocumentoAuxiliarVendaCollection(
        this IEnumerable<PedidoVendaItemMobileDto> itens,
        Configuracao configuracao,
        PessoaHistorico empresa,
        PessoaHistorico destinatario,
        IEnumerable<ProdutoEmpresa> produtosEmpresa,
        IEnumerable<TributacaoFederal> tributacoesFederal,
        IEnumerable<TributacaoEstadual> tributacoesEstadual,
        IEnumerable<TabelaPreco> tabelasPreco,
        PessoaHistorico vendedor,
        IEnumerable<OperacaoFiscal> operacoesFiscal,
        IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal,
        string departamentoReferencia,
        IEnumerable<TributacaoIbsCbs> tributacoesIbsCbs)
        {
            // Turns a null sequence into an empty list, so a null input reaches the empty branch
            // instead of failing in Select.
            var itensTemplate = itens.ToListEmptyWhenNull();

            // For no items, the method returns a new empty sequence and maps nothing.
            if (!itensTemplate.Any())
            {
                return Enumerable.Empty<IItem>();
            }

            // Select is deferred, so no mapping happens until the result is enumerated. Each
            // enumeration maps again and builds new items with a fresh DateTime.Now.
            return itensTemplate.Select(x => MorfarItemDocumentoAuxiliarVenda(x, configuracao, empresa, destinatario, produtosEmpresa, tributacoesFederal, tributacoesEstadual, tabelasPreco, vendedor, operacoesFiscal, indicadorOperacaoConsumidorFinal, departamentoReferencia, tributacoesIbsCbs));
        }

        /// <summary>
        /// Builds one document item. It looks up the product and its taxations by reference, picks
        /// the percentages and commission, then feeds everything into the item factory.
        /// </summary>
        public static IItem MorfarItemDocumentoAuxiliarVenda(
          this PedidoVendaItemMobileDto item,
          Configuracao configuracao,
          PessoaHistorico empresa,
          PessoaHistorico destinatario,
          IEnumerable<ProdutoEmpresa> produtosEmpresa,
          IEnumerable<TributacaoFederal> tributacoesFederal,
          IEnumerable<TributacaoEstadual> tributacoesEstadual,
          IEnumerable<TabelaPreco> tabelasPreco,
          PessoaHistorico vendedor,
          IEnumerable<OperacaoFiscal> operacoesFiscal,
          IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal,
          string departamentoReferencia,
          IEnumerable<TributacaoIbsCbs> tributacoesIbsCbs)
        {
            // ProdutoEmpresaReferencia must be a valid ObjectId string, since ObjectId.Parse is
            // used rather than a try-parse. The lines after this dereference produtoEmpresa
            // directly, so the product is expected to be present in produtosEmpresa.
            var produtoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(MongoDB.Bson.ObjectId.Parse(item.ProdutoEmpresaReferencia)));
            // The three taxations are found through the references stored on the company product,
            // not on the DTO.
            var tributacaoEstadual = tributacoesEstadual.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.TributacaoEstadualReferencia));
            var tributacaoFederal = tributacoesFederal.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.TributacaoFederalReferencia));
            var tributacaoIbsCbs = tributacoesIbsCbs.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.TributacaoIbsCbsReferencia));

            // A final-consumer operation uses the non-contributor state percentage. Otherwise the
            // percentage depends on the recipient's main-address state and classification, which
            // makes the recipient's address required in that case.
            var porcentagem = indicadorOperacaoConsumidorFinal.Is<ConsumidorFinal>() ?
                tributacaoEstadual.ObterPercentualNaoContribuinte() :
                tributacaoEstadual.ObterPercentual(destinatario.EnderecoPrincipal.Municipio.Uf, false, destinatario.Classificacao, true);

            // The IBS/CBS (tax reform) percentage follows the same final-consumer rule as the
            // state percentage above.
            var porcentagemReformaTributaria = indicadorOperacaoConsumidorFinal.Is<ConsumidorFinal>() ?
                tributacaoIbsCbs.ObterPercentualNaoContribuinte() :
                tributacaoIbsCbs.ObterPercentual(destinatario.EnderecoPrincipal.Municipio.Uf, false, destinatario.Classificacao, true);

            // The fiscal operation comes from the chosen state percentage, so it changes with the
            // final-consumer branch. If no operation matches, it is null.
            var operacaoFiscal = operacoesFiscal.FirstOrDefault(x => x.Id.Equals(porcentagem.OperacaoFiscalReferencia));
            var ipi = tributacaoFederal.TributacaoIpi.IpiSaida;
            // Commission precedence starts with the product's own percentage when it is positive.
            // Otherwise it uses the seller's percentage, but only when the seller converts to
            // FisicaHistorico with a Vendedor, and falls back to 0.
            var porcentualComissao = produtoEmpresa.PercentualComissao > 0 ? produtoEmpresa.PercentualComissao : vendedor?.To<FisicaHistorico>()?.Vendedor?.PercentualComissao ?? 0;
            // A price table reference that is missing or does not parse, or one with no matching
            // table, leaves tabelaPreco null. The code below checks for that.
            var tabelaPreco = tabelasPreco.FirstOrDefault(x => x.Id == HelperObjectId.TryParseReferencia(item.TabelaPrecoReferencia));

            // A positive price table commission overrides both sources above. For example, product
            // 0, seller 3 and table 5 give 5, while product 2 and table 0 give 2.
            if (tabelaPreco.IsNotNull() && tabelaPreco.PercentualComissao > 0)
            {
                porcentualComissao = tabelaPreco.PercentualComissao;
            }

            // The stock entry takes the product stock's id, with an empty string for a default id,
            // and the item quantity as the quantity.
            var estoqueDto = new EstoqueDto { Id = produtoEmpresa.Estoque.Id.ToStringEmptyWhenDefault(), Quantidade = item.Quantidade };
            var estoque = EstoqueProjection.Morfar(estoqueDto, item.Quantidade);

            // The fiscal benefit code is sent only when the percentage asks for it. The
            // percentage's own code wins, and the product's code is the fallback (empty when
            // null). When nothing is to be sent, the code is null.
            var codigoBeneficioFiscaluf = porcentagem.EnviarCodigoBeneficioFiscal ?
                                          (string.IsNullOrEmpty(porcentagem.CodigoBeneficioFiscalUf) ?
                                            produtoEmpresa.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() :
                                            porcentagem.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()) :
                                          null;

            // Money values from the DTO are rounded to two decimals before being set. The gross
            // total is recomputed as unit price times quantity, so 2 × 10.555 gives 21.11. Net
            // total and total both take the DTO's Total. A price table snapshot is built only when
            // a table was found, and is flagged as a discount when its operation is Desconto. The
            // timestamp is local time, and the DIFAL formula comes from the output configuration.
            return FluentFactory<ItemDocumentoAuxiliarFactory>
              .Init()
                 .SetarCalculadoPeloSistema(true)
                 .SetarEstoque(estoque)
                 .SetarQuantidade(item.Quantidade)
                 .SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                 .SetarPrecoUnitario(item.PrecoUnitario)
                 .SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor)
                 .SetarDataHora(DateTime.Now)
                 .SetarProdutoServico(produtoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(
                                                                                           porcentualComissao,
                                                                                           produtoEmpresa.Produto?.Marca,
                                                                                           produtoEmpresa.ProdutoServico.UnidadeMedida,
                                                                                           (Setor)null,
                                                                                           produtoEmpresa.Localizacao,
                                                                                           produtoEmpresa.VasilhameReferencia))
                 .SetarProdutoServicoEmpresaReferencia(item.ProdutoEmpresaReferencia)
                 .SetarNCMNBS(produtoEmpresa.NcmNbs)
                 .SetarPercentual(porcentagem)
                 .SetarPercentualReformaTributaria(porcentagemReformaTributaria)
                 .SetarIpi(ipi)
                 .SetarDescontoDigitado(item.Desconto.ArredondarParaDuasCasasDecimais())
                 .SetarDescontoProporcional(item.DescontoCalculado.ArredondarParaDuasCasasDecimais())
                 .SetarEmpresa(empresa)
                 .SetarDestinatario(destinatario)
                 .SetarTotalLiquido(item.Total.ArredondarParaDuasCasasDecimais())
                 .SetarTotal(item.Total.ArredondarParaDuasCasasDecimais())
                 .SetarTotalBruto((item.PrecoUnitario * item.Quantidade).ArredondarParaDuasCasasDecimais())
                 .SetarTabelaPreco(tabelaPreco.IsNull() ? null : FluentFactory<TabelaPrecoFactory>
                                                                   .Init()
                                                                       .SetarDescricao(tabelaPreco.Descricao)
                                                                       .SetarTipoItensTabelaPreco(tabelaPreco.TipoItensTabelaPreco)
                                                                       .SetarBaseCalculo(tabelaPreco.Operacao.BaseCalculoTabelaPreco)
                                                                       .SetarPercentual(tabelaPreco.Operacao.Percentual)
                                                                       .SetarPercentualComissao(tabelaPreco.PercentualComissao)
                                                                       .SetarTabelaPrecoDesconto(tabelaPreco.Operacao.Is<Desconto>())
                                                                       .Criar())
                 .SetarVendedor(vendedor)
                 .SetarCancelado(item.Cancelado)
                 .SetarOperacaoFiscal(operacaoFiscal)
                 .SetarCodigoEspecificadorSubstituicaoTributaria(produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria)
                 .SetarCodigoBeneficioFiscalUf(codigoBeneficioFiscaluf)
                 .SetarCondicaoEspecial(produtoEmpresa.CondicaoEspecial)
                 .SetarLimiteDesconto(produtoEmpresa.LimiteDesconto)
                 .SetarPis(tributacaoFederal.TributacaoPisCofins.PISSaida)
                 .SetarCofins(tributacaoFederal.TributacaoPisCofins.COFINSSaida)
                 .SetarPesoBruto(produtoEmpresa.Produto.PesoBruto)
                 .SetarPesoLiquido(produtoEmpresa.Produto.PesoLiquido)
                 .SetarCondicaoEspecial(CondicaoEspecialMobileProjection.MorfarMobile(item.CondicaoEspecial))
                 .SetarObservacaoDigitada(item.Observacao)
                 .SetarDepartamentoReferencia(departamentoReferencia)
                 .SetarFormulaDifal(FluentFactory<FormulaDifalFactory>
                                   .Init()
                                   .Criar(configuracao.Saida.FormulaDifal.Valor))
             .Criar();
        }
    }
}
