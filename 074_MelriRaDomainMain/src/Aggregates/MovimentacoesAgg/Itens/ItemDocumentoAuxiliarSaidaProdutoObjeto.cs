/*
 * Defines an output-side auxiliary document item that carries everything its
 * ItemDocumentoAuxiliarSaidaProduto base holds, plus an ObjetoMovimentacao and an
 * AnimalMovimentacao. The full constructor hands every other argument to the base in the base's
 * own order, and only then records the two extra references, so the base part is fully built
 * before Objeto and Animal are set. A parameterless constructor also exists and leaves both extras
 * unset.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Adds no behaviour beyond the two stored references; the pricing, tax and stock arguments are
    /// all passed up to ItemDocumentoAuxiliarSaidaProduto.
    /// </summary>
    public class ItemDocumentoAuxiliarSaidaProdutoObjeto : ItemDocumentoAuxiliarSaidaProduto
    {
        /// <summary>
        /// objeto and animal are the only parameters kept here; the rest go to the base in the same
        /// relative order. The base also receives null as its final argument, which this signature
        /// does not let callers supply. Any change to the base constructor's parameters means
        /// updating this forwarding list.
        /// </summary>
        public ItemDocumentoAuxiliarSaidaProdutoObjeto(Estoque estoque,
            int decimaisQuantidade,
            decimal precoUnitario,
            int decimaisPrecoUnitario,
            decimal descontoDigitado,
            decimal descontoProporcional,
            decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional,
            decimal frete,
            decimal seguro,
            DateTime dataHora,
            string observacao,
            ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia,
            NCMNBS ncmNbs,
            PessoaHistorico empresa,
            PessoaHistorico destinatario,
            PessoaHistorico vendedor,
            TabelaPreco tabelaPreco,
            bool cancelado,
            string observacaoDigitada,
            OperacaoFiscal operacaoFiscal,
            IIPI ipi,
            IPercentual percentual,
            IEnumerable<Autorizacao> autorizacoes,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            string codigoEspecificadorSubstituicaoTributaria,
            ICondicaoEspecial condicaoEspecial,
            decimal limiteDesconto,
            ObjetoMovimentacao objeto,
            AnimalMovimentacao animal,
            string numeroPedidoCompra,
            string numeroItemPedidoCompra,
            decimal pesoBruto,
            decimal pesoLiquido,
            bool descontarValorIcmsDesonerado,
            ObjectId departamentoReferencia,
            FormulaDifal formulaDifal,
            FormulaCreditoPresumido formulaCreditoPresumido,
            bool canceladoPorDevolucao,
            IPercentualReformaTributaria percentualReformaTributaria,
            Segmentacao segmentacao) : base(estoque, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, vendedor, tabelaPreco, cancelado, observacaoDigitada, operacaoFiscal, ipi, percentual, autorizacoes, pis, cofins, codigoEspecificadorSubstituicaoTributaria, condicaoEspecial, limiteDesconto, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, descontarValorIcmsDesonerado, departamentoReferencia, formulaDifal, formulaCreditoPresumido, canceladoPorDevolucao, percentualReformaTributaria, segmentacao, null)
        {
            // Both references are stored as given, with no null check, so an item built with a
            // null objeto or animal reports null from the matching property.
            Objeto = objeto;
            Animal = animal;
        }
        
        /// <summary>
        /// With a protected setter, only this class or a subclass can replace the reference after
        /// construction; other code can only read it.
        /// </summary>
        public virtual ObjetoMovimentacao Objeto { get; protected set; }
        /// <summary>
        /// Same access rule as Objeto; the animal is held independently, so an item may carry
        /// either, both or neither.
        /// </summary>
        public virtual AnimalMovimentacao Animal { get; protected set; }

        /// <summary>
        /// Runs the base's parameterless constructor and leaves Objeto and Animal null, so the item
        /// holds only what is assigned later through the protected setters or by the base.
        /// </summary>
        public ItemDocumentoAuxiliarSaidaProdutoObjeto()
        {
        }
    }
}
