using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Every override here is get-only and ignores any state, so the values stay the same for the
    /// whole life of an instance. Properties of ItemDto that are not overridden keep the base class
    /// behaviour.
    /// </summary>
    public class ItemDtoNull : ItemDto
    {
        /// <summary>
        /// Each read builds a new PessoaDtoNull, so two reads of the same property are never the
        /// same reference. Reference-equality checks between them give false, though their contents
        /// match.
        /// </summary>
        public override PessoaDto PessoaMovimentacao { get { return new PessoaDtoNull(); } }
        public override PessoaDto EmpresaMovimentacao { get { return new PessoaDtoNull(); } }
        /// <summary>
        /// Returns a plain CodigoDescricaoDto, not a null subclass, so its code and description are
        /// whatever that type's parameterless constructor leaves.
        /// </summary>
        public override CodigoDescricaoDto IndicadorPresencaCompradorMovimentacao { get { return new CodigoDescricaoDto(); } }
        public override CodigoDescricaoDto IndicadorOperacaoMovimentacao { get { return new CodigoDescricaoDto(); } }
        public override NaturezaOperacaoDto NaturezaOperacaoMovimentacao { get { return new NaturezaOperacaoDtoNull(); } }
        /// <summary>
        /// Enumerable.Empty&lt;ComponenteDtoNull&gt;() fits the IEnumerable&lt;ComponenteDto&gt;
        /// return type through IEnumerable&lt;T&gt; covariance. Enumerating it yields zero
        /// elements, and Count() gives 0.
        /// </summary>
        public override IEnumerable<ComponenteDto> ComponentesRemovidos { get { return Enumerable.Empty<ComponenteDtoNull>(); } }
        /// <summary>
        /// NaoInformado stands for "no kind given", so a switch on TipoMovimentacao takes that
        /// branch for the null item.
        /// </summary>
        public override TipoMovimentacao TipoMovimentacao { get { return TipoMovimentacao.NaoInformado; } }
        public override String DepartamentoReferencia { get { return String.Empty; } }
        public override String ItemMesaContaReferencia { get { return String.Empty; } }
        public override String DepartamentoDescricao { get { return String.Empty; } }
        public override String IdPromocaoScanntech { get { return String.Empty; } }
        public override String IdMovimentacao { get { return String.Empty; } }
        public override CodigoDescricaoDto IndicadorEscalaRelevante { get { return new CodigoDescricaoDto(); } }
        public override String CnpjFabricante { get { return String.Empty; } }
        public override String CodigoBeneficioFiscalUf { get { return String.Empty; } }
        public override LocalizacaoDto Localizacao { get { return new LocalizacaoDtoNull(); } }
        /// <summary>
        /// Like the other sequence properties, this returns no elements, so a foreach over the
        /// export details runs zero times.
        /// </summary>
        public override IEnumerable<DetalheExportacaoDto> DetalhesExportacao { get { return Enumerable.Empty<DetalheExportacaoDtoNull>(); } }
        public override Int32 Numero { get { return 0; } }
        /// <summary>
        /// Quantity, price and discount are all zero, so a product like Quantidade * PrecoUnitario
        /// gives 0 * 0 = 0. Dividing a decimal by Quantidade would throw DivideByZeroException.
        /// </summary>
        public override Decimal Quantidade { get { return Decimal.Zero; } }
        public override Decimal PrecoUnitario { get { return Decimal.Zero; } }
        public override Decimal DescontoDigitado { get { return Decimal.Zero; } }
        public override Decimal DescontoProporcional { get { return Decimal.Zero; } }
        public override Decimal TotalDesconto { get { return Decimal.Zero; } }
        public override Decimal TotalDescontoPercentual { get { return Decimal.Zero; } }
        public override Decimal OutrasDespesasProporcional { get { return Decimal.Zero; } }
        public override Decimal OutrasDespesasDigitado { get { return Decimal.Zero; } }
        public override Decimal TotalOutrasDespesas { get { return Decimal.Zero; } }
        /// <summary>
        /// DateTime.MinValue is the smallest DateTime, so in any comparison it sorts before every
        /// real timestamp.
        /// </summary>
        public override DateTime DataHora { get { return DateTime.MinValue; } }
        public override String Observacao { get { return String.Empty; } }
        public override Boolean CanceladoPorDevolucao { get { return false; } }
        public override String ProdutoServicoEmpresaReferencia { get { return String.Empty; } }
        public override String VasilhameReferencia { get { return String.Empty; } }
        public override ProdutoServicoDto ProdutoServico { get { return new ProdutoServicoDtoNull(); } }
        public override Decimal QuantidadeInformada { get { return Decimal.Zero; } }
        public override Decimal PrecoUnitarioInformado { get { return Decimal.Zero; } }
        /// <summary>
        /// EstoqueInformado and Estoque each build their own new EstoqueDtoNull on every read, so
        /// the two are separate objects.
        /// </summary>
        public override EstoqueDto EstoqueInformado { get { return new EstoqueDtoNull(); } }
        public override NCMNBSDto NcmNbs { get { return new NCMNBSDtoNull(); } }
        public override UnidadeMedidaDto UnidadeMedida { get { return new UnidadeMedidaDtoNull(); } }
        public override SubGrupoDto SubGrupo { get { return new SubGrupoDtoNull(); } }
        public override Decimal Total { get { return Decimal.Zero; } }
        public override Decimal TotalLiquido { get { return Decimal.Zero; } }
        public override Decimal TotalBruto { get { return Decimal.Zero; } }
        public override FatorConversaoDto FatorConversao { get { return new FatorConversaoDtoNull(); } }
        public override Decimal Frete { get { return Decimal.Zero; } }
        public override Decimal Seguro { get { return Decimal.Zero; } }
        public override PISCOFINSDto Pis { get { return new PISCOFINSDtoNull(); } }
        public override PISCOFINSDto Cofins { get { return new PISCOFINSDtoNull(); } }
        public override IPIDto Ipi { get { return new IPIDtoNull(); } }
        public override PercentualDto Percentual { get { return new PercentualDtoNull(); } }
        public override PercentualDto PercentualOriginal { get { return new PercentualDtoNull(); } }
        public override ISSDto Iss { get { return new ISSDtoNull(); } }
        public override Decimal ValorBaseCalculoImportacao { get { return Decimal.Zero; } }
        public override Decimal ValorDespesaAduaneira { get { return Decimal.Zero; } }
        public override Decimal ValorImportacao { get { return Decimal.Zero; } }
        public override Decimal ValorIof { get { return Decimal.Zero; } }
        public override String NumeroControleFichaConteudoImportacao { get { return String.Empty; } }
        /// <summary>
        /// Returns an empty sequence of import declarations, so any sum over them comes to zero.
        /// </summary>
        public override IEnumerable<DeclaracaoImportacaoDto> DeclaracoesImportacao { get { return Enumerable.Empty<DeclaracaoImportacaoDtoNull>(); } }
        public override Boolean CalculadoPeloSistema { get { return false; } }
        public override PessoaDto VendedorResponsavel { get { return new PessoaDtoNull(); } }
        public override PessoaDto TecnicoResponsavel { get { return new PessoaDtoNull(); } }
        public override String ObservacaoDigitada { get { return String.Empty; } }
        public override String NumeroPedidoCompra { get { return String.Empty; } }
        public override String NumeroItemPedidoCompra { get { return String.Empty; } }
        public override TabelaPrecoDto TabelaPreco { get { return new TabelaPrecoDtoNull(); } }
        public override MovimentacaoObjetoDto MovimentacaoObjeto { get { return new MovimentacaoObjetoDtoNull(); } }
        public override MovimentacaoAnimalDto MovimentacaoAnimal { get { return new MovimentacaoAnimalDtoNull(); } }
        public override OperacaoFiscalDto OperacaoFiscal { get { return new OperacaoFiscalDtoNull(); } }
        public override EstoqueDto Estoque { get { return new EstoqueDtoNull(); } }
        public override Int32 CodigoIbgeMunicipioOcorrencia { get { return 0; } }
        public override Int32 CodigoIbgeMunicipioIncidencia { get { return 0; } }
        public override Boolean Cancelado { get { return false; } }
        /// <summary>
        /// Computed rather than fixed. Cancelado returns false here, so the conditional always
        /// picks "Não", and "Sim" is never returned by this class.
        /// </summary>
        public override String CanceladoToText { get { return (Cancelado ? "Sim" : "Não"); } }
        public override SetorDto Setor { get { return new SetorDtoNull(); } }
        public override Int32 NumeroMesaOrigem { get { return 0; } }
        public override String ChaveAcessoDfeReferenciado { get { return String.Empty; } }
        public override Int32 NumeroItemDfeReferenciado { get { return 0; } }
        /// <summary>
        /// The authorizations sequence is empty, so Any() on it is false.
        /// </summary>
        public override IEnumerable<AutorizacaoDto> Autorizacoes { get { return Enumerable.Empty<AutorizacaoDtoNull>(); } }
        public override Decimal PercentualComissao { get { return Decimal.Zero; } }
        public override String CodigoEspecificadorSubstituicaoTributaria { get { return String.Empty; } }
        public override CondicaoEspecialDto CondicaoEspecial { get { return new CondicaoEspecialDtoNull(); } }
        public override Decimal LimiteDesconto { get { return Decimal.Zero; } }
        public override Decimal ValorLimiteDesconto { get { return Decimal.Zero; } }
        /// <summary>
        /// The movement version is TimeSpan.Zero, a zero-length interval.
        /// </summary>
        public override TimeSpan VersaoMovimentacao { get { return TimeSpan.Zero; } }
        public override String AbastecimentoReferencia { get { return String.Empty; } }
        public override Int32 NumeroBico { get { return 0; } }
        public override Int32 NumeroBomba { get { return 0; } }
        public override String NumeroTanque { get { return String.Empty; } }
        public override Decimal EncerranteInicial { get { return Decimal.Zero; } }
        public override Decimal EncerranteFinal { get { return Decimal.Zero; } }
        public override Decimal ValorAbastecimento { get { return Decimal.Zero; } }
        public override Decimal AliquotaEcf { get { return Decimal.Zero; } }
        /// <summary>
        /// Unlike the other sequences, this uses the base element type TanqueCombustivelDto rather
        /// than a Null subclass. It still yields no elements.
        /// </summary>
        public override IEnumerable<TanqueCombustivelDto> Tanques { get { return Enumerable.Empty<TanqueCombustivelDto>(); } }
        /// <summary>
        /// The int literal 0 widens implicitly to Int64 for this property.
        /// </summary>
        public override Int64 NumeroMovimentacao { get { return 0; } }
        public override Decimal PesoBruto { get { return Decimal.Zero; } }
        public override Decimal PesoLiquido { get { return Decimal.Zero; } }
        public override Decimal TotalPesoLiquido { get { return Decimal.Zero; } }
        public override Decimal TotalPesoBruto { get { return Decimal.Zero; } }
        public override String CodigoTributacaoMunicipio { get { return String.Empty; } }
        public override Boolean DescontarValorIcmsDesonerado { get { return false; } }
        /// <summary>
        /// ToText yields an empty string, so displaying the item's text shows nothing.
        /// </summary>
        public override String ToText { get { return String.Empty; } }
        public override Boolean BloquearAlteracaoOperacaoFiscal { get { return false; } }
        /// <summary>
        /// The only boolean here that returns true. A validity check based on this property accepts
        /// the null item.
        /// </summary>
        public override Boolean PropriedadesValidas { get { return true; } }
        /// <summary>
        /// Both decimal-place counts are zero, so formatting or rounding driven by them leaves no
        /// fractional digits. For example, Math.Round(1.75m, 0) gives 2.
        /// </summary>
        public override int CasasDecimaisQuantidade { get { return 0; } }
        public override int CasasDecimaisValorUnitario { get { return 0; } }
        public override string DetalhesToolTipItem { get { return String.Empty; } }
        /// <summary>
        /// The int literal 0 converts implicitly to decimal, giving the same value as the
        /// Decimal.Zero used elsewhere.
        /// </summary>
        public override decimal QuantidadeImportadaImportacaoParcial { get { return 0; } }
        public override String CodigoBeneficioFiscalCreditoPresumido { get { return String.Empty; } }
        public override Decimal PercentualCreditoPresumido { get { return Decimal.Zero; } }
        public override decimal ValorStIncidirCusto { get { return Decimal.Zero; } }
        public override decimal ValorPisCofinsStIncidirTotal { get { return Decimal.Zero; } }
        /// <summary>
        /// The tax-reform percentage reads as a new PercentualReformaTributariaDtoNull on each
        /// access, so callers can read its members without a null check.
        /// </summary>
        public override PercentualReformaTributariaDto PercentualReformaTributaria { get { return new PercentualReformaTributariaDtoNull(); } }
        public override Boolean VendaOrgaoGovernamental { get { return false; } }
        /// <summary>
        /// Like the other percentages, the rate-reduction percentage is zero, so applying it leaves
        /// any amount unchanged.
        /// </summary>
        public override Decimal PercentualReducaoAliquota { get { return Decimal.Zero; } }
    }
}
