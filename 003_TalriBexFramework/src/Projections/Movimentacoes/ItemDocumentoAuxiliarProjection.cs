/*
 * Converts one movimentação item into an auxiliary-document item, passing the result out as IItem.
 * A single ItemDocumentoAuxiliarFactory is created and filled with the fields every item has. The
 * same factory is then handed in turn to six private setters. Each setter checks the runtime type
 * of the source item, returns without touching the factory when the type does not match, and
 * otherwise adds the fields of that kind of item. Only after all setters have run is the item
 * built with Criar, so every field has to be set before that final call.
 */
namespace TalriBex.Framework.Projections.Movimentacoes
{
    using System.Linq;

    using MelriRa.Infrastructure.Crosscutting;

    using MongoDB.Bson;

    using Helpers;

    using Models.Enums.Movimentacoes;
    using Models.Movimentacoes.Objects.Itens;
    using Models.Movimentacoes.Objects.Pessoas;

    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

    using Projections.Pessoas;
    using Projections.ProdutosEServicos;

    using Services.Dados;
    using Item = TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Item;
    using PessoaHistorico = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico;

    /// <summary>
    /// Projeção de itens documento auxiliar
    /// </summary>
    public static class ItemDocumentoAuxiliarProjection
    {
        /// <summary>
        /// Morfa um item documento axiliar
        /// </summary>
        /// <param name="itemConversao">Item que será convertido</param>
        /// <param name="destinatarioHistorico">Destinatário da movimentação</param>
        /// <param name="empresaHistorico">Empresa da movimentação</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        /// <param name="movimentoEntrada">Moviemnto de entrada de produto</param>
        /// <returns>Retorna o item requisitado</returns>
        public static IItem MorfarItemDocumentoAuxiliar(this Item itemConversao, PessoaHistorico destinatarioHistorico, PessoaHistorico empresaHistorico, bool calculadoPeloSistema, bool movimentoEntrada) 
        {
            // This one factory instance is the only state shared by the public method and every
            // private setter; each of them adds values to it, and none creates its own.
            var itemFactory = FluentFactory<ItemDocumentoAuxiliarFactory>.Init();

            // These setters run for every item, whatever its concrete type. The NCM/NBS value
            // receives a flag that is true only when the item is an ItemDocumentoProduto, so
            // product and service items go through different branches of ObterNcmNbs. Autorizações
            // always start empty here and are not copied from the source item.
            itemFactory
                .SetarQuantidade(itemConversao.Quantidade)
                .SetarDecimaisQuantidade(itemConversao.DecimaisQuantidade)
                .SetarPrecoUnitario(itemConversao.PrecoUnitario)
                .SetarDecimaisPrecoUnitario(itemConversao.DecimaisPrecoUnitario)
                .SetarDataHora(itemConversao.DataHora)
                .SetarProdutoServico(itemConversao.ProdutoServicoHistorico.MorfarHistorico())
                .SetarProdutoServicoEmpresaReferencia(itemConversao.ProdutoServicoEmpresaReferencia)
                .SetarNCMNBS(
                    itemConversao.NcmNbs.ObterNcmNbs(itemConversao is ItemDocumentoProduto))
                .SetarObservacao(itemConversao.Observacao)
                .SetarEmpresa(empresaHistorico)
                .SetarDestinatario(destinatarioHistorico)
                .SetarCalculadoPeloSistema(calculadoPeloSistema)
                .SetarMovimentoEntrada(movimentoEntrada)
                .SetarDescontoDigitado(itemConversao.DescontoDigitado)
                .SetarDescontoProporcional(itemConversao.DescontoProporcional)
                .SetarOutrasDespesasDigitado(itemConversao.OutrasDespesasDigitado)
                .SetarOutrasDespesasProporcional(itemConversao.OutrasDespesasProporcional)
                .SetarTotalLiquido(itemConversao.TotalLiquido)
                .SetarCancelado(itemConversao.Cancelado)
                .SetarTotalBruto(itemConversao.TotalBruto)
                .SetarAutorizacoes(Enumerable.Empty<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes.Autorizacao>());

            // Each call below is a no-op unless the item has the matching type, so an item picks
            // up only the groups that apply to it. The factory keeps whatever earlier calls set,
            // so the order of these calls decides which value is passed last to setters used by
            // more than one group, such as SetarTabelaPreco.
            SetarItemDocumento(itemFactory, itemConversao, calculadoPeloSistema);
            SetarItemProduto(itemFactory, itemConversao, calculadoPeloSistema);
            SetarItemServico(itemFactory, itemConversao, calculadoPeloSistema);
            SetarItemProdutoEntrada(itemFactory, itemConversao);
            SetarItemProdutoSaida(itemFactory, itemConversao);
            SetarItemServicoSaida(itemFactory, itemConversao);

            // Building happens only here, after the common fields and every applicable
            // type-specific group have been set.
            return itemFactory.Criar();
        }

        #region Retorno Comum
        /// <summary>
        /// Seta o item do tipo produto
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        private static void SetarItemProduto(ItemDocumentoAuxiliarFactory itemFactory, Item itemConversao, bool calculadoPeloSistema)
        {
            // Only entry and exit product items reach the product fields. Any other item,
            // including a product subtype that passes neither Is check, leaves the factory
            // unchanged.
            if (!(itemConversao.Is<ItemDocumentoEntradaProduto>() || itemConversao.Is<ItemDocumentoSaidaProduto>()))
            {
                return;
            }

            var itemProduto = itemConversao as ItemDocumentoProduto;

            if (itemProduto == null)
            {
                return;
            }

            // Estoque is always projected with true, while IPI and percentual follow the
            // calculadoPeloSistema argument.
            itemFactory
                .SetarEstoque(itemProduto.Estoque.Morfar(true))
                .SetarIpi(itemProduto.Ipi.Morfar(calculadoPeloSistema))
                .SetarPercentual(itemProduto.Percentual.Morfar(calculadoPeloSistema))
                .SetarCodigoEspecificadorSubstituicaoTributaria(itemProduto.CodigoEspecificadorSubstituicaoTributaria);
        }

