/*
 * Models a product item on an outbound fiscal document for export. It has the base outbound item's
 * data plus a sequence of export details. The full constructor passes every shared value to the
 * base constructor in the same order and then stores the export details. The base class does all
 * tax, pricing and stock work. This class only adds the DetalhesExportacao property, which its
 * protected setter limits to this class and subclasses.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Adds no behaviour of its own: totals, taxes and posting all come from
    /// ItemDocumentoFiscalSaidaProduto.
    /// </summary>
    public class ItemDocumentoFiscalSaidaProdutoExportacao : ItemDocumentoFiscalSaidaProduto, IItemDocumentoFiscalSaidaProdutoExportacao
    {
        /// <summary>
        /// Parameterless constructor leaves DetalhesExportacao and all base state at their
        /// defaults, so DetalhesExportacao stays null until something sets it.
        /// </summary>
        public ItemDocumentoFiscalSaidaProdutoExportacao()
        {
        }

        /// <summary>
        /// Every parameter except detalhesExportacao goes to the base constructor unchanged and in
        /// order. The last three base arguments are typed nulls: a ComponenteBase sequence, a
        /// string and a FatorConversaoSaida. The casts give each null a type, so it is clear which
        /// base constructor is meant. An export item therefore never gets components or an output
        /// conversion factor through this constructor. The base constructor runs before
        /// DetalhesExportacao is set.
        /// </summary>
        public ItemDocumentoFiscalSaidaProdutoExportacao(IEnumerable<DetalheExportacao> detalhesExportacao, Estoque estoque,
            int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
            decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro,
            DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia,
            NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario,
            bool cancelado, string observacaoDigitada, PessoaHistorico vendedor,
            TabelaPreco tabelaPreco, OperacaoFiscal operacaoFiscal,
            IPercentual percentual, IIPI ipi, IPISCOFINS pis, IPISCOFINS cofins,
            IEnumerable<Autorizacao> autorizacoes, string codigoEspecificadorSubstituicaoTributaria,
            ICondicaoEspecial condicaoEspecial,
            decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra,
            decimal pesoBruto, decimal pesoLiquido,
            IndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante,
            string codigoBeneficioFiscalUf, bool bloquearAlteracaoOperacaoFiscal, bool descontarValorIcmsDesonerado, ObjectId departamentoReferencia,
            string idPromocaoScanntech, FormulaDifal formulaDifal, string codigoBeneficioFiscalCreditoPresumido, decimal percentualCreditoPresumido,
            FormulaCreditoPresumido formulaCreditoPresumido, string numeroFci, IPercentualReformaTributaria percentualReformaTributaria,
            bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota, string chaveAcessoDfeReferenciado, int numeroItemDfeReferenciado,
            Segmentacao segmentacao)
            : base(estoque, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, 
                  outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, 
                  produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada, vendedor, tabelaPreco, 
                  operacaoFiscal, percentual, ipi, pis, cofins, autorizacoes, codigoEspecificadorSubstituicaoTributaria, condicaoEspecial, 
                  limiteDesconto, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, 
                  cnpjFabricante, codigoBeneficioFiscalUf, bloquearAlteracaoOperacaoFiscal, descontarValorIcmsDesonerado, departamentoReferencia, 
                  idPromocaoScanntech, formulaDifal, codigoBeneficioFiscalCreditoPresumido, percentualCreditoPresumido,
                  formulaCreditoPresumido, numeroFci, percentualReformaTributaria, vendaOrgaoGovernamental,
                  percentualReducaoAliquota, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado, segmentacao,
                  (IEnumerable<ComponenteBase>)null, (string)null, (FatorConversaoSaida)null)
        {
            // Stores the caller's sequence reference as given, with no null check or copy. A null
            // argument leaves the property null, and a lazy sequence is evaluated each time it is
            // enumerated.
            DetalhesExportacao = detalhesExportacao;
        }

        /// <summary>
        /// Holds the item's export details. The protected setter means only this class or
        /// subclasses replace it after construction.
        /// </summary>
        public virtual IEnumerable<DetalheExportacao> DetalhesExportacao { get; protected set; }
    }
}
