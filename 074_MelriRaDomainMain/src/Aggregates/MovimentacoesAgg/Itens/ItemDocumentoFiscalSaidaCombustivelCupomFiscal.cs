/*
 * Represents a fuel line on the cupom fiscal form of an outgoing document. Its only addition to
 * the cupom fiscal product item is the reference to the fueling record. The constructor forwards
 * all remaining arguments, including the ECF rate index, taxation and rate, to the base in the
 * same order, then stores that reference. Unlike ItemDocumentoFiscalSaidaCombustivel, it holds no
 * pump, tank or meter data and does not override TotalBruto. The gross total therefore comes
 * entirely from the base item.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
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
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// It shares only IItemSaidaCombustivel with the other fuel item, not
    /// IItemDocumentoFiscalSaidaCombustivel. Code that needs pump or meter data cannot receive this
    /// type through that second interface.
    /// </summary>
    public class ItemDocumentoFiscalSaidaCombustivelCupomFiscal : ItemDocumentoFiscalSaidaProdutoCupomFiscal, IItemSaidaCombustivel
    {
        #region Propriedades
        /// <summary>
        /// Set only by the constructor or by subclasses, through the protected setter. It remains
        /// null after the parameterless constructor.
        /// </summary>
        public virtual string AbastecimentoReferencia { get; protected set; }
        #endregion Propriedades
        #region Construtores
        /// <summary>
        /// There are no quantity, decimal-place, freight, insurance or observation parameters here,
        /// unlike the other fuel item. tabelaPreco also appears later in the order, after
        /// idPromocaoScanntech. The credit fields are named codigoBeneficioPresumido and
        /// percentualPresumido but are passed positionally into the base's credit slots. Every
        /// parameter after abastecimentoReferencia goes to the base unchanged and in the same
        /// order, so reordering any of them here shifts values silently wherever types match.
        /// </summary>
        public ItemDocumentoFiscalSaidaCombustivelCupomFiscal
            (string abastecimentoReferencia
             , Estoque estoque
             , decimal precoUnitario
             , decimal descontoDigitado
             , decimal descontoProporcional
             , decimal outrasDespesasDigitado
             , decimal outrasDespesasProporcional
             , DateTime dataHora
             , ProdutoServicoHistorico produtoServico
             , ObjectId produtoServicoEmpresaReferencia
             , NCMNBS ncmNbs
             , PessoaHistorico empresa
             , PessoaHistorico destinatario
             , bool cancelado
             , PessoaHistorico vendedor
             , OperacaoFiscal operacaoFiscal
             , IPercentual percentual
             , IIPI ipi
             , IPISCOFINS pis
             , IPISCOFINS cofins
             , IEnumerable<Autorizacao> autorizacoes
             , string codigoEspecificadorSubstituicaoTributaria
             , decimal limiteDesconto
             , int indiceAliquotaEcf
             , Tributacao tributacao
             , decimal aliquota
             , string numeroPedidoCompra
             , string numeroItemPedidoCompra
             , decimal pesoBruto
             , decimal pesoLiquido
             , bool bloquearAlteracaoOperacaoFiscal
             , bool descontarValorIcmsDesonerado
             , ObjectId departamentoReferencia
             , string idPromocaoScanntech
             , TabelaPreco tabelaPreco
             , FormulaDifal formulaDifal
             , string codigoBeneficioPresumido
             , decimal percentualPresumido
             , FormulaCreditoPresumido formulaCreditoPresumido
             , string numeroFci
             , IPercentualReformaTributaria percentualReformaTributaria
             , bool vendaOrgaoGovernamental
             , decimal percentualReducaoAliquota
             , string chaveAcessoDfeReferenciado
             , int numeroItemDfeReferenciado
             , Segmentacao segmentacao
             ) : base
                (estoque
                 , precoUnitario
                 , descontoDigitado
                 , descontoProporcional
                 , outrasDespesasDigitado
                 , outrasDespesasProporcional
                 , dataHora
                 , produtoServico
                 , produtoServicoEmpresaReferencia
                 , ncmNbs
                 , empresa
                 , destinatario
                 , cancelado
                 , vendedor
                 , operacaoFiscal
                 , percentual
                 , ipi
                 , pis
                 , cofins
                 , autorizacoes
                 , codigoEspecificadorSubstituicaoTributaria
                 , limiteDesconto
                 , indiceAliquotaEcf
                 , tributacao
                 , aliquota
                 , numeroPedidoCompra
                 , numeroItemPedidoCompra
                 , pesoBruto
                 , pesoLiquido
                 , bloquearAlteracaoOperacaoFiscal
                 , descontarValorIcmsDesonerado
                 , departamentoReferencia
                 , idPromocaoScanntech
                 , tabelaPreco
                 , formulaDifal
                 , codigoBeneficioPresumido
                 , percentualPresumido
                 , formulaCreditoPresumido
                 , numeroFci
                 , percentualReformaTributaria
                 , vendaOrgaoGovernamental
                 , percentualReducaoAliquota
                 , chaveAcessoDfeReferenciado
                 , numeroItemDfeReferenciado
                 , segmentacao
                )
        {
            // Assigned after the base constructor returns. Base construction logic therefore
            // cannot see this reference.
            AbastecimentoReferencia = abastecimentoReferencia;
        }
        /// <summary>
        /// Creates an item with AbastecimentoReferencia null and everything else at whatever the
        /// base parameterless constructor leaves.
        /// </summary>
        public ItemDocumentoFiscalSaidaCombustivelCupomFiscal()
        { }
        #endregion Construtores
    }
}
