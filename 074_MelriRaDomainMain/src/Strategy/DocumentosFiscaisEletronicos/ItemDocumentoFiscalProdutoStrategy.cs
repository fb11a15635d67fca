/*
 * Fills the product and tax groups of one electronic fiscal document item from a product item,
 * driven entirely from the constructor. The constructor sets the product fields and barcodes, then
 * adds the traceability, fuel, medicine and presumed-credit groups, and finally calls
 * SetarImpostos, which fills the item's tax groups. SetarImpostos either emits only IBS/CBS for
 * certain debit, credit and government-discount notes, or the full ICMS, IPI, PIS, COFINS,
 * destination-UF and return groups. The configuration facade stored first decides whether IBS/CBS
 * fields are produced at all. Several steps are virtual, so subclasses can replace individual
 * groups.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Ipi;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// Abstract base for product item strategies; subclasses must pass the configuration facade,
    /// because tax generation reads it during construction.
    /// </summary>
    public abstract class ItemDocumentoFiscalProdutoStrategy : ItemDocumentoFiscalBaseStrategy<Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoFiscalProduto>
    {
        /// <summary>
        /// Read by SetarImpostos to decide whether IBS/CBS fields are generated, both on the short
        /// path and after the regular taxes.
        /// </summary>
        protected Infrastructure.Crosscutting.Facade.Nfe.Configuracoes.IConfiguracaoFacade ConfiguracaoFacade;

        /// <summary>
        /// Overrides of the virtual Gerar and SetarImpostos methods run here, before any derived
        /// constructor body, so they cannot rely on fields a subclass sets in its own constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ItemDocumentoFiscalProdutoStrategy(object @class, Infrastructure.Crosscutting.Facade.Nfe.Configuracoes.IConfiguracaoFacade configuracaoFacade)
            : base(@class)
        {
            // Assigned before the null check, so the facade is stored even when no item is given
            // and nothing else is built.
            ConfiguracaoFacade = configuracaoFacade;
            if (Class.IsNull())
                return;

            var codigoAtualizado = Class.CodigoBeneficioFiscalUf;
            // ExcecaoFiscal falls back to 0 when this conversion yields null.
            var ncm = Class.NCMNBS.To<NCM>();

            // An empty product barcode is sent as the literal "SEM GTIN".
            ProdFacadeFactory
                .SetarCodigoBarra(string.IsNullOrEmpty(Class.Produto.CodigoBarras) ? "SEM GTIN" : Class.Produto.CodigoBarras)
                .SetarCfop(Class.OperacaoFiscal.Cfop.Codigo)
                .SetarCompoeTotalDaNota(Class.OperacaoFiscal.IndicadorCompoeTotalDocumentoFiscal.Codigo)
                .SetarCEST(Class.CodigoEspecificadorSubstituicaoTributaria.ApenasNumeros())
                .SetarIndicadorEscalaRelevante(Class.IndicadorEscalaRelevante.Indicador)
                .SetarCNPJFabricante(Class.CnpjFabricante)
                .SetarCodigoBeneficioFiscal(codigoAtualizado)
                .SetarExcecaoFiscal(ncm == null ? 0 : ncm.ExcecaoFiscal)
                .SetarNumeroNfci(Class.NumeroControleFichaConteudoImportacao.IsEmptyUseNull());

            // The taxable-unit barcode uses "SEM GTIN" when the main barcode is empty, otherwise
            // the taxable barcode, falling back to the main one; e.g. main "789" with empty
            // taxable gives "789" for both.
            if (string.IsNullOrEmpty(Class.Produto.CodigoBarras))
                ProdFacadeFactory.SetarCodigoBarraDaUnidadeTributavel("SEM GTIN");
            else if (string.IsNullOrEmpty(Class.Produto.CodigoBarrasTributavel))
                ProdFacadeFactory.SetarCodigoBarraDaUnidadeTributavel(Class.Produto.CodigoBarras);
            else
                ProdFacadeFactory.SetarCodigoBarraDaUnidadeTributavel(Class.Produto.CodigoBarrasTributavel);

            // Groups are added before taxes; SetarImpostos runs last and may depend on nothing set
            // here.
            GerarRastro();
            GerarGrupoCombustivel();
            GerarGrupoMedicamento();
            GerarGrupoCreditoPresumido();

            // Any override of SetarImpostos replaces the whole tax decision below.
            SetarImpostos();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void GerarGrupoCreditoPresumido()
        {
            // No credit code means no gCred group; percentage and value are not checked on their
            // own.
            if (Class.CodigoBeneficioFiscalCreditoPresumido.IsNullOrEmpty())
                return;

            var gCred = FluentFactory<gCredFacadeFactory>.Init()
                .SetarCodigoBeneficioCreditoPresumido(Class.CodigoBeneficioFiscalCreditoPresumido)
                .SetarPercentualCreditoPresumido(Class.PercentualCreditoPresumido)
                .SetarValorCreditoPresumido(Class.ValorCreditoPresumido)
                .Criar();

            ProdFacadeFactory.SetarGCred(gCred);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void GerarRastro()
        {
            // The rastro processor reads the item itself; whatever it returns is passed through
            // unchanged.
            ProdFacadeFactory.SetarRastro(new RastroProcessor(Class).Obter());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void GerarGrupoMedicamento()
        {
            // The callback receives the item's product/service as MedicamentoHistorico, and the
            // med group is filled from its health registry number, exemption reason and maximum
            // consumer price.
            Class.ProdutoServico.ToDo<MedicamentoHistorico>(a =>
            {
                ProdFacadeFactory.SetarMed(
                    FluentFactory<MedFacadeFactory>.Init()
                        .SetarCodigoProdutoAnvisa(a.RegistroMinisterioSaude)
                        .SetarMotivoIsencaoAnvisa(a.MotivoIsencaoAnvisa)
                        .SetarPrecoTabeladoOuMaximo(a.PrecoMaximoConsumidor)
                        .Criar()
                    );
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GerarGrupoCombustivel()
        {
            // Checks run in a fixed order: excluded CFOPs first, then product type, then return
            // purpose, then the company's UF code.
            var cfop = Class.OperacaoFiscal.Cfop.Codigo;
            // CFOP codes 5929 and 6929 never get a fuel group.
            if (cfop == 5929 || cfop == 6929)
                return;

            // Only GLP or petroleum-derivative products continue.
            if (!Class.ProdutoServico.Is<GlpHistorico>() && !Class.ProdutoServico.Is<DerivadoPetroleoHistorico>())
                return;

            var codigoIbgeUfEmpresa = Class.Empresa?.EnderecoPrincipal?.Municipio?.Uf?.CodigoIbge;

            // Returns of goods always get the fuel group, before the UF exclusion is considered.
            if (Class.FinalidadeEmissaoNFe.Is<DevolucaoMercadoria>())
            {
                SetarCombustiveis();
                return;
            }

            // When the company's UF code is unknown the group is still generated; e.g. a GLP item
            // with CFOP 5102 and UF code 35 reaches SetarCombustiveis.
            if (codigoIbgeUfEmpresa.HasValue)
            {
                var codigoIbgeUf = codigoIbgeUfEmpresa.Value;
                // Companies whose UF IBGE code is 13, 24, 51 or 53 get no fuel group outside
                // returns.
                if (codigoIbgeUf == 13 || codigoIbgeUf == 24 || codigoIbgeUf == 51 || codigoIbgeUf == 53)
                    return;
            }

            SetarCombustiveis();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetarCombustiveis()
        {
            var tipoProdutoAnp = TipoProdutoANPValueObjectService.ObterPorCodigo(Class.ProdutoServico.To<DerivadoPetroleoHistorico>().CodigoAnp);
            var glp = Class.ProdutoServico.To<GlpHistorico>();
            var derivadoPetroleo = Class.ProdutoServico.To<DerivadoPetroleoHistorico>();
            // The consumption UF is the recipient's, falling back to the company's when the
            // recipient has no main address.
            var ufConsumo = Class.Destinatario.EnderecoPrincipal?.ObterSiglaUfComExterior()
                            ?? Class.Empresa.EnderecoPrincipal.ObterSiglaUfComExterior();

            var combustivel = FluentFactory<CombFacadeFactory>.Init()
                .SetarCodigoAnp(tipoProdutoAnp.Codigo)
                .SetarDescricaoAnp(tipoProdutoAnp.Descricao)
                .SetarUfConsumo(ufConsumo)
                .SetarPercentualGasNatural(glp == null ? decimal.Zero : glp.PercentualGlp)
                .SetarPercentualGasNaturalNacional(glp == null ? decimal.Zero : glp.PercentualGlpNacional)
                .SetarPercentualGasNaturalImportado(glp == null ? decimal.Zero : glp.PercentualGlpImportado)
                .SetarPercentualBiodiesel(derivadoPetroleo == null ? decimal.Zero : derivadoPetroleo.PercentualBioDiesel)
                .SetarValorPartida(glp == null ? decimal.Zero : glp.ObterPrecoUnidadeTributavel(Class.Quantidade, Class.PrecoUnitario, Class.TotalBruto))
                .Criar();

            ProdFacadeFactory.SetarComb(combustivel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetarImpostos()
        {
            // Without a movement no tax group is set at all.
            var movimentacao = Class.ObterMovimentacao();
            if (movimentacao.IsNull())
                return;

            var notaFiscal = movimentacao.To<NotaFiscal>();
            var finNFe = notaFiscal.FinalidadeEmissaoNfe.Codigo;
            var notaFiscalSaida = notaFiscal.To<NotaFiscalEletronicaSaida>();
            // Debit notes qualify unless linked to a credit operation; credit notes qualify only
            // for the four listed types; outgoing notes qualify for the listed government
            // operation type.
            bool nfeDebito = (finNFe == 6) && (notaFiscal.TipoNotaDebito != TipoNotaDebito.VinculadaOperacaoCredito),
                 nfeCredito = (finNFe == 5) && (notaFiscal.TipoNotaCredito == TipoNotaCredito.MultaJuros
                                                || notaFiscal.TipoNotaCredito == TipoNotaCredito.ApropriacaoCreditoPresumido
                                                || notaFiscal.TipoNotaCredito == TipoNotaCredito.TransferenciaCreditoSucessao
                                                || notaFiscal.TipoNotaCredito == TipoNotaCredito.Retorno),
                 nfeDescGlobalGov = notaFiscalSaida != null && notaFiscalSaida.TipoOperacaoEnteGovernamental == TipoOperacaoEnteGovernamental.ComOpProgramasSaude;

            // For qualifying notes with reform fields enabled, only IBS/CBS is set and ICMS, IPI,
            // PIS, COFINS, destination-UF and return groups are skipped; with the flag off these
            // notes fall through to the full path.
            if ((nfeDebito || nfeCredito || nfeDescGlobalGov) && ConfiguracaoFacade.GerarCamposReferenteReformaTributariaConsumo)
            {
                ImpostoFacadeFactory
                    .SetarIbsCbs(new IBSCBSProcessor(Class).Obter());
                return;
            }

            var documentoFiscal = movimentacao.To<Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscalEletronico>();
            // DANFE orientation code 6 sends the IPI group as null.
            var semIpi = documentoFiscal != null && documentoFiscal.OrientacaoDanfe.Codigo == 6;

            // PIS and PIS-ST share the item's PIS data, COFINS and COFINS-ST share its COFINS
            // data.
            ImpostoFacadeFactory
                .SetarICMS(new ICMSProcessor((IPercentual)Class.Percentual).Obter())
                .SetarIpi(semIpi
                    ? null
                    : new IpiProcessor((Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.IIPI)Class.IPI).Obter())
                .SetarPis(
                    new PisProcessor((Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS)Class.PIS).Obter())
                .SetarPisSt(
                    new PisStProcessor((Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS)Class.PIS).Obter())
                .SetarCofins(
                    new CofinsProcessor((Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS)Class.COFINS).Obter())
                .SetarCofinsSt(
                    new CofinsStProcessor((Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS)Class.COFINS).Obter());

            // On the regular path IBS/CBS is added alongside the other taxes.
            if (ConfiguracaoFacade.GerarCamposReferenteReformaTributariaConsumo)
                ImpostoFacadeFactory
                    .SetarIbsCbs(new IBSCBSProcessor(Class).Obter());

            // The return group runs after IPI was set, because SetarImpostoDevolucao may clear
            // that IPI.
            GerarIcmsUfDest();
            GerarImpostoDevolucao();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GerarIcmsUfDest()
        {
            // Items whose product is a petroleum derivative get no ICMSUFDest group.
            if (Class.Produto.Is<DerivadoPetroleoHistorico>())
                return;
            ImpostoFacadeFactory
                .SetarICMSUFDest(new ICMSUFDestProcessor((IPercentual)Class.Percentual).Obter());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GerarImpostoDevolucao()
        {
            // Only purpose code 4 on items that are auxiliary-document products get the return
            // tax.
            if (Class.FinalidadeEmissaoNFe.Codigo == 4)
                Class.ToDo<Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto>(SetarImpostoDevolucao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string ObterInformacaoAdicional()
        {
            // Base text and product info are joined by one space, so an empty part leaves a
            // leading or trailing space.
            return string.Format("{0} {1}", base.ObterInformacaoAdicional(), Class.InformacaoAdicionaisProduto);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetarImpostoDevolucao(Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto itemDocAux)
        {
            // IPI value is read only when the auxiliary item's IPI exposes a value; otherwise it
            // counts as zero and nothing changes.
            var valorIpi = itemDocAux.IPI is Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.IValor ? ((Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.IValor)itemDocAux.IPI).Valor : decimal.Zero;
            if (valorIpi == 0)
                return;

            // A returned IPI replaces the regular IPI group; e.g. 12.50 clears IPI and adds a
            // return group with 100 percent and 12.50 returned.
            ImpostoFacadeFactory
                .SetarIpi(null);

            DetItemFacadeFactory.SetarImpostoDevol(
                FluentFactory<ImpostoDevolFacadeFactory>.Init()
                    .SetarPercentualDevolucao(100)
                    .SetarIpiDevolFacade(FluentFactory<IPIDevolFacadeFactory>.Init()
                        .SetarValorIpiDevolvido(valorIpi)
                        .Criar())
                        .Criar());
        }
    }
}
