/*
 * Converts one movimentação item into a fiscal-document item, passing the result out as IItem. An
 * ItemDocumentoFiscalFactory receives the fields common to every item. Nine private setters then
 * each add the fields of one item kind, and each returns early when the item's runtime type does
 * not match. This adds groups for imported goods and for fuel entry and exit, as well as the usual
 * document, product and service groups. The movimentação type is used only by the exit-product
 * group, to set the cupom fiscal flag. Criar builds the item once, after every setter has run.
 */
namespace TalriBex.Framework.Projections.Movimentacoes
{
    using System.Linq;

    using Models.Movimentacoes.Objects.Itens;
    using MelriRa.Infrastructure.Crosscutting;

    using MongoDB.Bson;

    using Helpers;

    using Models.Enums.Movimentacoes;
    using Models.Movimentacoes.Objects.Pessoas;

    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

    using Projections.Pessoas;
    using Projections.ProdutosEServicos;

    using Services.Dados;
    using Item = TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Item;
    using PessoaHistorico = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico;

    /// <summary>
    /// Projeção de item documento fiscal
    /// </summary>
    public static class ItemDocumentoFiscalProjection
    {
        /// <summary>
        /// Morfa um item documento fiscal
        /// </summary>
        /// <param name="itemConversao">Item que será convertido</param>
        /// <param name="tipoMovimentacao">Tipo das movimentações</param>
        /// <param name="destinatarioHistorico">Destinatário da movimentação</param>
        /// <param name="empresaHistorico">Empresa da movimentação</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        /// <param name="movimentoEntrada">Movimento de entrada de produto</param>
        /// <returns>Retorna o item convertido</returns>
        public static IItem MorfarItemDocumentoFiscal(
            this Item itemConversao, 
            TipoMovimentacao tipoMovimentacao,
            PessoaHistorico destinatarioHistorico, 
            PessoaHistorico empresaHistorico,
            bool calculadoPeloSistema,
            bool movimentoEntrada) 
        {
            // Every private setter below writes into this same factory instance, which is the only
            // state they share.
            var itemFactory = FluentFactory<ItemDocumentoFiscalFactory>.Init();

            // These values apply to every item. The NCM/NBS flag is true only for
            // ItemDocumentoProduto items, and autorizações always start as an empty sequence
            // rather than being copied from the source item.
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
                .SetarTotalBruto(itemConversao.TotalBruto)
                .SetarCancelado(itemConversao.Cancelado)
                .SetarAutorizacoes(Enumerable.Empty<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes.Autorizacao>());

            // Each step changes the factory only when the item has the matching type, so an item
            // receives every group whose type check it passes. Because values accumulate on one
            // factory, this call order decides which value reaches the factory last when two
            // groups set the same field. For example, both the service group and the exit-product
            // group set the tabela de preço.
            SetarItemDocumento(itemFactory, itemConversao, calculadoPeloSistema);
            SetarItemProduto(itemFactory, itemConversao, calculadoPeloSistema);
            SetarItemServico(itemFactory, itemConversao, calculadoPeloSistema);
            SetarItemProdutoEntrada(itemFactory, itemConversao);
            SetarItemProdutoEntradaImportacao(itemFactory, itemConversao);
            SetarItemProdutoEntradaCombustivel(itemFactory, itemConversao);
            SetarItemProdutoSaida(itemFactory, itemConversao, tipoMovimentacao);
            SetarItemServicoSaida(itemFactory, itemConversao);
            SetarItemProdutoSaidaCombustivel(itemFactory, itemConversao);

            // Building happens only once, after all applicable groups have been set.
            return itemFactory.Criar();
        }