        /// <summary>
        /// Seta o item do tipo documento
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        private static void SetarItemDocumento(ItemDocumentoAuxiliarFactory itemFactory, Item itemConversao, bool calculadoPeloSistema)
        {
            // Items that are not an ItemDocumento, or whose To conversion yields null, get no
            // frete, seguro, operação fiscal, PIS or COFINS.
            if (!(itemConversao is ItemDocumento))
            {
                return;
            }

            var itemDocumento = itemConversao.To<ItemDocumento>();

            if (itemDocumento == null)
            {
                return;
            }

            // The operação fiscal is not copied from the item. It is looked up in
            // InformacaoPadrao.OperacoesFiscais by the item's CFOP, and the first entry found is
            // used; if that lookup yields no entries, FirstOrDefault passes the default value.
            itemFactory
                .SetarFrete(itemDocumento.Frete)
                .SetarSeguro(itemDocumento.Seguro)
                .SetarOperacaoFiscal(
                    InformacaoPadrao.OperacoesFiscais[itemDocumento.OperacaoFiscal.Cfop].FirstOrDefault())
                .SetarPis(itemDocumento.Pis.Morfar(calculadoPeloSistema))
                .SetarCofins(itemDocumento.Cofins.Morfar(calculadoPeloSistema));
        }

        /// <summary>
        /// Seta o item do tipo serviço
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        private static void SetarItemServico(ItemDocumentoAuxiliarFactory itemFactory, Item itemConversao, bool calculadoPeloSistema)
        {
            // The only gate here is the as cast, so any ItemDocumentoServico, including subtypes,
            // gets the município IBGE code, the tabela de preço and ISS. The tabela de preço comes
            // from InformacaoPadrao.TabelasPreco by the item's id, taking its first entry.
            var itemServico = itemConversao as ItemDocumentoServico;

            if (itemServico == null)
            {
                return;
            }

            itemFactory
                .SetarCodigoIbgeMunicipioOcorrencia(itemServico.CodigoIbgeMunicipioOcorrencia)
                .SetarTabelaPreco(InformacaoPadrao.TabelasPreco[itemServico.TabelaPreco.Id].FirstOrDefault())
                .SetarIss(itemServico.Iss.Morfar(calculadoPeloSistema));
        }
        #endregion

        #region Retorno Saída
        /// <summary>
        /// Seta os itens do tipo serviço de saída
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemServicoSaida(ItemDocumentoAuxiliarFactory itemFactory, Item itemConversao)
        {
            // A técnico of type PessoaHistoricoNull is passed to the factory as null; any other
            // técnico is converted with MorfarHistorico.
            if (!itemConversao.Is<ItemDocumentoSaidaServico>())
            {
                return;
            }

            var itemServicoSaida = itemConversao as ItemDocumentoSaidaServico;

            if (itemServicoSaida == null)
            {
                return;
            }

            itemFactory
                .SetarTecnico(itemServicoSaida.Tecnico.Is<PessoaHistoricoNull>() ? null : itemServicoSaida.Tecnico.MorfarHistorico())
                .SetarLimiteDesconto(itemServicoSaida.LimiteDesconto);
        }
        #endregion

        #region Retorno Entrda
        /// <summary>
        /// Seta os itens do tipo produto de entrada
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemProdutoEntrada(ItemDocumentoAuxiliarFactory itemFactory, Item itemConversao)
        {
            // The fator de conversão is not copied from the item. Its id is used to take the first
            // matching entry from InformacaoPadrao.FatoresConversao.
            if (!itemConversao.Is<ItemDocumentoEntradaProduto>())
            {
                return;
            }

            var itemDocumentoEntradaProduto = itemConversao as ItemDocumentoEntradaProduto;

            if (itemDocumentoEntradaProduto == null)
            {
                return;
            }

            itemFactory.SetarFatorConversao(InformacaoPadrao.FatoresConversao[itemDocumentoEntradaProduto.FatorConversao.Id].FirstOrDefault());
        }
        #endregion

        #region Retorno Saída
        /// <summary>
        /// Seta os itens do tipo produto de saída
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemProdutoSaida(ItemDocumentoAuxiliarFactory itemFactory, Item itemConversao)
        {
            // Exit product items get their tabela de preço from InformacaoPadrao by id. The
            // vendedor is passed as null when it is a PessoaHistoricoNull, and is otherwise
            // converted with MorfarHistorico.
            if (!itemConversao.Is<ItemDocumentoSaidaProduto>())
            {
                return;
            }

            var itemProdutoSaida = itemConversao as ItemDocumentoSaidaProduto;

            if (itemProdutoSaida == null)
            {
                return;
            }

            itemFactory
                .SetarTabelaPreco(InformacaoPadrao.TabelasPreco[itemProdutoSaida.TabelaPreco.Id].FirstOrDefault())
                .SetarVendedor(itemProdutoSaida.Vendedor.Is<PessoaHistoricoNull>() ? null : itemProdutoSaida.Vendedor.MorfarHistorico());
        }
        #endregion
    }
}
