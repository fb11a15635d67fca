/*
 * Models a hand-entered outgoing product item that also carries a set of export details. The full
 * constructor passes every argument except the export details to
 * ItemDocumentoFiscalSaidaProdutoDigitado, in the same order, and then stores the details on this
 * instance. All pricing, tax, weight and reference data therefore live in the base class, and this
 * type adds only the export collection. The parameterless constructor only calls
 * DefaultForRepository and does not assign the export details here.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using System;
    using System.Collections.Generic;
    using CadastrosAgg.NsCMNsBS;
    using CadastrosAgg.OperacoesFiscal;
    using CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
    using CadastrosAgg.ProdutosServicos.Estoques;
    using CadastrosAgg.Segmentacoes;
    using CadastrosAgg.TabelasPreco;
    using CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using CadastrosAgg.TributacoesFederal.IPI;
    using CadastrosAgg.TributacoesFederal.PISCOFINS;
    using CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
    using MongoDB.Bson;
    using PessoasHistorico;
    using ProdutosServicosHistorico;
    using AuxiliaresAgg.Autorizacoes;
    using FormulasDifal;
    using FormulasCreditoPresumido;

    /// <summary>
    /// Extends the hand-entered outgoing product item with export details and exposes it through
    /// IItemDocumentoFiscalSaidaProdutoExportacao.
    /// </summary>
    public class ItemDocumentoFiscalSaidaProdutoExportacaoDigitado : ItemDocumentoFiscalSaidaProdutoDigitado, IItemDocumentoFiscalSaidaProdutoExportacao
    {
        /// <summary>
        /// The base constructor runs before this body, so any base logic that runs during
        /// construction cannot see DetalhesExportacao yet. Arguments are passed by position, so
        /// adding or reordering a parameter here must be matched in the base call, which ends with
        /// chaveAcessoDfeReferenciado, numeroItemDfeReferenciado and segmentacao.
        /// </summary>
        public ItemDocumentoFiscalSaidaProdutoExportacaoDigitado(IEnumerable<DetalheExportacao> detalhesExportacao, Estoque estoque, decimal precoUnitario, 
            decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, 
            DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, 
            NCMNBS ncmNbs, IPISCOFINS pis, IPISCOFINS cofins, IPercentual percentual, IIPI ipi, decimal frete, decimal seguro, 
            string observacaoDigitada, decimal total, decimal totalBruto, bool cancelado, PessoaHistorico vendedor, TabelaPreco tabelaPreco,  
            OperacaoFiscal operacaoFiscal, IEnumerable<Autorizacao> autorizacoes, string codigoEspecificadorSubstituicaoTributaria, 
            ICondicaoEspecial condicaoEspecial, decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra, 
            decimal pesoBruto, decimal pesoLiquido, IndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante, 
            string codigoBeneficioFiscalUf, bool bloquearAlteracaoOperacaoFiscal, PessoaHistorico empresa, PessoaHistorico destinatario,
            bool descontarValorIcmsDesonerado, ObjectId departamentoReferencia, FormulaDifal formulaDifal, string codigoBeneficioFiscalCreditoPresumido, 
            decimal percentualCreditoPresumido, FormulaCreditoPresumido formulaCreditoPresumido, string numeroFci, 
            IPercentualReformaTributaria percentualReformaTributaria, bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota,
            string chaveAcessoDfeReferenciado, int numeroItemDfeReferenciado, Segmentacao segmentacao)
            : base(estoque, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, 
            produtoServico, produtoServicoEmpresaReferencia, ncmNbs, pis, cofins, percentual, ipi, frete, seguro, observacaoDigitada, total, totalBruto, cancelado, 
            vendedor, tabelaPreco, operacaoFiscal, autorizacoes, codigoEspecificadorSubstituicaoTributaria, condicaoEspecial, limiteDesconto, numeroPedidoCompra, 
            numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscalUf, bloquearAlteracaoOperacaoFiscal, 
            empresa, destinatario, descontarValorIcmsDesonerado, departamentoReferencia, formulaDifal, codigoBeneficioFiscalCreditoPresumido, percentualCreditoPresumido, 
            formulaCreditoPresumido, numeroFci, percentualReformaTributaria, vendaOrgaoGovernamental, percentualReducaoAliquota, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado, segmentacao)
        {
            // The reference is stored as given, with no null check, so a null argument leaves the
            // property null and any later change to a mutable source collection shows through it.
            DetalhesExportacao = detalhesExportacao;
        }

        /// <summary>
        /// With a protected setter, outside code cannot replace the collection after construction;
        /// only this class or its subclasses can.
        /// </summary>
        public virtual IEnumerable<DetalheExportacao> DetalhesExportacao { get; protected set; }

        /// <summary>
        /// Used when the item is created without arguments. It does not set DetalhesExportacao
        /// itself, so the property keeps its default null unless DefaultForRepository or later code
        /// assigns it.
        /// </summary>
        public ItemDocumentoFiscalSaidaProdutoExportacaoDigitado()
        {
            this.DefaultForRepository();
        }
    }
}