        #region Retorno Comum
        /// <summary>
        /// Seta o item do tipo documento
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        private static void SetarItemDocumento(ItemDocumentoFiscalFactory itemFactory, Item itemConversao, bool calculadoPeloSistema)
        {
            // Items that are not an ItemDocumento, or whose To conversion yields null, get none of
            // the document-level fiscal fields below.
            if (!(itemConversao is ItemDocumento))
            {
                return;
            }

            var itemDocumento = itemConversao.To<ItemDocumento>();

            if (itemDocumento == null)
            {
                return;
            }

            // The operação fiscal is looked up by CFOP in InformacaoPadrao, taking the first
            // entry. The indicador de escala relevante is converted from the item's enum to its
            // integer code, then resolved through IndicadoresEscalaRelevante.ObterPorCodigo; an
            // enum member with value 1, for example, is looked up as code 1.
            itemFactory
                .SetarFrete(itemDocumento.Frete)
                .SetarSeguro(itemDocumento.Seguro)
                .SetarOperacaoFiscal(
                    InformacaoPadrao.OperacoesFiscais[itemDocumento.OperacaoFiscal.Cfop].FirstOrDefault())
                .SetarPis(itemDocumento.Pis.Morfar(calculadoPeloSistema))
                .SetarCofins(itemDocumento.Cofins.Morfar(calculadoPeloSistema))
                .SetarCodigoBeneficioFiscalUf(itemDocumento.CodigoBeneficioFiscal)
                .SetarCnpjFabricante(itemDocumento.CnpjFabricante)
                .SetarIndicadorEscalaRelevante(MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante.IndicadoresEscalaRelevante.ObterPorCodigo((int)itemDocumento.IndicadorEscalaRelevante));
        }

        /// <summary>
        /// Seta o item do tipo produto
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        private static void SetarItemProduto(ItemDocumentoFiscalFactory itemFactory, Item itemConversao, bool calculadoPeloSistema)
        {
            // Any ItemDocumentoProduto passes this check, including subtypes. The auxiliary
            // projection instead admits only entry and exit product items.
            if (!(itemConversao is ItemDocumentoProduto))
            {
                return;
            }

            // The direct cast cannot throw here because the is check just passed.
            var itemProduto = (ItemDocumentoProduto) itemConversao;

            // Estoque is always projected with true; IPI and percentual follow
            // calculadoPeloSistema.
            itemFactory
                .SetarEstoque(itemProduto.Estoque.Morfar(true))
                .SetarIpi(itemProduto.Ipi.Morfar(calculadoPeloSistema))
                .SetarPercentual(itemProduto.Percentual.Morfar(calculadoPeloSistema))
                .SetarCodigoEspecificadorSubstituicaoTributaria(itemProduto.CodigoEspecificadorSubstituicaoTributaria);
        }

