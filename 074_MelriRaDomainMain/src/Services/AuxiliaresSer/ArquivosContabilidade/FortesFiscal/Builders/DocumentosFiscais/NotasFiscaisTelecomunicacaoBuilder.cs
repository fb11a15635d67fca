/*
 * Builds the telecommunication-invoice records (Nst) of the Fortes Fiscal accounting file from
 * purchase fiscal documents of model "22" that are not in the Cancelado situation. The caller
 * fills Parametros, DocumentosFiscais and Pagamentos through the Com methods and then calls Build.
 * Build maps each remaining NotaFiscalCompra to one Nst with an Stl per item and one Fst whose Tst
 * installments carry Bst settlements. While mapping, it also registers the participant and the
 * complementary information in the shared ParticipanteBuilder and InformacaoComplementarBuilder.
 * Because one instance is shared, values set by an earlier caller stay in place until they are
 * overwritten.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    /// <summary>
    /// The notas fiscais telecomunicacao builder.
    /// </summary>
    public class NotasFiscaisTelecomunicacaoBuilder
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>
        /// Retorna um <see cref="NotasFiscaisTelecomunicacaoBuilder"/>
        /// </returns>
        public static NotasFiscaisTelecomunicacaoBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call, so the properties set through the Com methods are shared by all callers.
            return _instance ?? (_instance = new NotasFiscaisTelecomunicacaoBuilder());
        }
        
        /// <summary>
        /// Private so that instances can only be obtained through GetInstance.
        /// </summary>
        private NotasFiscaisTelecomunicacaoBuilder()
        {
        }
        
        /// <summary>
        /// Holds the single shared instance; it stays null until GetInstance first runs.
        /// </summary>
        private static NotasFiscaisTelecomunicacaoBuilder _instance;
        
        /// <summary>
        /// Gets or sets the documentos fiscais.
        /// </summary>
        /// <value>The documentos fiscais.</value>
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        
        /// <summary>
        /// Gets or sets the pagamentos.
        /// </summary>
        /// <value>The pagamentos.</value>
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        
        /// <summary>
        /// Gets or sets the parametros.
        /// </summary>
        /// <value>The parametros.</value>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        
        /// <summary>
        /// Coms the parametros.
        /// </summary>
        /// <param name="parametros">The parametros.</param>
        /// <returns>
        /// Retorna um <see cref="NotasFiscaisTelecomunicacaoBuilder"/>
        /// </returns>
        public virtual NotasFiscaisTelecomunicacaoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            // Build reads the company, the establishment code and the regime tributário from this
            // object, and it is not checked here, so it must be set before Build.
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Coms the documentos fiscais.
        /// </summary>
        /// <param name="documentosFiscais">The documentos fiscais.</param>
        /// <returns>
        /// Retorna um <see cref="NotasFiscaisTelecomunicacaoBuilder"/>
        /// </returns>
        public virtual NotasFiscaisTelecomunicacaoBuilder ComDocumentosFiscais(
            IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            // Build filters these documents by model and situation, so the caller can pass every
            // document of the period.
            DocumentosFiscais = documentosFiscais;
            return this;
        }

        /// <summary>
        /// Coms the pagamentos.
        /// </summary>
        /// <param name="pagamentos">The pagamentos.</param>
        /// <returns>
        /// Retorna um <see cref="NotasFiscaisTelecomunicacaoBuilder"/>
        /// </returns>
        public virtual NotasFiscaisTelecomunicacaoBuilder ComPagamentos(
            IEnumerable<ParcelaPagamento> pagamentos)
        {
            // BuildTst looks in this collection for settlements whose Id equals an installment's
            // Id, so it must be set before Build for Bst records to appear.
            Pagamentos = pagamentos;
            return this;
        }

        /// <summary>
        /// Builds this instance.
        /// </summary>
        /// <returns>
        /// Retorna um <see cref="System.Collections.Generic.IEnumerable{Nst}"/>
        /// </returns>
        public virtual IEnumerable<Nst> Build()
        {
            // Keeps documents whose model code is "22" and whose situation is not Cancelado, then
            // keeps only NotaFiscalCompra instances; documents of any other type are dropped
            // without error.
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentosFiscais
                .Where(doc => doc.Modelo.Modelo.Equals("22") && HelperObject.IsNot<Cancelado>(doc.Situacao))
                .OfType<NotaFiscalCompra>()
                .Select(a =>
                {
                    // Read once per document; its regime code decides the Simples Nacional flag on
                    // the Nst and on every Stl built for the document.
                    var empresa = Parametros.ObterEmpresa() as Emitente;

                    // Registers the person's reference with the shared participant builder so the
                    // participant record is produced together with this invoice.
                    if (HelperObject.IsNotNull(a.Pessoa))
                    {
                        ParticipanteBuilder.GetInstance()
                            .AdicionarParticipanteReferencia(a.Pessoa.PessoaReferencia.ToString());
                    }

                    var informacaoComplementarBuilder = InformacaoComplementarBuilder.GetInstance();

                    // The returned code links this Nst to the complementary information record
                    // made from the document's additional data.
                    var codigoInformacaoComplementar = informacaoComplementarBuilder.AdicionarInformacaoComplementar(
                        a.DadosAdicionais);

                    // Only the first item feeds the header CFOP, ICMS rate, CST and exempt amount;
                    // the item list itself is used again later to build the Stl records.
                    var item = a.Itens.FirstOrDefault() as IItemDocumentoAuxiliar;

                    var itemDocumentoFiscal = item as IItemDocumentoFiscalProduto;

                    var telefonePrincipal = a.Pessoa.TelefonePrincipal;

                    // Keeps only the digits of the main phone; a null phone becomes an empty
                    // string, so the length checks below never see null.
                    var lastTelefone = (telefonePrincipal != null
                        ? HelperString.ApenasNumeros(telefonePrincipal)
                        : null) ?? string.Empty;

                    // When the first item is not a fiscal product this stays null, and the
                    // aliquota in the Nst then falls back to zero.
                    var percentualTributado = itemDocumentoFiscal != null
                        ? HelperObject.To<IPercentualTributado>(itemDocumentoFiscal.Percentual)
                        : null;

                    // A non-null value means the first item's percentual is a non-taxed kind, and
                    // then that item's total is reported as isentas.
                    var percentualNaoTributado = itemDocumentoFiscal != null
                        ? HelperObject.To<IPercentualNaoTributado>(itemDocumentoFiscal.Percentual)
                        : null;

                    // The same code is sent both as Cstb and as Csosn, and it is 0 when the first
                    // item is not a fiscal product.
                    var codigoSituacaoTributaria = itemDocumentoFiscal != null
                        ? itemDocumentoFiscal.Percentual.SituacaoTributaria.Codigo
                        : 0;

                    // The collection UF and municipality come from the company's principal address
                    // and not from the supplier's.
                    var enderecoPrincipal = a.Empresa.EnderecoPrincipal as EnderecoHistorico;

                    // For a phone number longer than 9 digits, CopiarTexto is called with 3 to
                    // fill the DDD and with 3, 9, true to fill the phone. For 9 or fewer digits
                    // the whole string goes to Fone and the DDD is null: for example, "32345678"
                    // becomes Fone "32345678" with no DDD. SubstituicaoIcms is true only when the
                    // total of tributary substitution is above zero. SimplesNacional is true
                    // whenever the company's regime code differs from RegimeNormal's code.
                    var nst = Nst.Criar()
                        .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                        .ComAidf(string.Empty)
                        .ComSerie(a.Serie)
                        .ComSubserie(a.SubSerie)
                        .ComNumero(a.Numero)
                        .ComFormulario(string.Empty)
                        .ComDataEmissao(a.DataHoraEmissao)
                        .ComDataEntrada(a.DataHoraEntradaSaida)
                        .ComPrestadorTomador(a.Pessoa.PessoaReferencia.Increment)
                        .ComDdd(lastTelefone.Length > 9
                            ? HelperString.CopiarTexto(lastTelefone, 3)
                            : null)
                        .ComFone(lastTelefone.Length > 9
                            ? HelperString.CopiarTexto(lastTelefone, 3, 9, true)
                            : lastTelefone)
                        .ComDataVencimento(a.Pagamento.ObterDataVencimento())
                        .ComClasse(string.Empty)
                        .ComServicos(a.TotalBruto)
                        .ComOutrasDespesas(a.TotalOutrasDespesas)
                        .ComAbatimentosDeducoes(a.TotalDescontos)
                        .ComValorTotal(a.Total)
                        .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                        .ComBaseCalculoIcms(a.TotalBaseCalculoIcms)
                        .ComAliquotaIcms(percentualTributado?.PercentualIcms ?? decimal.Zero)
                        .ComIcms(a.TotalIcms)
                        .ComIsentas(percentualNaoTributado != null ? item.Total : decimal.Zero)
                        .ComObservacao(a.Observacao)
                        .ComCstb(codigoSituacaoTributaria)
                        .ComUfColeta(enderecoPrincipal.ObterSiglaUf())
                        .ComMunicipioColeta(enderecoPrincipal.Municipio.CodigoIbge)
                        .ComCodigoInformacaoComplementar(codigoInformacaoComplementar)
                        .ComBaseCalculoCofinsPisNaoCumulativos(decimal.Zero)
                        .ComFatura(a.ObterTipoFaturaFortesFiscal())
                        .ComCsosn(codigoSituacaoTributaria)
                        .ComSubstituicaoIcms(a.TotalSubstituicaoTributaria > decimal.Zero)
                        .ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario)
                        .ComStl(a.Itens.OfType<IItemDocumentoAuxiliar>().Select(x => BuildStl(x, empresa)))
                        .ComFst(BuildFst(a));

                    return nst;
                }));
        }
        
        /// <summary>
        /// Builds the service line for one item. Its CST, ICMS base and PIS/COFINS bases fall back
        /// to 0 when the item is not a fiscal product or the values cannot be converted, and its
        /// regime comes from the Fortes Fiscal parameters.
        /// </summary>
        private Stl BuildStl(IItemDocumentoAuxiliar itemDocumentoAuxiliar, Emitente empresa)
        {
            var itemDocumentoFiscal = itemDocumentoAuxiliar as IItemDocumentoFiscalProduto;

            var codigoSituacaoTributaria = itemDocumentoFiscal != null
                ? itemDocumentoFiscal.Percentual.SituacaoTributaria.Codigo
                : 0;

            var percentualTributado = itemDocumentoFiscal != null
                ? HelperObject.To<IPercentualTributado>(itemDocumentoFiscal.Percentual)
                : null;

            // Despite its name, this holds the ICMS calculation base value of the percentual, not
            // a rate, and it is null when the percentual is not taxed.
            var percentualIcms = percentualTributado?.ValorBaseCalculo;

            // The PIS and COFINS bases are sent as zero when their objects cannot be converted to
            // IValorBaseCalculo, while their CST codes are always read directly from the item.
            var codigoProduto =  Stl.Criar()
                .ComServico(itemDocumentoAuxiliar.ProdutoServico.CodigoInterno)
                .ComQuantidade(itemDocumentoAuxiliar.Quantidade)
                .ComValorTotal(itemDocumentoAuxiliar.Total)
                .ComDesconto(itemDocumentoAuxiliar.TotalDesconto)
                .ComCstb(codigoSituacaoTributaria)
                .ComBaseCalculoIcms(percentualIcms ?? decimal.Zero)
                .ComCnpjOperadora(string.Empty)
                .ComTerminal(string.Empty)
                .ComClasse(string.Empty)
                .ComCstCofins(itemDocumentoAuxiliar.COFINS.CstPISCOFINS.Codigo)
                .ComBaseCalculoCofins(HelperObject.To<IValorBaseCalculo>(itemDocumentoAuxiliar.COFINS)?.ValorBaseCalculo ?? decimal.Zero)
                .ComCstPis(itemDocumentoAuxiliar.PIS.CstPISCOFINS.Codigo)
                .ComBaseCalculoPis(HelperObject.To<IValorBaseCalculo>(itemDocumentoAuxiliar.PIS)?.ValorBaseCalculo ?? decimal.Zero)
                .ComCstCreditoCofinsPis(0)
                .ComNaturezaCredito(string.Empty)
                .ComBaseCalculoCofinsPisNaoCumulativos(decimal.Zero)
                .ComCsosn(codigoSituacaoTributaria)
                .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                .ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario);

            return codigoProduto;
        }

        /// <summary>
        /// Builds the invoice block from the note's number and total. It casts Pagamento to
        /// PagamentoRecebimento of ParcelaPagamento to reach its installments and turns each
        /// installment into a Tst.
        /// </summary>
        private Fst BuildFst(NotaFiscalCompra notaFiscalCompra) => Fst.Criar()
            .ComNumeroFatura(notaFiscalCompra.Numero)
            .ComValorFatura(notaFiscalCompra.Total)
            .ComTst(((PagamentoRecebimento<ParcelaPagamento>) notaFiscalCompra.Pagamento)
                .Parcelas
                .Select(BuildTst));

        /// <summary>
        /// Builds one title per installment, with the title text from ObterTituloFortes and the due
        /// date and value copied from the installment.
        /// </summary>
        private Tst BuildTst(Parcela parcela)
        {
            var titulo = parcela.ObterTituloFortes();

            return Tst.Criar()
                .ComTitulo(titulo)
                .ComDataVencimento(parcela.Vencimento)
                .ComValorTitulo(parcela.Valor)
                .ComBst(Pagamentos.Where(x => x.Id.Equals(parcela.Id)).Select(BuildBst));
        }

        /// <summary>
        /// Copies the settlement date, the paid amount, the surcharge, the discount and the total
        /// of one payment into a settlement record, unchanged.
        /// </summary>
        private Bst BuildBst(ParcelaPagamento pagamento)
        {
            return Bst.Criar()
                .ComDataBaixa(pagamento.DataQuitacao)
                .ComValorBaixa(pagamento.ValorQuitacao)
                .ComValorJuros(pagamento.Acrescimo)
                .ComValorDesconto(pagamento.Desconto)
                .ComValorTotal(pagamento.ValorTotal);
        }
    }
}
