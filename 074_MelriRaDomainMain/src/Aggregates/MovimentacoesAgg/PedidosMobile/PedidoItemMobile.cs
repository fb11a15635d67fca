/*
 * Builds, for one mobile order line, the objects that turn it into a fiscal document item. These
 * are an auxiliary-document item factory, a fiscal-document item factory, and the electronic
 * receipt detail and tax DTOs. Subclasses set the product, fiscal operation, price table and the
 * protected properties; each method reads them together with the passed PedidoMobile, which
 * supplies the person repository, the company and the client. Both factory builders follow one
 * sequence: resolve person histories, apply the line's commission override, convert the product to
 * its history form, work out price-table commissions, pick the state benefit code, then fill a
 * fluent factory. ObterImposto binds the line to its NCM/NBS before it reads the approximate tax
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;
using CupomFiscalEletronico = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using HelperObjectId = MelriRa.Domain.Core.HelperObjectId;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    /// <summary>
    /// Abstract line of a mobile order with only a protected constructor, so only subclasses create
    /// it. It implements IItemNcmNbs so that ObterImposto can pass the line itself to
    /// NcmNbs.SetarItem.
    /// </summary>
    public abstract class PedidoItemMobile : IItemNcmNbs
    {
        #region Referencias

        /// <summary>
        /// Every method below dereferences this field, so it must be set before any of them runs.
        /// Casting it to ProdutoEmpresa or ServicoEmpresa decides which product-only or
        /// service-only values get filled; the others come out null or zero.
        /// </summary>
        public ProdutoServicoEmpresa ProdutoServicoEmpresa;
        /// <summary>
        /// Passed to both factories and read for its Cfop in CriarDetDto, so CriarDetDto needs it
        /// set.
        /// </summary>
        protected OperacaoFiscal OperacaoFiscal;
        /// <summary>
        /// May be null; every commission lookup against it then falls back to zero.
        /// </summary>
        protected TabelaPreco TabelaPreco;

        #endregion

        #region Propriedades

        /// <summary>
        /// Builds a new ConsumidorFinal on each read unless a subclass overrides it.
        /// </summary>
        public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal => new ConsumidorFinal();

        /// <summary>
        /// Line total, used in ObterImposto as the base for PIS and COFINS.
        /// </summary>
        public virtual decimal Total { get; protected set; }

        public virtual IPercentual Percentual { get; protected set; }

        public virtual IPercentualReformaTributaria PercentualReformaTributaria { get; protected set; }

        public virtual ObjectId VendedorReferencia { get; protected set; }

        public virtual ObjectId TecnicoReferencia { get; protected set; }

        /// <summary>
        /// When greater than zero, this line-level rate replaces the rate on the seller's and
        /// technician's histories before commission is checked.
        /// </summary>
        public virtual decimal PercentualComissao { get; protected set; }

        public virtual ObjectId TabelaPrecoReferencia { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Builds the auxiliary-document item factory, resolving both seller and technician, unlike
        /// CriarItemFactory, which resolves only the seller.
        /// </summary>
        protected virtual ItemDocumentoAuxiliarFactory CriarItemDocumentoAuxiliarFactory(
            PedidoMobile pedidoMobile,
            TipoMovimentacao tipoMovimentacao)
        {
            // Stays null when the reference is default or empty, or when the loaded history is not
            // a FisicaHistorico, because the as cast yields null.
            FisicaHistorico vendedorHistorico = null;
            if (!HelperObjectId.IsDefaultOrEmpty(VendedorReferencia))
                vendedorHistorico = pedidoMobile.PessoaRepositoryRead.GetById(VendedorReferencia)
                    .ObterPessoaHistorico() as FisicaHistorico;

            FisicaHistorico tecnicoHistorico = null;
            if (!HelperObjectId.IsDefaultOrEmpty(TecnicoReferencia))
                tecnicoHistorico = pedidoMobile.PessoaRepositoryRead.GetById(TecnicoReferencia)
                    .ObterPessoaHistorico() as FisicaHistorico;

            // A zero or negative line rate leaves each person's own commission unchanged.
            if (PercentualComissao > decimal.Zero)
            {
                if (vendedorHistorico.IsNotNull())
                    vendedorHistorico.Vendedor.SetarPercentualComissao(PercentualComissao);

                if (tecnicoHistorico.IsNotNull())
                    tecnicoHistorico.Tecnico.SetarPercentualComissao(PercentualComissao);
            }

            // Null for services, so the ?. accesses below give a null brand, location, vessel
            // reference and benefit codes, and zero weights.
            var produtoEmpresa = ProdutoServicoEmpresa as ProdutoEmpresa;

            var produtoServicoHistorico = ProdutoServicoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(
                ProdutoServicoEmpresa.PercentualComissao,
                produtoEmpresa?.Produto.Marca,
                ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida,
                null,
                produtoEmpresa?.Localizacao,
                produtoEmpresa?.VasilhameReferencia);

            // Table-level commission applies to every product when the table type is Tabela;
            // otherwise it applies only if the product's PrecoReferencia appears among the table
            // items. Example: a 5% table not of type Tabela, with the product absent, gives zero.
            var comissaoTabelaPreco = TabelaPreco.IsNotNull()
                ? TabelaPreco.TipoItensTabelaPreco == TipoItensTabelaPreco.Tabela
                    ? TabelaPreco.PercentualComissao
                    : TabelaPreco.Itens.Any(a => a.PrecoReferencia.Equals(ProdutoServicoEmpresa.PrecoReferencia))
                        ? TabelaPreco.PercentualComissao
                        : decimal.Zero
                : decimal.Zero;

            // Item-level commission counts only when an item matches the product's price reference
            // and its own rate is positive; otherwise it is zero.
            var itemTabelaPreco = TabelaPreco.IsNotNull()
                ? TabelaPreco.Itens.FirstOrDefault(a => a.PrecoReferencia.Equals(ProdutoServicoEmpresa.PrecoReferencia))
                : null;
            var comissaoItemTabelaPreco = itemTabelaPreco != null && itemTabelaPreco.PercentualComissaoItem > decimal.Zero
                ? itemTabelaPreco.PercentualComissaoItem
                : decimal.Zero;

            // Called once per person with that person's rate, zero when there is no person, plus
            // both table rates; how the three are weighed is inside VerificarPercentualComissao.
            produtoServicoHistorico.VerificarPercentualComissao(vendedorHistorico?.Vendedor?.PercentualComissao ?? decimal.Zero, comissaoTabelaPreco, comissaoItemTabelaPreco);
            produtoServicoHistorico.VerificarPercentualComissao(tecnicoHistorico?.Tecnico?.PercentualComissao ?? decimal.Zero, comissaoTabelaPreco, comissaoItemTabelaPreco);

            // Null when there is no Percentual or it is not flagged to send a benefit code.
            // Otherwise the Percentual's own code is used when it is non-empty, and the product's
            // code otherwise, which is null for services.
            string codigoBeneficioFiscalUf;
            if (Percentual == null || !Percentual.EnviarCodigoBeneficioFiscal)
                codigoBeneficioFiscalUf = null;
            else if (string.IsNullOrEmpty(Percentual.CodigoBeneficioFiscalUf))
                codigoBeneficioFiscalUf = produtoEmpresa?.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();
            else
                codigoBeneficioFiscalUf = Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();

            // NFC-e lines use 4 decimals for quantity and unit price, other movement types 3; the
            // timestamp is the local clock at build time.
            return FluentFactory<ItemDocumentoAuxiliarFactory>.Init()
                .SetarCalculadoPeloSistema(true)
                .SetarDecimaisQuantidade(tipoMovimentacao == TipoMovimentacao.Nfce ? 4 : 3)
                .SetarDecimaisPrecoUnitario(tipoMovimentacao == TipoMovimentacao.Nfce ? 4 : 3)
                .SetarDataHora(DateTime.Now)
                .SetarProdutoServico(produtoServicoHistorico)
                .SetarProdutoServicoEmpresaReferencia(ProdutoServicoEmpresa.Id)
                .SetarNCMNBS(ProdutoServicoEmpresa.NcmNbs)
                .SetarEmpresa(pedidoMobile.Empresa.ObterPessoaHistorico())
                .SetarDestinatario(pedidoMobile.Cliente.ObterPessoaHistorico())
                .SetarOperacaoFiscal(OperacaoFiscal)
                .SetarPercentual(Percentual)
                .SetarPercentualReformaTributaria(PercentualReformaTributaria)
                .SetarIss(HelperObject.To<ServicoEmpresa>(ProdutoServicoEmpresa)?.TributacaoMunicipal.Iss)
                .SetarCodigoTributacaoMunicipio(HelperObject.To<ServicoEmpresa>(ProdutoServicoEmpresa)?.CodigoTributacaoMunicipio)
                .SetarIpi(ProdutoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida)
                .SetarPis(ProdutoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida)
                .SetarCofins(ProdutoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
                .SetarCodigoEspecificadorSubstituicaoTributaria(produtoEmpresa?.CodigoEspecificadorSubstituicaoTributaria)
                .SetarCodigoBeneficioFiscalUf(codigoBeneficioFiscalUf)
                .SetarCodigoBeneficioFiscalCreditoPresumido(produtoEmpresa?.CodigoBeneficioFiscalCreditoPresumido)
                .SetarLimiteDesconto(ProdutoServicoEmpresa.LimiteDesconto)
                .SetarPesoBruto(produtoEmpresa?.Produto.PesoBruto ?? decimal.Zero)
                .SetarPesoLiquido(produtoEmpresa?.Produto.PesoLiquido ?? decimal.Zero)
                .SetarVendedor(vendedorHistorico)
                .SetarTecnico(tecnicoHistorico);
        }
        /// <summary>
        /// Builds the fiscal-document item factory, following the same commission and benefit-code
        /// steps as the auxiliary builder. It also sets the IPI override, the NCM/NBS choice and
        /// the municipality codes.
        /// </summary>
        protected virtual ItemDocumentoFiscalFactory CriarItemFactory(
            PedidoMobile pedidoMobile,
            TipoMovimentacao tipoMovimentacao)
        {
            // Assumes IpiSaida is an IPI, since it is cast directly in both branches.
            var ipiSaida = ProdutoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida;
            // For NFC-e and SAT, a new IPI with CST code 53 replaces the product's IPI and keeps
            // only its enquadramento code. Other movement types use IpiSaida unchanged.
            IPI ipi = tipoMovimentacao == TipoMovimentacao.Nfce || tipoMovimentacao == TipoMovimentacao.Sat
                ? (IPI)FluentFactory<IPIFactory>.Init()
                    .SetarCodigoCSTIPI(53)
                    .SetarCodigoEnquadramentoIPI(((IPI)ipiSaida).CodigoEnquadramentoIPI.Codigo)
                    .Criar()
                : (IPI)ipiSaida;

            // Only the seller is resolved here; no technician is set on this factory.
            FisicaHistorico vendedorHistorico = null;
            if (!HelperObjectId.IsDefaultOrEmpty(VendedorReferencia))
                vendedorHistorico = pedidoMobile.PessoaRepositoryRead.GetById(VendedorReferencia)
                    .ObterPessoaHistorico() as FisicaHistorico;

            // Same override rule as the auxiliary builder: a positive line rate replaces the
            // seller's rate.
            if (PercentualComissao > decimal.Zero && vendedorHistorico.IsNotNull())
                vendedorHistorico.Vendedor.SetarPercentualComissao(PercentualComissao);

            var produtoEmpresa = ProdutoServicoEmpresa as ProdutoEmpresa;

            var produtoServicoHistorico = ProdutoServicoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(
                ProdutoServicoEmpresa.PercentualComissao,
                produtoEmpresa?.Produto.Marca,
                ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida,
                null,
                produtoEmpresa?.Localizacao,
                produtoEmpresa?.VasilhameReferencia);

            var comissaoTabelaPreco = TabelaPreco.IsNotNull()
                ? TabelaPreco.TipoItensTabelaPreco == TipoItensTabelaPreco.Tabela
                    ? TabelaPreco.PercentualComissao
                    : TabelaPreco.Itens.Any(a => a.PrecoReferencia.Equals(ProdutoServicoEmpresa.PrecoReferencia))
                        ? TabelaPreco.PercentualComissao
                        : decimal.Zero
                : decimal.Zero;

            var itemTabelaPreco = TabelaPreco.IsNotNull()
                ? TabelaPreco.Itens.FirstOrDefault(a => a.PrecoReferencia.Equals(ProdutoServicoEmpresa.PrecoReferencia))
                : null;
            var comissaoItemTabelaPreco = itemTabelaPreco != null && itemTabelaPreco.PercentualComissaoItem > decimal.Zero
                ? itemTabelaPreco.PercentualComissaoItem
                : decimal.Zero;

            produtoServicoHistorico.VerificarPercentualComissao(vendedorHistorico?.Vendedor?.PercentualComissao ?? decimal.Zero, comissaoTabelaPreco, comissaoItemTabelaPreco);

            // IsExactlyObject is used, so an object of exactly type ServicoEmpresa gets the zero
            // NBS code from NCMNBSService, while any other type keeps its own NcmNbs.
            var ncmNbs = HelperObject.IsExactlyObject<ServicoEmpresa>(ProdutoServicoEmpresa)
                ? new NCMNBSService().ObterNbsCodigoZero()
                : ProdutoServicoEmpresa.NcmNbs;

            string codigoBeneficioFiscalUf;
            if (Percentual == null || !Percentual.EnviarCodigoBeneficioFiscal)
                codigoBeneficioFiscalUf = null;
            else if (string.IsNullOrEmpty(Percentual.CodigoBeneficioFiscalUf))
                codigoBeneficioFiscalUf = produtoEmpresa?.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();
            else
                codigoBeneficioFiscalUf = Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();

            // The company's main national address supplies one IBGE municipality code, used for
            // both incidence and occurrence below.
            var codigoIbgeMunicipioEmpresa = pedidoMobile.Empresa.Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge;

            // Beyond the auxiliary factory's values, this one also sets the NFC-e flag, the chosen
            // IPI, both municipality codes and a NaoAplicavel scale indicator.
            return FluentFactory<ItemDocumentoFiscalFactory>.Init()
                .SetarCalculadoPeloSistema(true)
                .SetarIsNfce(tipoMovimentacao == TipoMovimentacao.Nfce)
                .SetarDecimaisQuantidade(tipoMovimentacao == TipoMovimentacao.Nfce ? 4 : 3)
                .SetarDecimaisPrecoUnitario(tipoMovimentacao == TipoMovimentacao.Nfce ? 4 : 3)
                .SetarDataHora(DateTime.Now)
                .SetarProdutoServico(produtoServicoHistorico)
                .SetarProdutoServicoEmpresaReferencia(ProdutoServicoEmpresa.Id)
                .SetarNCMNBS(ncmNbs)
                .SetarEmpresa(pedidoMobile.Empresa.ObterPessoaHistorico())
                .SetarDestinatario(pedidoMobile.Cliente.ObterPessoaHistorico())
                .SetarOperacaoFiscal(OperacaoFiscal)
                .SetarPercentual(Percentual)
                .SetarPercentualReformaTributaria(PercentualReformaTributaria)
                .SetarIpi(ipi)
                .SetarIss(HelperObject.To<ServicoEmpresa>(ProdutoServicoEmpresa)?.TributacaoMunicipal.Iss)
                .SetarCodigoTributacaoMunicipio(HelperObject.To<ServicoEmpresa>(ProdutoServicoEmpresa)?.CodigoTributacaoMunicipio)
                .SetarCodigoIbgeMunicipioIncidencia(codigoIbgeMunicipioEmpresa)
                .SetarCodigoIbgeMunicipioOcorrencia(codigoIbgeMunicipioEmpresa)
                .SetarPis(ProdutoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida)
                .SetarCofins(ProdutoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
                .SetarCodigoEspecificadorSubstituicaoTributaria(produtoEmpresa?.CodigoEspecificadorSubstituicaoTributaria)
                .SetarCodigoBeneficioFiscalUf(codigoBeneficioFiscalUf)
                .SetarCodigoBeneficioFiscalCreditoPresumido(produtoEmpresa?.CodigoBeneficioFiscalCreditoPresumido)
                .SetarLimiteDesconto(ProdutoServicoEmpresa.LimiteDesconto)
                .SetarPesoBruto(produtoEmpresa?.Produto.PesoBruto ?? decimal.Zero)
                .SetarIndicadorEscalaRelevante(new NaoAplicavel())
                .SetarPesoLiquido(produtoEmpresa?.Produto.PesoLiquido ?? decimal.Zero)
                .SetarVendedor(vendedorHistorico);
        }
        /// <summary>
        /// Maps the line to the electronic receipt detail DTO, numbered by the caller's numeroItem.
        /// Product-only fields such as code, barcode, description and CEST are null for services.
        /// </summary>
        public virtual CupomFiscalEletronico.DetDto CriarDetDto(PedidoMobile pedidoMobile, int numeroItem)
        {
            var produtoEmpresa = ProdutoServicoEmpresa as ProdutoEmpresa;
            // The CEST is reduced to its digits, with null turned into an empty string.
            var detDto = new CupomFiscalEletronico.DetDto
            {
                NumeroItem = numeroItem,
                Codigo = produtoEmpresa?.Produto.CodigoInterno,
                CodigoBarras = produtoEmpresa?.Produto.CodigoBarras,
                Descricao = produtoEmpresa?.Produto.Descricao,
                CodigoNcm = ProdutoServicoEmpresa.NcmNbs.Codigo,
                Cfop = OperacaoFiscal.Cfop.Codigo,
                UnidadeMedida = ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                Cest = produtoEmpresa?.CodigoEspecificadorSubstituicaoTributaria.ApenasNumeros().ToStringEmptyWhenNull()
            };
            HelperObject.ToDo<DerivadoPetroleo>(ProdutoServicoEmpresa.ProdutoServico, derivadoPetroleo => AdicionarObsFiscoCodigoProdutoAnp(detDto, derivadoPetroleo));
            HelperObject.ToDo<GLP>(ProdutoServicoEmpresa.ProdutoServico, glp => detDto.ObsFiscoDet = new List<CupomFiscalEletronico.ObsFiscoDetDto>
            {
                new CupomFiscalEletronico.ObsFiscoDetDto
                {
                    // The GLP branch always writes the same fixed text, without reading any code
                    // from the product.
                    xCampoDet = "Cod. Produto ANP", 
                    xTextoDet = "999999999"
                }
            });
            return detDto;
        }
        /// <summary>
        /// Writes the product's ANP type code as text when it is greater than zero, and the same
        /// fixed text used for GLP otherwise.
        /// </summary>
        private static void AdicionarObsFiscoCodigoProdutoAnp(CupomFiscalEletronico.DetDto detDto, DerivadoPetroleo derivadoPetroleo)
        {
            detDto.ObsFiscoDet = new List<CupomFiscalEletronico.ObsFiscoDetDto>
            {
                new CupomFiscalEletronico.ObsFiscoDetDto
                {
                    xCampoDet = "Cod. Produto ANP",
                    xTextoDet = derivadoPetroleo.TipoProdutoAnp.Codigo > 0
                        ? HelperObject.ToStringOrEmpty(derivadoPetroleo.TipoProdutoAnp.Codigo)
                        : "999999999"
                }
            };
        }
        /// <summary>
        /// Builds the tax DTO for the line; quantidade is passed through to the PIS and COFINS
        /// projections.
        /// </summary>
        protected virtual CupomFiscalEletronico.ImpostoDto ObterImposto(decimal quantidade)
        {
            // Must run before ValorAproximadoImpostos is read below, so that the NCM/NBS holds
            // this line when it computes the approximate tax value.
            ProdutoServicoEmpresa.NcmNbs.SetarItem(this);
            // The ICMS projection comes from Percentual, and its Percentual value then feeds the
            // PIS and COFINS calculations together with Total and quantidade.
            var icms = (CupomFiscalEletronico.IcmsDto) ImpostoProjection.ObterIcms(Percentual);
            // ISSQN is always marked as not a service, and the PIS and COFINS ST entries are left
            // as empty DTOs.
            var impostoDto = new CupomFiscalEletronico.ImpostoDto
            {
                ValorImpostoAproximado = ProdutoServicoEmpresa.NcmNbs.ValorAproximadoImpostos,
                PIS = ImpostoProjection.ObterPisCofins(ProdutoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida, Total, icms.Percentual, quantidade),
                COFINS = ImpostoProjection.ObterPisCofins(ProdutoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida, Total, icms.Percentual, quantidade),
                ICMS = icms,
                ISSQN = new CupomFiscalEletronico.IssqnDto {IsServico = false},
                COFINSST = new CupomFiscalEletronico.PisCofinsStDto(),
                PISST = new CupomFiscalEletronico.PisCofinsStDto()
            };
            return impostoDto;
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Protected, so only subclasses construct the line and then fill the references and
        /// properties.
        /// </summary>
        protected PedidoItemMobile()
        {
        }
        #endregion
    }
}