        /// <summary>
        /// Seta o item do tipo serviço
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        private static void SetarItemServico(ItemDocumentoFiscalFactory itemFactory, Item itemConversao, bool calculadoPeloSistema)
        {
            // The as cast alone gates this group, so every ItemDocumentoServico gets its município
            // code, ISS and a tabela de preço taken as the first InformacaoPadrao entry for its
            // id.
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
        private static void SetarItemServicoSaida(ItemDocumentoFiscalFactory itemFactory, Item itemConversao)
        {
            // PessoaHistoricoNull marks a missing técnico and is sent to the factory as null; any
            // other técnico is converted with MorfarHistorico.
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

        #region Retorno Entrada
        /// <summary>
        /// Seta os itens do tipo produto de entrada
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemProdutoEntrada(ItemDocumentoFiscalFactory itemFactory, Item itemConversao)
        {
            // The fator de conversão is taken from InformacaoPadrao.FatoresConversao by id, using
            // the first entry, rather than from the item itself.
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

        /// <summary>
        /// Seta os itens do tipo produto de entrada numa importação
        /// </summary>
        /// <param name="itemFactory">item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemProdutoEntradaImportacao(ItemDocumentoFiscalFactory itemFactory, Item itemConversao)
        {
            // Import items copy their base de cálculo, despesa aduaneira, valor, IOF and ficha de
            // conteúdo number as they are. The declarações are converted as a whole collection
            // with MorfarCollection and added to the factory.
            if (!itemConversao.Is<ItemDocumentoEntradaProdutoImportacao>())
            {
                return;
            }

            var itemDocumentoEntradaProdutoImportacao = itemConversao as ItemDocumentoEntradaProdutoImportacao;

            if (itemDocumentoEntradaProdutoImportacao == null)
            {
                return;
            }

            itemFactory
                .SetarValorBaseCalculoImportacao(itemDocumentoEntradaProdutoImportacao.ValorBaseCalculo)
                .SetarValorDespesaAduaneira(itemDocumentoEntradaProdutoImportacao.ValorDespesaAduaneira)
                .SetarValorImportacao(itemDocumentoEntradaProdutoImportacao.Valor)
                .SetarValorIof(itemDocumentoEntradaProdutoImportacao.ValorIof)
                .AdicionarDeclaracoes(itemDocumentoEntradaProdutoImportacao.Declaracoes.MorfarCollection())
                .SetarNumeroControleFichaConteudoImportacao(itemDocumentoEntradaProdutoImportacao.NumeroControleFichaConteudoImportacao);
        }

        /// <summary>
        /// Seta os itens do tipo produto de entrada para combustível
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemProdutoEntradaCombustivel(ItemDocumentoFiscalFactory itemFactory, Item itemConversao)
        {
            // Fuel entry items add only their tanques, converted as a collection; every other fuel
            // detail belongs to exit items.
            if (!itemConversao.Is<ItemDocumentoEntradaProdutoCombustivel>())
            {
                return;
            }

            var item = itemConversao as ItemDocumentoEntradaProdutoCombustivel;

            if (item == null)
            {
                return;
            }

            itemFactory
                .SetarTanquesCombustivel(item.TanquesCombustivel.MorfarCollection());
        }
        #endregion

        #region Retorno Saída
        /// <summary>
        /// Seta os itens do tipo produto de saída
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        /// <param name="tipoMovimentacao">Tipo de movimentação</param>
        private static void SetarItemProdutoSaida(ItemDocumentoFiscalFactory itemFactory, Item itemConversao, TipoMovimentacao tipoMovimentacao)
        {
            // Only the as cast gates this group, so any ItemDocumentoSaidaProduto, including
            // subtypes, reaches it. The cupom fiscal flag is derived, not copied:
            // TipoMovimentacao.CupomFiscal gives true and every other movimentação type gives
            // false. Tributação and alíquota ECF are copied unchanged.
            var itemProdutoSaida = itemConversao as ItemDocumentoSaidaProduto;

            if (itemProdutoSaida == null)
            {
                return;
            }

            itemFactory
                .SetarIsCupomFiscal(tipoMovimentacao == TipoMovimentacao.CupomFiscal)
                .SetarTabelaPreco(InformacaoPadrao.TabelasPreco[itemProdutoSaida.TabelaPreco.Id].FirstOrDefault())
                .SetarVendedor(itemProdutoSaida.Vendedor.Is<PessoaHistoricoNull>() ? null : itemProdutoSaida.Vendedor.MorfarHistorico())
                .SetarTributacaoEcf(itemProdutoSaida.TributacaoEcf)
                .SetarAliquotaEcf(itemProdutoSaida.AliquotaEcf);
        }

        /// <summary>
        /// Seta os itens do tipo produto de saída para combustível
        /// </summary>
        /// <param name="itemFactory">Item que será setado</param>
        /// <param name="itemConversao">Item retorno da conversão</param>
        private static void SetarItemProdutoSaidaCombustivel(ItemDocumentoFiscalFactory itemFactory, Item itemConversao)
        {
            // Fuel exit items copy bico, bomba, tanque, both encerrantes and the valor do
            // abastecimento straight from the item.
            var item = itemConversao as ItemDocumentoSaidaProdutoCombustivel;

            if (item == null)
            {
                return;
            }

            // The abastecimento reference is not read from the item; it is always the string form
            // of ObjectId.Empty.
            itemFactory
                .SetarAbastecimentoReferencia(ObjectId.Empty.ToString())
                .SetarNumeroBico(item.NumeroBico)
                .SetarNumeroBomba(item.NumeroBomba)
                .SetarNumeroTanque(item.NumeroTanque)
                .SetarEncerranteInicial(item.EncerranteInicial)
                .SetarEncerranteFinal(item.EncerranteFinal)
                .SetarValorAbastecimetno(item.ValorAbastecimento);
        }
        #endregion
    }
}
