/*
 * Builds a sale line item for a product on an auxiliary document by handing nearly all pricing,
 * tax, weight and party data to the base item and keeping only sale-specific data here: seller,
 * price table, special condition, discount limit and department. The base receives a null
 * conversion factor. Assigning the seller also updates the stored seller reference id. The
 * discount ceiling is computed on each read from TotalBruto and LimiteDesconto.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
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
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoAuxiliarSaidaProdutoDigitado : ItemDocumentoAuxiliarProdutoDigitado, IItemSaidaProduto
    {
        private PessoaHistorico _vendedor;

        /// <summary>
        /// The conversion factor argument to the base is a null cast to FatorConversao, so the base
        /// always receives no conversion factor from this constructor.
        /// </summary>
        public ItemDocumentoAuxiliarSaidaProdutoDigitado(Estoque estoque, decimal precoUnitario, decimal descontoDigitado,
		decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional,
		DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico,
		ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IPercentual percentual, IIPI ipi,
		decimal frete, decimal seguro, decimal total, decimal totalBruto, PessoaHistorico vendedor,
		bool cancelado, string observacaoDigitada, TabelaPreco tabelaPreco, OperacaoFiscal operacaoFiscal,
		IEnumerable<Autorizacao> autorizacoes, IPISCOFINS pis, IPISCOFINS cofins,
		string codigoEspecificadorSubstituicaoTributaria, ICondicaoEspecial condicaoEspecial,
		decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra,
		decimal pesoBruto, decimal pesoLiquido, PessoaHistorico empresa, PessoaHistorico destinatario,
		bool descontarValorIcmsDesonerado, ObjectId departamentoReferencia, FormulaDifal formulaDifal, FormulaCreditoPresumido formulaCreditoPresumido, 
		IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(estoque, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional,
                    dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, percentual, (FatorConversao)null, frete, seguro, total,
                    totalBruto, cancelado, observacaoDigitada, operacaoFiscal, autorizacoes, pis, cofins, 
                    codigoEspecificadorSubstituicaoTributaria, numeroPedidoCompra, numeroItemPedidoCompra, 
                    pesoBruto, pesoLiquido, empresa, destinatario, descontarValorIcmsDesonerado, formulaDifal, formulaCreditoPresumido,
                    percentualReformaTributaria, segmentacao)
        {
            // Only a missing seller or a FisicaHistorico passes this check. Any other
            // PessoaHistorico subtype is rejected with the invalid-argument message built from
            // "vendedor" and the runtime type name. The check runs after the base constructor has
            // finished.
            AssertionConcern.AssertArgumentTrue(HelperObject.IsNull(vendedor) || vendedor is FisicaHistorico,
                string.Format(Resources.Messages.exception_Invalido, "vendedor", GetType().Name));

            IPI = ipi;
            // Goes through the property setter rather than the field, so VendedorReferencia is
            // filled in at the same time.
            Vendedor = vendedor;
            TabelaPreco = tabelaPreco;
            CondicaoEspecial = condicaoEspecial;
            LimiteDesconto = limiteDesconto;
            DepartamentoReferencia = departamentoReferencia;
        }

        public virtual TabelaPreco TabelaPreco { get; protected set; }

        public virtual IEnumerable<ComponenteBase> ComponentesRemovidos { get; protected set; }

        public virtual ObjectId DepartamentoReferencia { get; protected set; }

        public virtual PessoaHistorico Vendedor
        {
            get { return _vendedor; }
            // Keeps VendedorReferencia in step with the seller. A null seller stores
            // ObjectId.Empty; otherwise the seller's PessoaReferencia is copied.
            protected set
            {
                _vendedor = value;
                VendedorReferencia = _vendedor == null ? ObjectId.Empty : _vendedor.PessoaReferencia;
            }
        }
        
        public virtual ICondicaoEspecial CondicaoEspecial { get; protected set; }
        /// <summary>
        /// Read as a percentage of TotalBruto by ValorLimiteDesconto, with zero treated specially
        /// there.
        /// </summary>
        public virtual decimal LimiteDesconto { get; protected set; }

        /// <summary>
        /// With LimiteDesconto at 0, the ceiling is TotalBruto minus one cent, so TotalBruto 50.00
        /// gives 49.99. Otherwise it is that percentage of TotalBruto, so TotalBruto 200 with
        /// LimiteDesconto 15 gives 30. Nothing here keeps the result from being negative when
        /// TotalBruto is below 0.01.
        /// </summary>
        public override decimal ValorLimiteDesconto
        {
            get
            {
                if (LimiteDesconto == 0)
                    return (TotalBruto - 0.01M);
                return ((TotalBruto * LimiteDesconto) / 100);
            }
        }

        /// <summary>
        /// Sets nothing. The seller setter does not run here, so VendedorReferencia keeps its
        /// default until Vendedor is assigned.
        /// </summary>
        public ItemDocumentoAuxiliarSaidaProdutoDigitado()
        {
        }
    }
}
