/*
 * Turns purchase invoices of models 21 and 62 into Fortes Fiscal communication-service note
 * records (Nsc). Each note carries item lines (Snc) and an invoice block (Fdc) with installments
 * (Tdc) and their settlements (Bdc). A single shared builder is set up through the Com methods
 * with parameters, documents and payments. Build then projects each note, and the Criar helpers
 * nest from note to invoice to installment to settlement. While building, each note's counterpart
 * is registered with ParticipanteBuilder and its additional data with
 * InformacaoComplementarBuilder, so both shared builders gather entries as a side effect.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class NotasFiscaisComunicacaoBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call; every caller gets this same object, so values set
        /// through the Com methods persist between uses until overwritten.
        /// </summary>
        private static NotasFiscaisComunicacaoBuilder _instancia;

        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        /// <summary>
        /// Settlements matched to installments by Id in CriarTdc; it must be set before Build,
        /// because the installment lookup filters it.
        /// </summary>
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        /// <summary>
        /// Supplies the company, the establishment code and the tax regime sent to Fortes Fiscal.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private NotasFiscaisComunicacaoBuilder() { }

        public static NotasFiscaisComunicacaoBuilder GetInstance() => _instancia ?? (_instancia = new NotasFiscaisComunicacaoBuilder());

        /// <summary>
        /// Each Com method stores its argument and returns the same instance, so calls can be
        /// chained before Build.
        /// </summary>
        public virtual NotasFiscaisComunicacaoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual NotasFiscaisComunicacaoBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;

            return this;
        }

        public virtual NotasFiscaisComunicacaoBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;

            return this;
        }

        /// <summary>
        /// Keeps models 21 and 62, then only NotaFiscalCompra; because &amp;&amp; binds tighter
        /// than ||, the not-cancelled test applies to model 62 alone. Header fields held once per
        /// note (CFOP, ICMS rate, exempt amount, CST, CSOSN) come from the note's first item.
        /// </summary>
        public virtual IEnumerable<Nsc> Build()
        => DocumentosFiscais.Where(doc => doc.Modelo.Modelo.Equals("21") || doc.Modelo.Modelo.Equals("62") && doc.Situacao.IsNot<Cancelado>()).OfType<NotaFiscalCompra>().Select(notaFiscal =>
        {
            // Read for each note; the SimplesNacional flags compare its regime code with the
            // normal regime code.
            var empresa = Parametros.ObterEmpresa() as Emitente;

            if (notaFiscal.Pessoa.IsNotNull())
            {
                var participanteBuilder = ParticipanteBuilder.GetInstance();

                // Lets the shared participant builder produce this counterpart's record; the
                // prestador/tomador field below uses the reference's Increment, or 0 when the note
                // has no person.
                participanteBuilder.AdicionarParticipanteReferencia(notaFiscal.Pessoa.PessoaReferencia.ToString());
            }

            var informacaoComplementarBuilder = InformacaoComplementarBuilder.GetInstance();

            // The returned code links this note to its complementary information entry through
            // ComCodigoInformacaoComplementar.
            var codigoInformacaoComplementar = informacaoComplementarBuilder.AdicionarInformacaoComplementar(notaFiscal.DadosAdicionais);

            // The first item supplies the header's single-valued fields.
            var itemDocFiscaiCAuxiliar = notaFiscal.Itens.FirstOrDefault() as IItemDocumentoAuxiliar;

            // Null when the first item is not a product item; rate, exempt amount, CST and CSOSN
            // then fall back to 0.
            var itemDocFiscalProduto = itemDocFiscaiCAuxiliar as IItemDocumentoFiscalProduto;

            // Example: a first item with a taxed percentage of 18 gives a rate of 18 and exempt 0;
            // with an untaxed percentage it gives rate 0 and exempt equal to that item's total.
            // Cstb and Csosn both receive the same situation code.
            return Nsc.Criar().ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                             .ComAidf(string.Empty).ComSerie(notaFiscal.Serie)
                             .ComSubserie(notaFiscal.SubSerie).ComNumero(notaFiscal.Numero).ComFormulario(string.Empty).ComDataEmissao(notaFiscal.DataHoraEmissao)
                              .ComDataEntrada(notaFiscal.DataHoraEntradaSaida).ComPrestadorTomador(notaFiscal.Pessoa != null ? notaFiscal.Pessoa.PessoaReferencia.Increment : 0)
                              .ComCfop(itemDocFiscaiCAuxiliar.OperacaoFiscal.Cfop.Codigo)
                              .ComValorTotal(notaFiscal.Total).ComBaseCalculoIcms(notaFiscal.TotalBaseCalculoIcms)
                              .ComAliquotaIcms(itemDocFiscalProduto?.Percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0)
                              .ComIcms(notaFiscal.TotalIcms)
                              .ComIsentas(itemDocFiscalProduto?.Percentual.To<IPercentualNaoTributado>() != null ? itemDocFiscaiCAuxiliar.Total : decimal.Zero)
                              .ComQuantidadeItens(notaFiscal.Itens.Count())
                              .ComObservacao(notaFiscal.Observacao).ComCodigoInformacaoComplementar(codigoInformacaoComplementar).ComClasse(string.Empty)
                              .ComFatura(notaFiscal.ObterTipoFaturaFortesFiscal())
                              .ComCstb(itemDocFiscalProduto != null ? itemDocFiscalProduto.Percentual.SituacaoTributaria.Codigo : default(int))
                              .ComCsosn(itemDocFiscalProduto != null ? itemDocFiscalProduto.Percentual.SituacaoTributaria.Codigo : default(int))
                              .ComBaseCalculoCofinsPisNaoCumulativos(decimal.Zero)
                              .ComSubstituicaoIcms(notaFiscal.TotalSubstituicaoTributaria > decimal.Zero)
                              .ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario)
                              .ComSnc(notaFiscal.Itens.OfType<IItemDocumentoAuxiliar>().Select(x => CriarSnc(x, empresa)))
                              .ComFdc(CriarFdc(notaFiscal));
        }).ToListEmptyWhenNull();

        /// <summary>
        /// Builds one item line: the ICMS base comes from a taxed percentage, and the PIS and
        /// COFINS bases from taxes exposing IValorBaseCalculo, each 0 otherwise; operator, terminal
        /// and credit fields are sent empty or zero.
        /// </summary>
        private Snc CriarSnc(IItemDocumentoAuxiliar item, Emitente empresa)
        {
            var itemDocFiscalProduto = item as IItemDocumentoFiscalProduto;

            var valorBaseCalculoIcms = itemDocFiscalProduto?.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo;

            var valorBaseCalculoCofins = item.COFINS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0;

            var valorBaseCalculoPis = item.PIS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0;

            return Snc.Criar().ComServico(item.ProdutoServico.CodigoInterno).ComQuantidade(item.Quantidade).ComValorTotal(item.Total)
                               .ComDesconto(item.TotalDesconto)
                               .ComCstb(itemDocFiscalProduto != null ? itemDocFiscalProduto.Percentual.SituacaoTributaria.Codigo : default(int))
                               .ComBaseCalculoIcms(valorBaseCalculoIcms ?? 0)
                                .ComCnpjCpfOperadora(string.Empty).ComTerminal(string.Empty)
                                .ComCstCofins(item.COFINS.CstPISCOFINS.Codigo).ComBaseCalculoCofins(valorBaseCalculoCofins)
                                .ComCstPis(item.PIS.CstPISCOFINS.Codigo).ComBaseCalculoPis(valorBaseCalculoPis)
                                .ComClasse(string.Empty)
                                .ComCsosn(itemDocFiscalProduto != null ? itemDocFiscalProduto.Percentual.SituacaoTributaria.Codigo : default(int))
                                .ComNaturezaCredito(string.Empty).ComCstCreditoCofinsPis(0).ComBaseCalculoCofinsPisNaoCumulativos(decimal.Zero)
                                .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                                .ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario);
        }

        /// <summary>
        /// Uses the note number and total, with one Tdc per installment of the note's payment.
        /// </summary>
        private Fdc CriarFdc(NotaFiscalCompra notaFiscal)
        => Fdc.Criar().ComNumeroFatura(notaFiscal.Numero)
                      .ComValorFatura(notaFiscal.Total).ComTdc(notaFiscal.Pagamento.Parcelas.Select(CriarTdc));

        /// <summary>
        /// Settlements are the Pagamentos entries whose Id equals the installment's Id; when none
        /// match, the Bdc sequence is empty.
        /// </summary>
        private Tdc CriarTdc(Parcela parcela)
        => Tdc.Criar().ComTitulo(parcela.ObterTituloFortes()).ComDataVencimento(parcela.Vencimento)
                       .ComValorTitulo(parcela.Valor).ComBdc(Pagamentos.Where(x => x.Id.Equals(parcela.Id)).Select(CriarBdc));

        /// <summary>
        /// Maps the settlement's surcharge to interest, alongside its date, amount, discount and
        /// total.
        /// </summary>
        private Bdc CriarBdc(ParcelaPagamento pagamento)
        => Bdc.Criar().ComDataBaixa(pagamento.DataQuitacao).ComValorBaixa(pagamento.ValorQuitacao).ComValorJuros(pagamento.Acrescimo)
                      .ComValorDesconto(pagamento.Desconto).ComValorTotal(pagamento.ValorTotal);
    }
}
