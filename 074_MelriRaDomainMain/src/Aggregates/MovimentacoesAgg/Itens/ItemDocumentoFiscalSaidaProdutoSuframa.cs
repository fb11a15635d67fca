/*
 * Defines a sales-document line item that differs from its base output-product item only in how it
 * is built. The full constructor forwards every argument to the base constructor, adds three null
 * trailing values and then sets DescontarValorIcmsDesonerado to true. The empty constructor just
 * calls the base one and changes nothing.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Adds no fields or methods of its own, so every calculation and stored value comes from
    /// ItemDocumentoFiscalSaidaProduto. The only difference is the state its full constructor
    /// leaves behind.
    /// </summary>
    public class ItemDocumentoFiscalSaidaProdutoSuframa : ItemDocumentoFiscalSaidaProduto
    {
        /// <summary>
        /// Passes the arguments to the base constructor in the order they are declared here. It
        /// then appends three nulls, cast to IEnumerable&lt;ComponenteBase&gt;, string and
        /// FatorConversaoSaida so that each null has a concrete type. Callers of this type
        /// therefore cannot supply components, that string or a conversion factor; the base
        /// receives null for all three.
        /// </summary>
        public ItemDocumentoFiscalSaidaProdutoSuframa(
            Estoque estoque,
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
            bool cancelado,
            string observacaoDigitada,
            PessoaHistorico vendedor,
            TabelaPreco tabelaPreco,
            OperacaoFiscal operacaoFiscal,
            IPercentual percentual,
            IIPI ipi,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes,
            string codigoEspecificadorSubstituicaoTributaria,
            ICondicaoEspecial condicaoEspecial,
            decimal limiteDesconto,
            string numeroPedidoCompra,
            string numeroItemPedidoCompra,
            decimal pesoBruto,
            decimal pesoLiquido,
            IndicadorEscalaRelevante indicadorEscalaRelevante,
            string cnpjFabricante,

            #region Novos Campos

            string codigoBeneficioFiscalUf,
            bool bloquearAlteracaoOperacaoFiscal,
            bool descontarValorIcmsDesonerado,
            ObjectId departamentoReferencia,
            string idPromocaoScanntech,
            FormulaDifal formulaDifal,
            string codigoBeneficioPresumido,
            decimal percentualPresumido,
            FormulaCreditoPresumido formulaCreditoPresumido,
            string numeroFci,
            IPercentualReformaTributaria percentualReformaTributaria,
            bool vendaOrgaoGovernamental,
            decimal percentualReducaoAliquota,
            string chaveAcessoDfeReferenciado,
            int numeroItemDfeReferenciado,
            Segmentacao segmentacao

            #endregion
            ) : base(estoque, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada, vendedor, tabelaPreco, operacaoFiscal, percentual, ipi, pis, cofins, autorizacoes, codigoEspecificadorSubstituicaoTributaria, condicaoEspecial, limiteDesconto, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscalUf, bloquearAlteracaoOperacaoFiscal, descontarValorIcmsDesonerado, departamentoReferencia, idPromocaoScanntech, formulaDifal, codigoBeneficioPresumido, percentualPresumido, formulaCreditoPresumido, numeroFci, percentualReformaTributaria, vendaOrgaoGovernamental, percentualReducaoAliquota, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado, segmentacao, (IEnumerable<ComponenteBase>)null, (string)null, (FatorConversaoSaida)null)
        {
            // Runs only after the base constructor has finished, so the property ends up true
            // whatever was passed as descontarValorIcmsDesonerado. For example, a caller passing
            // false still gets an item whose DescontarValorIcmsDesonerado is true. Any work the
            // base constructor did with the argument, however, happened earlier and used the value
            // the caller passed.
            DescontarValorIcmsDesonerado = true;
        }

        /// <summary>
        /// Forwards to the parameterless base constructor and does not set
        /// DescontarValorIcmsDesonerado. An item built this way keeps whatever value the base
        /// leaves, unlike the full constructor, which forces it to true.
        /// </summary>
        public ItemDocumentoFiscalSaidaProdutoSuframa() : base()
        { }
    }
}
