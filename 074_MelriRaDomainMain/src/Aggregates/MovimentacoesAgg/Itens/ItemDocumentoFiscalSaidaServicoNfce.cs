/*
 * Service item whose gross total is price times quantity passed through TruncarDuasCasasDecimais.
 * The full constructor forwards every argument, in order, to ItemDocumentoFiscalSaidaServico and
 * fills one extra base parameter with null. The parameterless constructor calls
 * DefaultForRepository for creation without arguments.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using CadastrosAgg.NsCMNsBS;
    using CadastrosAgg.OperacoesFiscal;
    using CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
    using CadastrosAgg.TabelasPreco;
    using CadastrosAgg.TributacoesFederal.PISCOFINS;
    using CadastrosAgg.TributacoesMunicipal;
    using MongoDB.Bson;
    using PessoasHistorico;
    using ProdutosServicosHistorico;
    using System;
    using System.Collections.Generic;
    using CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using AuxiliaresAgg.Autorizacoes;

    public class ItemDocumentoFiscalSaidaServicoNfce : ItemDocumentoFiscalSaidaServico
    {
        /// <summary>
        /// Overrides the base gross total, so anything that reads TotalBruto on this item gets this
        /// truncated product instead of the base calculation.
        /// </summary>
        public override decimal TotalBruto => (PrecoUnitario * Quantidade).TruncarDuasCasasDecimais();

        /// <summary>
        /// Arguments are passed by position, so a new or reordered parameter here must be matched
        /// in the base call. The base receives null in the slot just before permiteDesconto, so
        /// this item never supplies that value. Because permiteDesconto defaults to true, callers
        /// can leave it out.
        /// </summary>
        public ItemDocumentoFiscalSaidaServicoNfce(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario, bool cancelado, string observacaoDigitada, PessoaHistorico tecnico, TabelaPreco tabelaPreco, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia, OperacaoFiscal operacaoFiscal, IISS iss, IPISCOFINS pis, IPISCOFINS cofins, IEnumerable<Autorizacao> autorizacoes, ICondicaoEspecial condicaoEspecial, decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra, string codigoTributacaoMunicipio, ObjectId departamentoReferencia, string descritivoConcatenado, IPercentualReformaTributaria percentualReformaTributaria, bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota, bool permiteDesconto = true) 
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada, tecnico, tabelaPreco, codigoIbgeMunicipioOcorrencia, codigoIbgeMunicipioIncidencia, operacaoFiscal, iss, pis, cofins, autorizacoes, condicaoEspecial, limiteDesconto, numeroPedidoCompra, numeroItemPedidoCompra, codigoTributacaoMunicipio, departamentoReferencia, descritivoConcatenado, percentualReformaTributaria, vendaOrgaoGovernamental, percentualReducaoAliquota, null, permiteDesconto)
        {
        }

        /// <summary>
        /// Used for creation without arguments. It sets no fields itself and only calls
        /// DefaultForRepository.
        /// </summary>
        public ItemDocumentoFiscalSaidaServicoNfce()
        {
            this.DefaultForRepository();
        }
    }
}
