/*
 * Represents a fuel line on an outgoing fiscal document. It extends the product item with pump
 * data: nozzle, pump, tank, start and end meter readings, fueling value, and a reference to the
 * fueling record. The constructor hands every other argument to the base constructor in the same
 * order, then stores the seven fuel values. The consumption state is computed on each read from
 * the recipient's address, falling back to the company's. The gross total is overridden so that
 * price times quantity goes through the two-decimal truncation helper.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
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
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Implements both IItemSaidaCombustivel and IItemDocumentoFiscalSaidaCombustivel, so code
    /// written against either interface can take this item.
    /// </summary>
    public class ItemDocumentoFiscalSaidaCombustivel : ItemDocumentoFiscalSaidaProduto, IItemSaidaCombustivel, IItemDocumentoFiscalSaidaCombustivel
    {
        #region Propriedades
        /// <summary>
        /// Stored exactly as passed to the constructor, with no check. It stays null when the
        /// parameterless constructor is used.
        /// </summary>
        public virtual string AbastecimentoReferencia { get; protected set; }
        /// <summary>
        /// The null-conditional chain falls back to the company when Destinatario is null, when its
        /// EnderecoPrincipal is null, or when ObterSiglaUfComExterior returns null. If the company
        /// side also yields nothing, the result is null.
        /// </summary>
        public virtual string UfConsumo =>
            Destinatario?.EnderecoPrincipal
                ?.ObterSiglaUfComExterior()
            ?? Empresa?.EnderecoPrincipal
                ?.ObterSiglaUfComExterior();
        /// <summary>
        /// Nozzle, pump and tank identifiers are set only here or by subclasses, through the
        /// protected setters. They are not used by any calculation in this type.
        /// </summary>
        public virtual int NumeroBico { get; protected set; }
        public virtual int NumeroBomba { get; protected set; }
        public virtual string NumeroTanque { get; protected set; }
        /// <summary>
        /// The constructor does not check that EncerranteFinal is at least EncerranteInicial. It
        /// also does not tie their difference to Quantidade.
        /// </summary>
        public virtual decimal EncerranteInicial { get; protected set; }
        public virtual decimal EncerranteFinal { get; protected set; }
        /// <summary>
        /// Kept separately from TotalBruto. The gross total below is derived from price and
        /// quantity, not from this value.
        /// </summary>
        public virtual decimal ValorAbastecimento { get; protected set; }
        /// <summary>
        /// The full-precision decimal product is computed first and only then passed to the helper.
        /// For example, PrecoUnitario 5.899 times Quantidade 10.237 gives 60.388063. Truncated to
        /// two places that is 60.38, where rounding would give 60.39.
        /// </summary>
        public override decimal TotalBruto => (PrecoUnitario * Quantidade).TruncarDuasCasasDecimais();
        #endregion Propriedades
        #region Construtores
        /// <summary>
        /// The seven fuel parameters sit in the middle of the signature, between limiteDesconto and
        /// numeroPedidoCompra, and are not forwarded to the base. Positional callers must keep that
        /// exact order, because adjacent parameters share types and a shift would still compile.
        /// </summary>
        public ItemDocumentoFiscalSaidaCombustivel
            (string abastecimentoReferencia
             , Estoque estoque
             , int decimaisQuantidade
             , decimal precoUnitario
             , int decimaisPrecoUnitario
             , decimal descontoDigitado
             , decimal descontoProporcional
             , decimal outrasDespesasDigitado
             , decimal outrasDespesasProporcional
             , decimal frete
             , decimal seguro
             , DateTime dataHora
             , string observacao
             , ProdutoServicoHistorico produtoServico
             , ObjectId produtoServicoEmpresaReferencia
             , NCMNBS ncmNbs
             , PessoaHistorico empresa
             , PessoaHistorico destinatario
             , bool cancelado
             , string observacaoDigitada
             , PessoaHistorico vendedor
             , TabelaPreco tabelaPreco
             , OperacaoFiscal operacaoFiscal
             , IPercentual percentual
             , IIPI ipi
             , IPISCOFINS pis
             , IPISCOFINS cofins
             , IEnumerable<Autorizacao> autorizacoes
             , string codigoEspecificadorSubstituicaoTributaria
             , ICondicaoEspecial condicaoEspecial
             , decimal limiteDesconto
             , int numeroBico
             , int numeroBomba
             , string numeroTanque
             , decimal encerranteInicial
             , decimal encerranteFinal
             , decimal valorAbastecimento
             , string numeroPedidoCompra
             , string numeroItemPedidoCompra
             , decimal pesoBruto
             , decimal pesoLiquido
             , IndicadorEscalaRelevante indicadorEscalaRelevante
             , string cnpjFabricante
             , string codigoBeneficioFiscalUf
             , bool bloquearAlteracaoOperacaoFiscal
             , bool descontarValorIcmsDesonerado
             , ObjectId departamentoReferencia
             , string idPromocaoScanntech
             , FormulaDifal formulaDifal
             , string codigoBeneficioFiscalCreditoPresumido
             , decimal percentualCreditoPresumido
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
                 , decimaisQuantidade
                 , precoUnitario
                 , decimaisPrecoUnitario
                 , descontoDigitado
                 , descontoProporcional
                 , outrasDespesasDigitado
                 , outrasDespesasProporcional
                 , frete
                 , seguro
                 , dataHora
                 , observacao
                 , produtoServico
                 , produtoServicoEmpresaReferencia
                 , ncmNbs
                 , empresa
                 , destinatario
                 , cancelado
                 , observacaoDigitada
                 , vendedor
                 , tabelaPreco
                 , operacaoFiscal
                 , percentual
                 , ipi
                 , pis
                 , cofins
                 , autorizacoes
                 , codigoEspecificadorSubstituicaoTributaria
                 , condicaoEspecial
                 , limiteDesconto
                 , numeroPedidoCompra
                 , numeroItemPedidoCompra
                 , pesoBruto
                 , pesoLiquido
                 , indicadorEscalaRelevante
                 , cnpjFabricante
                 , codigoBeneficioFiscalUf
                 , bloquearAlteracaoOperacaoFiscal
                 , descontarValorIcmsDesonerado
                 , departamentoReferencia
                 , idPromocaoScanntech
                 , formulaDifal
                 , codigoBeneficioFiscalCreditoPresumido
                 , percentualCreditoPresumido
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
            // These assignments run only after the base constructor finishes. Anything evaluated
            // during base construction therefore sees null or zero for the fuel properties.
            AbastecimentoReferencia = abastecimentoReferencia;
            NumeroBico = numeroBico;
            NumeroBomba = numeroBomba;
            NumeroTanque = numeroTanque;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            ValorAbastecimento = valorAbastecimento;
        }
        /// <summary>
        /// Leaves every property declared here at its default value: null strings and zero numbers.
        /// </summary>
        public ItemDocumentoFiscalSaidaCombustivel()
        { }
        #endregion Construtores
    }
}
