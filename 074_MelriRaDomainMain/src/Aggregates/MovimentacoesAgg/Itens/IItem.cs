/*
 * Defines the item contract family for movimentacoes: IItem is the base, and the other interfaces
 * layer fiscal-document, auxiliary-document, product, service, fuel, import, export and commission
 * capabilities on top of it through multiple interface inheritance. An item is linked to its
 * movimentacao through SetarMovimentacao and ObterMovimentacao, and it carries numbering,
 * quantities, typed and proportional discounts and other expenses, and several totals. Many
 * interfaces list IItem or IItemDocumentoAuxiliar again in their base lists even though
 * inheritance already supplies them, which has no effect. Five interfaces,
 * IItemDocumentoAuxiliarSaida, IItemDocumentoFiscalSaida,
 * IItemDocumentoFiscalSaidaProdutoExportacao, IItemEntradaProduto and IItemSaidaDepartamento,
 * declare no base and stand alone as mix-ins.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public interface IItem
    {
        bool Interestadual { get; }
        DateTime DataHora { get; }
        /// <summary>
        /// Quantidade and QuantidadeTributada are distinct properties, so tax code has to read
        /// QuantidadeTributada rather than assume it equals Quantidade.
        /// </summary>
        decimal Quantidade { get; }
        decimal QuantidadeTributada { get; }
        decimal PrecoUnitario { get; }
        string Observacao { get; }
        string ObservacaoDigitada { get; }
        /// <summary>
        /// SetarDataHora is the only mutator the contract gives for DataHora.
        /// </summary>
        void SetarDataHora(DateTime dataHora);

        ProdutoServicoHistorico ProdutoServico { get; }
        ObjectId ProdutoServicoEmpresaReferencia { get; }

        NCMNBS NCMNBS { get; }
        /// <summary>
        /// Discount and other expenses each have a typed part and a proportional part, each with
        /// its own setter below, plus a total property; this contract does not fix how the totals
        /// combine the parts.
        /// </summary>
        decimal DescontoDigitado { get; }
        decimal DescontoProporcional { get; }
        decimal OutrasDespesasDigitado { get; }
        decimal OutrasDespesasProporcional { get; }
        decimal TotalDesconto { get; }
        decimal TotalOutrasDespesas { get; }
        int Numero { get; }
        /// <summary>
        /// Four totals are exposed, Total, TotalLiquido, TotalLiquidoReformaTributaria and
        /// TotalBruto, and their formulas are not defined by this contract.
        /// </summary>
        decimal Total { get; }
        decimal TotalLiquido { get; }
        decimal TotalLiquidoReformaTributaria { get; }
        decimal TotalBruto { get; }
        bool Valido { get; }
        void SetarDescontoProporcional(decimal desconto);
        void SetarDescontoDigitado(decimal desconto);
        void SetarOutrasDespesasProporcional(decimal outrasDespesas);
        void SetarOutrasDespesasDigitado(decimal outrasDespesas);
        void SetarNumero(int numero);
        /// <summary>
        /// SetarMovimentacao attaches the item to a Movimentacao and pairs with ObterMovimentacao;
        /// TipoMovimentacao and NumeroMovimentacao are also exposed directly on the item.
        /// </summary>
        void SetarMovimentacao(Movimentacao movimentacao);
        TipoMovimentacao TipoMovimentacao { get; }
        long NumeroMovimentacao { get; }

        PessoaHistorico Empresa { get; }
        PessoaHistorico Destinatario { get; }

        bool Cancelado { get; }
        bool CalculadoPeloSistema { get; }
        bool CompoeTotalNota { get; }
        bool CompoeTotalFinanceiro { get; }
        /// <summary>
        /// Visit takes an IVisitor, the visitor-pattern entry point for running operations over
        /// items.
        /// </summary>
        void Visit(IVisitor visitor);

        IEnumerable<Autorizacao> Autorizacoes { get; }
        decimal ValorLimiteDesconto { get; }
        decimal ValorRestanteDesconto { get; }
        string NumeroPedidoCompra { get; }
        string NumeroItemPedidoCompra { get; }
        bool PropriedadesValidas { get; }
        decimal ValorAproximadoImpostos { get; }
        ObjectId VendedorReferencia { get; }
        ObjectId TecnicoReferencia { get; }

        Movimentacao ObterMovimentacao();
        IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; }
        /// <summary>
        /// Cancelar takes no arguments and returns nothing; Cancelado is the only cancellation
        /// status the contract exposes.
        /// </summary>
        void Cancelar();
        /// <summary>
        /// Adds an amount under a TipoImpostoReformaTributaria; IItemProduto.AdicionarImposto is
        /// the counterpart that takes only a value with no tax type.
        /// </summary>
        void AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria tipoImpostoReformaTributaria, decimal valor);
    }

    /// <summary>
    /// The two commission interfaces each add one method returning a
    /// FinanceirosAgg.Comissoes.ItemComissao, one for the commission and one for the devolvida
    /// commission.
    /// </summary>
    public interface IItemComissao: IItem
    {
        FinanceirosAgg.Comissoes.ItemComissao ObterComissaoItem();
    }

    public interface IItemComissaoDevolvida : IItem
    {
        FinanceirosAgg.Comissoes.ItemComissao ObterComissaoDevolvidaItem();
    }

    /// <summary>
    /// Joins the fiscal and auxiliary item contracts and adds SubTotalR, TotalR, the decimal places
    /// for quantity and unit price, and an IndiceAliquotaEcf index.
    /// </summary>
    public interface IItemCupomFiscal : IItemDocumentoFiscal, IItemDocumentoAuxiliar, IItem
    {
        decimal SubTotalR { get; }
        decimal TotalR { get; }
        int DecimaisQuantidade { get; }
        int DecimaisPrecoUnitario { get; }
        int IndiceAliquotaEcf { get; }

    }

    /// <summary>
    /// Adds frete and seguro with their setters, the tax data (OperacaoFiscal, PIS, COFINS,
    /// Tributacao, Aliquota) and the values used as tax bases.
    /// </summary>
    public interface IItemDocumentoAuxiliar : IItem
    {
        decimal Frete { get; }
        decimal Seguro { get; }
        void SetarFrete(decimal frete);
        void SetarSeguro(decimal seguro);
        /// <summary>
        /// Three bases are kept apart, the regular one, the reform-tax one and the ST one, so code
        /// computing a given tax must read the matching property.
        /// </summary>
        decimal ValorParaCalculoBaseImposto { get;}
        decimal ValorParaCalculoBaseImpostoReformaTributaria { get; }
        decimal ValorParaCalculoBaseImpostoSt { get; }
        OperacaoFiscal OperacaoFiscal { get; }
        /// <summary>
        /// PIS and COFINS share the IPISCOFINS type and are reached through the same contract.
        /// </summary>
        CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS PIS { get; }
        CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS COFINS { get; }
        Tributacao Tributacao { get; }
        decimal Aliquota { get; }
        void SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal);

        /// <summary>
        /// Reform-tax percentages come through IPercentualReformaTributaria; product items can
        /// replace them with SetarPercentualReformaTributaria.
        /// </summary>
        IPercentualReformaTributaria PercentualReformaTributaria { get; }
        Segmentacao Segmentacao { get; }
    }

    /// <summary>
    /// Service-order item combining the service sale, auxiliary-service and department contracts;
    /// it adds a price table, occurrence and incidence IBGE municipality codes, an
    /// ObjetoMovimentacao and an AnimalMovimentacao.
    /// </summary>
    public interface IItemDocumentoAuxiliarOrdemServico : IItemSaidaServico, IItemDocumentoAuxiliarServico, IItemDocumentoAuxiliar, IItem, IItemServico,
        IItemDocumentoAuxiliarSaida, IItemSaidaDepartamento
    {
        CadastrosAgg.TabelasPreco.TabelaPreco TabelaPreco { get; }
        int CodigoIbgeMunicipioOcorrencia { get; }
        int CodigoIbgeMunicipioIncidencia { get; }
        ObjetoMovimentacao Objeto { get; }
        AnimalMovimentacao Animal { get; }
    }

    /// <summary>
    /// Product auxiliary item adding the state IPercentual, IPI, an ST specifier code with its
    /// update method, the DescontarValorIcmsDesonerado flag and stock-related helpers.
    /// </summary>
    public interface IItemDocumentoAuxiliarProduto : IItemDocumentoAuxiliar, IItem, IItemProduto
    {
        IPercentual Percentual { get; }
        CadastrosAgg.TributacoesFederal.IPI.IIPI IPI { get; }
        string CodigoEspecificadorSubstituicaoTributaria { get; }
        void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria);
        bool DescontarValorIcmsDesonerado { get; }
        /// <summary>
        /// SetarQuantidadeDevolvida takes an Estoque value rather than a decimal.
        /// </summary>
        void SetarQuantidadeDevolvida(Estoque quantidade);
        /// <summary>
        /// Returns text for a given EstoqueMovimentacao, while IItemDocumentoFiscalProduto also
        /// exposes InformacaoAdicionaisProduto as a property.
        /// </summary>
        string ObterInformacaoAdicionaisProduto(EstoqueMovimentacao estoqueMovimentacao);

        /// <summary>
        /// The setter takes the concrete Percentual class while the getter exposes IPercentual, so
        /// only that class can be passed in.
        /// </summary>
        void SetarPercentual(Percentual percentual);
        void SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria);
    }

    /// <summary>
    /// Saida mix-in with no IItem base, exposing an ICondicaoEspecial and a LimiteDesconto.
    /// </summary>
    public interface IItemDocumentoAuxiliarSaida
    {
        CadastrosAgg.ProdutosServicos.CondicoesEspeciais.ICondicaoEspecial CondicaoEspecial { get; }
        decimal LimiteDesconto { get; }
    }

    public interface IItemDocumentoAuxiliarServico : IItemDocumentoAuxiliar, IItem, IItemServico
    {
        CadastrosAgg.TributacoesMunicipal.IISS ISS { get; }
        string CodigoTributacaoMunicipio { get; }
        string DescritivoConcatenado { get; }

    }

    /// <summary>
    /// Fiscal item adding FinalidadeEmissaoNFe, TipoNotaCredito and TipoNotaDebito on top of the
    /// auxiliary item.
    /// </summary>
    public interface IItemDocumentoFiscal : IItemDocumentoAuxiliar, IItem
    {
        FinalidadeEmissaoNFe FinalidadeEmissaoNFe { get; }
        TipoNotaCredito TipoNotaCredito { get; }
        TipoNotaDebito TipoNotaDebito { get; }
    }

    /// <summary>
    /// Fuel entry item listing its TanqueCombustivel entries and a UfConsumo string.
    /// </summary>
    public interface IItemDocumentoFiscalEntradaCombustivel : IItemDocumentoFiscalProduto
    {
        IEnumerable<TanqueCombustivel> TanquesCombustivel { get; }
        string UfConsumo { get; }
    }

    /// <summary>
    /// Extends IItem directly with CustoAdicional and its setter, plus ValorStIncidirCusto and
    /// ValorPisCofinsStIncidirTotal.
    /// </summary>
    public interface IItemDocumentoFiscalEntradaProdutoCustoAdicional : IItem
    {
        decimal CustoAdicional { get;  }
        void SetarCustoAdicional(decimal custoAdicional);
        decimal ValorStIncidirCusto { get; }
        decimal ValorPisCofinsStIncidirTotal { get; }
    }

    /// <summary>
    /// Fiscal product item adding beneficio fiscal codes with setters, a referenced DFe key and
    /// item number, presumed credit values, and Efetivar alongside the NaoEfetivar and
    /// BloquearAlteracaoOperacaoFiscal flags.
    /// </summary>
    public interface IItemDocumentoFiscalProduto : IItemDocumentoFiscal, IItemDocumentoAuxiliarProduto
    {
        string InformacaoAdicionaisProduto { get; }
        ProdutoHistorico Produto { get; }

        IndicadorEscalaRelevante IndicadorEscalaRelevante { get; }
        string CnpjFabricante { get; }
        string CodigoBeneficioFiscalUf { get; }
        string CodigoBeneficioFiscalCreditoPresumido { get; }

        string ChaveAcessoDfeReferenciado { get; }
        int NumeroItemDfeReferenciado { get; }
        decimal PercentualCreditoPresumido { get; }
        decimal ValorCreditoPresumido { get; }
        void Efetivar();
        bool NaoEfetivar { get; }
        bool BloquearAlteracaoOperacaoFiscal { get; }

        string NumeroControleFichaConteudoImportacao { get; }
        void SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf);
        void SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido);
    }

    /// <summary>
    /// Import product item adding base, customs-expense, value and IOF amounts and its
    /// DeclaracaoImportacao list.
    /// </summary>
    public interface IItemDocumentoFiscalProdutoImportacao : IItemDocumentoFiscalProduto
    {
        decimal ValorBaseCalculo { get; }
        decimal ValorDespesaAduaneira { get; }
        decimal Valor { get; }
        decimal ValorIOF { get; }

        IEnumerable<DeclaracaoImportacao> Declaracoes { get; }

    }


    /// <summary>
    /// Standalone mix-in for a VendaOrgaoGovernamental flag and a PercentualReducaoAliquota.
    /// </summary>
    public interface IItemDocumentoFiscalSaida
    {
       bool VendaOrgaoGovernamental { get; }
       decimal PercentualReducaoAliquota { get; } 
    }

    /// <summary>
    /// Fuel saida item adding UfConsumo, bico, bomba and tanque numbers, EncerranteInicial and
    /// EncerranteFinal, and ValorAbastecimento.
    /// </summary>
    public interface IItemDocumentoFiscalSaidaCombustivel: IItemSaidaProduto
    {
        string UfConsumo { get; }
        int NumeroBico { get;}
        int NumeroBomba { get; }
        string NumeroTanque { get; }
        decimal EncerranteInicial { get; }
        decimal EncerranteFinal { get; }
        decimal ValorAbastecimento { get; }
    }

    public interface IItemDocumentoFiscalSaidaProdutoExportacao
    {
        IEnumerable<DetalheExportacao> DetalhesExportacao { get; } 
    }


    /// <summary>
    /// Fiscal service item; TotalDeducoes and TotalDeducoesCalculado are separate values, next to
    /// InssRetido and the two IBGE municipality codes.
    /// </summary>
    public interface IItemDocumentoFiscalServico : IItemDocumentoFiscal, IItemDocumentoAuxiliarServico
    {
        ServicoHistorico Servico { get; }
        int CodigoIbgeMunicipioOcorrencia { get; }
        int CodigoIbgeMunicipioIncidencia { get; }

        decimal TotalDeducoes { get; }
        decimal TotalDeducoesCalculado { get; }
        decimal InssRetido { get; }
    }

    /// <summary>
    /// Adds only a PermiteDesconto flag to a fiscal service item that is also a service sale item.
    /// </summary>
    public interface IItemDocumentoFiscalServicoSaida : IItemDocumentoFiscalServico, IItemSaidaServico
    {
        bool PermiteDesconto { get; }
    }
	
	 /// <summary>
	 /// Standalone mix-in exposing only a ConversaoQuantidadePreco.
	 /// </summary>
	 public interface IItemEntradaProduto
    {
        ConversaoQuantidadePreco ConversaoQuantidadePreco { get; }
    }

    /// <summary>
    /// Product base adding the untyped AdicionarImposto, an EstoqueMovimentacao, and unit and total
    /// gross and net weights.
    /// </summary>
    public interface IItemProduto : IItem
    {
        void AdicionarImposto(decimal valor);
        
        EstoqueMovimentacao EstoqueMovimentacao { get; }
        decimal PesoBruto { get; }
        decimal PesoLiquido { get; }
        decimal TotalPesoBruto { get; }
        decimal TotalPesoLiquido { get; }
    }

    /// <summary>
    /// Like IItemDocumentoFiscalSaidaCombustivel it extends IItemSaidaProduto, but it adds only the
    /// AbastecimentoReferencia string.
    /// </summary>
    public interface IItemSaidaCombustivel : IItemSaidaProduto
    {
        string AbastecimentoReferencia { get; }
    }

    public interface IItemSaidaDepartamento
    {
        ObjectId DepartamentoReferencia { get; }
    }

    /// <summary>
    /// Product saida item; VendedorInformado is a separate flag next to Vendedor, and
    /// ComponentesRemovidos lists ComponenteBase entries.
    /// </summary>
    public interface IItemSaidaProduto : IItemDocumentoAuxiliarProduto, IItemDocumentoAuxiliarSaida, IItemSaidaDepartamento
    {
        bool VendedorInformado { get; }
        PessoaHistorico Vendedor { get; }
        MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco.TabelaPreco TabelaPreco { get; }
        System.Collections.Generic.IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ComponenteBase> ComponentesRemovidos { get; } 
    }

    /// <summary>
    /// Service counterpart of IItemSaidaProduto, with TecnicoInformado and Tecnico where the
    /// product version has a vendor.
    /// </summary>
    public interface IItemSaidaServico : IItemDocumentoAuxiliarServico, IItemDocumentoAuxiliarSaida, IItemSaidaDepartamento
    {
        bool TecnicoInformado { get; }
        PessoaHistorico Tecnico { get; }
    }

}
