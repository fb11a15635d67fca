/*
 * Builds one Pnm record for each product item of a fiscal document, for the Fortes Fiscal
 * accounting file. A caller takes the shared instance from GetInstance, sets the document with
 * ComDocumentoFiscal and the export parameters with ComParamtros, and only then calls Build. Both
 * values stay on the shared instance, so the next caller's setters replace them. Build maps each
 * product item to a Pnm in a fixed order. It derives the PIS/COFINS bases and the item total,
 * fills a long chain of setters, and then adds optional sections when the item, its tax data or
 * the document has a matching type. Import, export, fuel and medicine details come from their own
 * shared builders.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    /// <summary>
    /// Sets up Pnm lines from DocumentoFiscal and Parametros, which must both be set before Build,
    /// since Build reads both without checking them.
    /// </summary>
    public class ProdutosNotaFiscalMercadoriaBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that, along with whatever
        /// DocumentoFiscal and Parametros earlier callers left on it.
        /// </summary>
        private static ProdutosNotaFiscalMercadoriaBuilder _instance;

        /// <summary>
        /// Private, so the only way to get an instance is GetInstance.
        /// </summary>
        private ProdutosNotaFiscalMercadoriaBuilder()
        {
        }

        /// <summary>
        /// Read by Build for the item list and for the document type checks (entry, exit, NF-e,
        /// transfer nature).
        /// </summary>
        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        /// <summary>
        /// Supplies the FortesFiscal settings (regime, IPI contributor flag, FECOP, specific rates)
        /// and the company whose tax regime sets the Simples Nacional flag.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        public static ProdutosNotaFiscalMercadoriaBuilder GetInstance()
        {
            // There is no locking, so concurrent first calls may each build an instance before one
            // of them is stored.
            return _instance ?? (_instance = new ProdutosNotaFiscalMercadoriaBuilder());
        }

        /// <summary>
        /// Returns the same instance so it can be chained with ComParamtros and Build.
        /// </summary>
        public virtual ProdutosNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual ProdutosNotaFiscalMercadoriaBuilder ComParamtros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Keeps only items that implement IItemDocumentoFiscalProduto and silently skips any other
        /// item kind. Each kept item gives exactly one Pnm, in the order of DocumentoFiscal.Itens.
        /// </summary>
        public virtual IEnumerable<Pnm> Build()
        {
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentoFiscal.Itens
               .OfType<IItemDocumentoFiscalProduto>()
               .Select(item =>
               {
                   // This single gross value feeds the zero-rate PIS/COFINS bases, ComValorBruto
                   // and the start of the ValorTotal sum.
                   decimal totalBruto = item.TotalBruto;

                   // For the two zero-rate CST kinds, the base is the gross total even though the
                   // tax is zero. For example, a gross 100 gives a base of 100. For other CSTs,
                   // the base comes from IValorBaseCalculo on the COFINS data, and it is zero when
                   // the data lacks that interface. PIS below follows the same rule.
                   decimal baseCalculoCofins = HelperObject.Is<OperacaoTributavelAliquotaZero>(item.COFINS.CstPISCOFINS)
                       || HelperObject.Is<OperacaoDeAquisicaoAliquotaZero>(item.COFINS.CstPISCOFINS)
                       ? totalBruto
                       : HelperObject.To<IValorBaseCalculo>(item.COFINS)?.ValorBaseCalculo ?? decimal.Zero;

                   decimal baseCalculoPis = HelperObject.Is<OperacaoTributavelAliquotaZero>(item.PIS.CstPISCOFINS)
                       || HelperObject.Is<OperacaoDeAquisicaoAliquotaZero>(item.PIS.CstPISCOFINS)
                       ? totalBruto
                       : HelperObject.To<IValorBaseCalculo>(item.PIS)?.ValorBaseCalculo ?? decimal.Zero;

                   // The total is gross + freight + insurance + other expenses − (discount −
                   // desonerated ICMS). For example, 100 + 10 + 5 + 2 − (8 − 3) = 112, so
                   // desoneration cancels part of the discount. The transfer CFOP is blank for
                   // transfer-nature entries and otherwise repeats the item CFOP. Simples Nacional
                   // is true for any of the three Simples regimes of the company. Both the CST and
                   // the CSOSN fields take the same origin and situation codes. The CST IPI is
                   // formatted as two digits, for example 0 gives "00", and it is null for
                   // non-contributors.
                   var pnm = Pnm.Criar()
                       .ComRegimeTributario(Parametros
                       .FortesFiscal
                       .RegimeTributario)
                       .ComSaida(HelperObject.Is<IMovimentacaoSaida>(DocumentoFiscal))
                       .ComSimplesNacional(HelperObject.Is<SimplesNacional>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario)
                       || HelperObject.Is<SimplesNacionalMei>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario)
                       || HelperObject.Is<SimplesNacionalMe>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario))
                       .ComProduto(item.ProdutoServicoEmpresaReferencia.Increment)
                       .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                       .ComCfopTransferencia(HelperObject.Is<IMovimentacaoEntrada>(DocumentoFiscal) && DocumentoFiscal.IsNaturezaTransferencia()
                           ? string.Empty
                           : item.OperacaoFiscal.Cfop.Codigo.ToString())
                       .ComUnidadeMedida(item.ProdutoServico.UnidadeMedida.Sigla)
                       .ComQuantidade(item.Quantidade)
                       .ComValorBruto(totalBruto)
                       .ComCstCofins(item.COFINS.CstPISCOFINS.Codigo)
                       .ComCstPis(item.PIS.CstPISCOFINS.Codigo)
                       .ComBaseCalculoCofins(baseCalculoCofins)
                       .ComBaseCalculoPis(baseCalculoPis)
                       .ComValorFrete(item.Frete)
                       .ComValorSeguro(item.Seguro)
                       .ComValorDesconto(item.TotalDesconto)
                       .ComValorTotal(totalBruto + item.Frete + item.Seguro + item.TotalOutrasDespesas
                           - (item.TotalDesconto - (HelperObject.To<IPercentualDesonerado>(item.Percentual)?.ValorICMSDesonerado ?? decimal.Zero)))
                       .ComNaturezaReceitaCofins(HelperObject.To<IPisCofinsNaturezaReceita>(item.COFINS)?.NaturezaReceita.Codigo ?? 0)
                       .ComNaturezaReceitaPis(HelperObject.To<IPisCofinsNaturezaReceita>(item.PIS)?.NaturezaReceita.Codigo ?? 0)
                       .ComIndicadorEspecialProdepe(null)
                       .ComCodigoApuracaoProdepe(null)
                       .ComAliquotaCofinsPercentual(HelperObject.To<IAliquota>(item.COFINS)?.Percentual ?? decimal.Zero)
                       .ComAliquotaCofinsReais(HelperObject.To<IPISCOFINSPorUnidade>(item.COFINS)?.ValorUnidade ?? decimal.Zero)
                       .ComValorCofins(HelperObject.To<IValor>(item.COFINS)?.Valor ?? decimal.Zero)
                       .ComAliquotaPisPercentual(HelperObject.To<IAliquota>(item.PIS)?.Percentual ?? decimal.Zero)
                       .ComAliquotaPisReais(HelperObject.To<IPISCOFINSPorUnidade>(item.PIS)?.ValorUnidade ?? decimal.Zero)
                       .ComValorPis(HelperObject.To<IValor>(item.PIS)?.Valor ?? decimal.Zero)
                       .ComCodigoAjusteFiscal(null)
                       .ComPedidoCompra(HelperObject.Is<NotaFiscalEletronicaSaida>(DocumentoFiscal) ? item.NumeroPedidoCompra : string.Empty)
                       .ComItemPedidoCompra(HelperObject.Is<NotaFiscalEletronicaSaida>(DocumentoFiscal) ? item.NumeroItemPedidoCompra : string.Empty)
                       .ComOutrasDespesas(item.TotalOutrasDespesas)
                       .ComCodigoContabil(null)
                       .ComItemNaoCompoeValorTotal(item.OperacaoFiscal.CompoeTotalNota == false)
                       .ComNaturezaContribuicaoEstornoCofins(null)
                       .ComNaturezaContribuicaoEstornoPis(null)
                       .ComNaturezaCreditoEstornoCofins(null)
                       .ComNaturezaCreditoEstornoPis(null)
                       .ComItemDerivadoPetroleo(HelperObject.Is<IMovimentacaoEntrada>(DocumentoFiscal) && HelperObject.Is<DerivadoPetroleoHistorico>(item.ProdutoServico))
                       .ComAliquotaSubstituicaoDecreto29560De08(0)
                       .ComCalculaFecopDecreto29560De08(Parametros.FortesFiscal.CalculaFecop)
                       .ComExclusaoBaseCalculoPisCofins(decimal.Zero)
                       .ComRecopi(null)
                       .ComIndicadorEspecialIncentivo(null)
                       .ComCsta(item.Percentual.OrigemMercadoria.Codigo)
                       .ComCstb(item.Percentual.SituacaoTributaria.Codigo)
                       .ComAliquotaIcms(HelperObject.To<IPercentualTributado>(item.Percentual)?.PercentualIcms ?? decimal.Zero)
                       .ComBaseCalculoIcms(HelperObject.To<IPercentualTributado>(item.Percentual)?.ValorBaseCalculo ?? decimal.Zero)
                       .ComBaseCalculoSubstituicaoTributariaRetida(HelperObject.To<IPercentualSubstituicaoTributaria>(item.Percentual)?.ValorBaseCalculoSt ?? decimal.Zero)
                       .ComTipoRecolhimento(0)
                       .ComCustoAquisicaoSubstituicaoTributaria(decimal.Zero)
                       .ComPercentualAgregacaoSubstituicaoTributaria(decimal.Zero)
                       .ComBaseCalculoSubstituicaoTributariaRecolher(decimal.Zero)
                       .ComCreditoOrigem(decimal.Zero)
                       .ComValorIcmsSubstituicaoRecolhido(decimal.Zero)
                       .ComValorCustoAquisicaoAntecipado(decimal.Zero)
                       .ComPercentualAgregacaoAntecipado(decimal.Zero)
                       .ComAliquotaInternaAntecipado(decimal.Zero)
                       .ComCreditoOrigemAntecipado(decimal.Zero)
                       .ComAntecipadoRecolhido(decimal.Zero)
                       .ComBaseCalculoIcmsDiferencialAliquotas(decimal.Zero)
                       .ComAliquotaOrigemDiferencial(decimal.Zero)
                       .ComAliquotaInternaDiferencial(decimal.Zero)
                       .ComCstIpi(Parametros.FortesFiscal.EstabelecimentoContribuinteIpi ? item.IPI.CstIPI.Codigo.ToString("00") : null)
                       .ComCodigoSituacaoTributariaCsosn(item.Percentual.OrigemMercadoria.Codigo)
                       .ComCsosn(item.Percentual.SituacaoTributaria.Codigo)
                       .ComAliquotaCredito(HelperObject.To<IPercentualSimplesNacional>(item.Percentual)?.PercentualSimplesNacional ?? decimal.Zero)
                       .ComRegimeAliquotasEspecificas(Parametros.FortesFiscal.RegimeAliquotasEspecificas);

                   // The same IPI value goes to exactly one of two fields, depending on whether
                   // the establishment contributes IPI. It is read through
                   // IItemDocumentoAuxiliarProduto and falls back to zero when the item or its IPI
                   // lacks the needed interface.
                   if (Parametros.FortesFiscal.EstabelecimentoContribuinteIpi)
                   {
                       pnm = pnm.ComValorIpiContribuinteIpi(HelperObject.To<IValor>((item as IItemDocumentoAuxiliarProduto)?.IPI)?.Valor ?? decimal.Zero);
                   }
                   else
                   {
                       pnm = pnm.ComValorIpiNaoContribuinteIpi(HelperObject.To<IValor>((item as IItemDocumentoAuxiliarProduto)?.IPI)?.Valor ?? decimal.Zero);
                   }

                   // Applies only when the document is a NotaFiscalEletronica whose purpose is
                   // DevolucaoMercadoria. It records the IPI rate being returned, or zero when the
                   // IPI has no IAliquota, with an empty reason.
                   HelperObject.ToDo<NotaFiscalEletronica>(DocumentoFiscal, nfe =>
                   {
                       if (HelperObject.Is<DevolucaoMercadoria>(nfe.FinalidadeEmissaoNfe))
                       {
                           pnm = pnm.ComPercentualIpiDevolvido(HelperObject.To<IAliquota>(item.IPI)?.Percentual ?? decimal.Zero)
                               .ComMotivoDevolucaoIpi(string.Empty);
                       }
                   });

                   // The IPI base and rate are set only for taxed IPI (IIPITributado). Otherwise
                   // these Pnm fields are left as they were.
                   HelperObject.ToDo<IIPITributado>(item.IPI, ipi =>
                   {
                       pnm = pnm.ComBaseCalculoIpi(ipi.ValorBaseCalculo)
                           .ComAliquotaIpi(ipi.PercentualIpi);
                   });

                   // The desonerated ICMS amount set here is the same one already subtracted back
                   // out of the discount in ValorTotal, and it comes with the reason code for the
                   // desoneration.
                   HelperObject.ToDo<IPercentualDesonerado>(item.Percentual, desonerado =>
                   {
                       pnm = pnm.ComValorIcmsDesonerado(desonerado.ValorICMSDesonerado)
                       .ComMotivoDesoneracaoIcms(desonerado.MotivoDesoneracaoIcms.Codigo);
                   });

                   // For items under ICMS tax substitution, this adds the ST rate, the
                   // base-calculation modality code and the ST value, while the retained ST base
                   // was already set in the main chain.
                   HelperObject.ToDo<IPercentualSubstituicaoTributaria>(item.Percentual, st =>
                   {
                       pnm = pnm.ComAliquotaSubstituicaoTributaria(st.PercentualIcms)
                       .ComCodigoModalidadeBaseCalculoSt(st.ModalidadeBaseCalculoSt.Codigo)
                       .ComIcmsSubstituicao(st.ValorSt);
                   });

                   // Interstate rate-difference data. The destination base, FECOP rate and
                   // destination internal rate come from the interstate percentual. The origin
                   // rate is the item's own ICMS rate, or zero when the percentual is not
                   // IPercentualTributado.
                   HelperObject.ToDo<IPercentualInterestadual>(item.Percentual, interestadual =>
                   {
                       pnm = pnm.ComBaseCalculoDiferencialAliquotas(interestadual.ValorBaseCalculoUFDestinatario)
                       .ComAliquotaFecopDiferencialAliquotas(interestadual.PercentualFundoCombatePobreza);

                       var percentual = HelperObject.To<IPercentualTributado>(item.Percentual)?.PercentualIcms ?? decimal.Zero;

                       pnm = pnm.ComAliquotaOrigemDiferencialAliquotas(percentual)
                       .ComAliquotaDestinoDiferencialAliquotas(interestadual.PercentualInterno);
                   });

                   // Import items get their FCI control number plus the DI and addition records
                   // from separate shared builders. Only the DI builder receives the current
                   // Parametros.
                   HelperObject.ToDo<IItemDocumentoFiscalProdutoImportacao>(item, importacao =>
                   {
                       pnm = pnm.ComFci(importacao
                           .NumeroControleFichaConteudoImportacao)
                           .ComDip(
                               DeclaracaoImportacaoComercioExteriorBuilder.GetInstance()
                                   .ComItem(importacao)
                                   .ComParametros(Parametros)
                                   .Build())
                           .ComAip(
                               AdicaoDeclaracaoImportacaoComercioExteriorBuilder.GetInstance()
                                   .ComItem(importacao)
                                   .Build());
                   });

                   // Export items get their export-control record from ControleExportacaoBuilder,
                   // built from this item alone.
                   HelperObject.ToDo<IItemDocumentoFiscalSaidaProdutoExportacao>(item, exportacao =>
                   {
                       pnm = pnm.ComCei(ControleExportacaoBuilder.GetInstance()
                           .ComItem(exportacao)
                           .Build());
                   });

                   // Fuel entry items get their Cnm record from ItemEntradaCombustiveisBuilder.
                   HelperObject.ToDo<IItemDocumentoFiscalEntradaCombustivel>(item, combustivel =>
                   {
                       pnm = pnm.ComCnm(ItemEntradaCombustiveisBuilder.GetInstance()
                           .ComItem(combustivel)
                           .Build());
                   });

                   // Medicine detail is added only when the product history is a
                   // MedicamentoHistorico, its stock movement is an EstoqueBaseMovimentacao, and
                   // at least one movement item is lot-tracked (IItemEstoqueLote). If any of these
                   // fails, the Pnm has no Itm.
                   HelperObject.ToDo<MedicamentoHistorico>(item.ProdutoServico, medicamento =>
                   {
                       HelperObject.ToDo<EstoqueBaseMovimentacao>(item.EstoqueMovimentacao, estoque =>
                       {
                           if (estoque.Itens.Any(x => x is IItemEstoqueLote))
                           {
                               pnm = pnm.ComItm(DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder.GetInstance()
                                   .ComItem(item)
                                   .Build());
                           }
                       });
                   });

                   // The optional sections assign their result back to the captured pnm, so the
                   // value returned here includes every section whose type check matched.
                   return pnm;
               }));
        }
    }
}
