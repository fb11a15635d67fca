/*
 * Builds an abstract electronic fiscal document: the constructor hands the shared note data to the
 * NotaFiscal base, checks the references this type requires, and stores its own fields. It then
 * runs a fixed sequence of checks and text builders. Several of these append text to
 * ObservacaoCalculo through AdicionarObservacaoCalculo, so the order of the calls at the end of
 * the constructor is the order in which the texts appear. ValidarRemessaDevolucao overwrites
 * MensagemImpressao, and ValidarNotaReferenciada passes each referenced document to the validator
 * that matches its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MoreLinq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        /// <summary>
        /// Calls the base constructor first, passing most arguments through, so base-owned state
        /// such as Itens, Empresa and Finalidade is set before any of the checks below read it.
        /// Only this type's own fields are assigned here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DocumentoFiscalEletronico(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<Itens.IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado, ModeloDocumentoFiscal modelo, string serie, IPagamentoRecebimento pagamentoRecebimento, DateTime dataHoraEntradaSaida, string dadosAdicionais, PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, IndicadorPresencaComprador indicadorPresencaComprador, string ieSubstitutoTributario, IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, INaturezaOperacao naturezaOperacao, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, string observacaoDocumentoImportado, string observacaoInteresseFisco, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5, IntermediadorTransacao intermediadorTransacao, IEnumerable<Autorizacao> autorizacoes, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, decimal troco, IEnumerable<ItemPagamento> itensPagamentos, bool gerarRegistroAjusteEInformacaoValores, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId(), string idPedidoMercadoLivre = null, string idPedidoShopee = null)
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, modelo, serie, pagamentoRecebimento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes, finalidadeEmissaoNfe, naturezaOperacao, observacaoDocumentoImportado, movimentacoesReferenciadas, autorizacoes, tipoNotaCredito, tipoNotaDebito, gerarRegistroAjusteEInformacaoValores, false, ativo, versao, id, idPedidoMercadoLivre, idPedidoShopee)
        {
            // Each of these checks throws through AssertionConcern with a localized message naming
            // the argument and the concrete type, so a missing value stops construction before any
            // field is assigned.
            AssertionConcern.AssertArgumentNotNull(orientacaoDanfe, string.Format(Messages.exception_NaoPodeSerNulo, "OrientacaoDanfe", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(indicadorPresencaComprador, string.Format(Messages.exception_NaoPodeSerNulo, "IndicadorPresencaComprador", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(finalidadeEmissaoNfe, string.Format(Messages.exception_NaoPodeSerNulo, "FinalidadeEmissaoNfe", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(naturezaOperacao, string.Format(Messages.exception_NaoPodeSerNulo, "NaturezaOperacao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(indicadorOperacaoConsumidorFinal, string.Format(Messages.exception_NaoPodeSerNulo, "IndicadorOperacaoConsumidorFinal", GetType().Name));
            // Rejects a default or empty ObjectId for the reference sequence. The message labels
            // the value as "SequenciaNFe".
            AssertionConcern.AssertArgumentFalse(sequenciaMovimentacaoReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "SequenciaNFe", GetType().Name));

            OrientacaoDanfe = orientacaoDanfe;
            IndicadorPresencaComprador = indicadorPresencaComprador;
            IeSubstitutoTributario = ieSubstitutoTributario;
            ListaCpfCnpjAutorizacaoObterXmlDaNfe = listaCpfCnpjAutorizacaoObterXmlDaNfe;
            DocumentosFiscaisReferenciados = documentosFiscaisReferenciados;
            NaturezaOperacao = naturezaOperacao;
            IndicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            ObservacaoInteresseFisco = observacaoInteresseFisco;
            SequenciaMovimentacaoReferencia = sequenciaMovimentacaoReferencia;
            // Normalizes the prefix so it appears only once. For example, "abc" becomes
            // "MD-5:abc", and "MD-5:abc" also becomes "MD-5:abc" because every "MD-5:" occurrence
            // is removed before the prefix is added. Null or whitespace gives an empty string.
            Md5 = string.IsNullOrWhiteSpace(md5) ? string.Empty : "MD-5:" + md5.Replace("MD-5:", string.Empty);

            IntermediadorTransacao = intermediadorTransacao;

            Troco = troco;
            ItensPagamentos = itensPagamentos;

            // These steps run only after every field is assigned, because they read
            // NaturezaOperacao, DocumentosFiscaisReferenciados, Finalidade and the items.
            // Reordering the first four changes the order of the sentences in ObservacaoCalculo.
            ValidarValoresTotaisEmitidosDifal();
            ValidarMensagensImunidade();
            ValidarMensagensSimplesNacional();
            ProcessarObservacaoValorAproximadoImposto();
            ValidarRemessaDevolucao();
            ValidarNotaReferenciada();
            ValidarCashback();
            ValidarJurosAntecipado();
            ValidarFormaPagamento();
            ValidarRetemCpfNotaNaoAutorizada();
            ValidarEnderecoPessoa();
            ValidarTipoNotaPayPal();
            AdicionarInformacaoValorTotalDasParcelasFinancas();
            ValidarIntermediadorTransacao();
            VerificarExistenciaImpressoraNoPafEcf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarValoresTotaisEmitidosDifal()
        {
            // Skips the DIFAL text unless at least one product item has a UfDestino. Service-only
            // items never trigger it.
            if (!Itens.OfType<IItemDocumentoFiscalProduto>().Where(a => a.UfDestino != null).Any())
                return;

            // The amounts are formatted with plain {0} placeholders, so they follow the current
            // culture's default decimal formatting rather than a currency format.
            AdicionarObservacaoCalculo(string.Format("Valores totais do ICMS Interestadual: DIFAL da UF de destino R$ {0}; ", ValorIcmsUfDestino)
                                       + string.Format("FCP R$ {0}; DIFAL da UF de origem R$ {1}.", ValorIcmsFundoCombatePobreza, ValorIcmsInterestadualUfRemetente));
        }

        /// <summary>
        /// Central append point for calculation notes. Blank input is ignored, and a non-blank note
        /// is joined to any existing text with a single space. For example, "A" then "B" gives "A
        /// B". A note that already ends in a space, like the Simples Nacional texts, leaves a
        /// double space before the next one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AdicionarObservacaoCalculo(string observacao)
        {
            if (string.IsNullOrWhiteSpace(observacao))
                return;

            ObservacaoCalculo = string.IsNullOrWhiteSpace(ObservacaoCalculo) ? observacao : string.Concat(ObservacaoCalculo, " ", observacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarMensagensImunidade()
        {
            // Each distinct Ncm among the product items is appended once. Blank Ncm values are
            // dropped by AdicionarObservacaoCalculo.
            foreach (var ncmProduto in Itens.OfType<IItemDocumentoFiscalProduto>().Select(a => a.Ncm).Distinct())
            {
                AdicionarObservacaoCalculo(ncmProduto);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarMensagensSimplesNacional()
        {
            // No Simples Nacional text is added for companies on RegimeNormal or for documents
            // whose finality is DevolucaoMercadoria.
            if (HelperObject.Is<RegimeNormal>(Empresa.TributacaoEstadual))
                return;

            if (HelperObject.Is<DevolucaoMercadoria>(Finalidade))
                return;

            // A microempreendedor individual gets only the SIMEI sentence. The return skips the
            // ME/EPP text and the credit calculation below.
            if (Empresa.IsMicroempreendedorIndividual())
            {
                AdicionarObservacaoCalculo("Documento emitido por Microempreendedor Individual optante pelo Simples Nacional (SIMEI). Nao gera direito a credito fiscal de ICMS e IPI.");
                return;
            }

            // Takes the rate from the first product item that is not also a product-service item
            // and whose Percentual implements IPercentualSimplesNacional. Later items are not
            // consulted.
            var percentualSimplesNacional = Itens.Where(a => !(a is IItemDocumentoFiscalProdutoServico))
                                                 .OfType<IItemDocumentoFiscalProduto>()
                                                 .Select(a => a.Percentual)
                                                 .OfType<IPercentualSimplesNacional>()
                                                 .FirstOrDefault();
            // Without a matching item the rate is zero, which suppresses the credit sentence
            // below.
            var aliquotaIcmsSimplesNacional = percentualSimplesNacional != null ? percentualSimplesNacional.CalcularAliquota() : decimal.Zero;

            AdicionarObservacaoCalculo("Documento emitido por ME ou EPP optante pelo Simples Nacional. Não gera direito a crédito fiscal de IPI. ");

            // The credit sentence is added only for a nonzero rate. It shows ValorCreditoSimples
            // as currency with two decimals and the rate with two decimals, for example 1.25 %.
            if (aliquotaIcmsSimplesNacional != decimal.Zero)
            {
                AdicionarObservacaoCalculo(string.Format("Permite o aproveitamento do crédito de ICMS no valor de {0:c2}. ", ValorCreditoSimples)
                                           + string.Format("Correspondente a alíquota de {0:n2} %, nos termos do Art. 23 da LC 123/2006.", aliquotaIcmsSimplesNacional));
            }
        }

        /// <summary>
        /// Virtual so subclasses can change when or whether the approximate-tax note is generated.
        /// The base version delegates the decision to InformarTotalAproximadoImpostos.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ProcessarObservacaoValorAproximadoImposto()
        {
            if (InformarTotalAproximadoImpostos)
                GerarObservacaoValorAproximadoImposto();
        }

        public virtual bool InformarTotalAproximadoImpostos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var resultado = false;
                NaturezaOperacao.ToDo<INaturezaOperacaoSaida>(a => resultado = true);
                return resultado;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarRemessaDevolucao()
        {
            // Always assigns MensagemImpressao, replacing any earlier value. When
            // Finalidade.Codigo is 4 it holds the returned IPI total, such as "Valor do IPI
            // devolvido: 12.50" in a culture with a dot decimal separator. For any other code it
            // holds an empty string.
            MensagemImpressao = Finalidade.Codigo == 4 ? string.Format("Valor do IPI devolvido: {0}", ValorTotalIpi) : string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarNotaReferenciada()
        {
            // A null or empty reference list means there is nothing to validate. The null check
            // must come first, because Any would fail on null.
            if (DocumentosFiscaisReferenciados == null)
                return;

            if (!DocumentosFiscaisReferenciados.Any())
                return;

            foreach (var documentoFiscalReferenciado in DocumentosFiscaisReferenciados)
            {
                documentoFiscalReferenciado.ToDo<ChaveAcessoReferenciada>(ValidarWebserviceChaveAcessoReferenciada);
                documentoFiscalReferenciado.ToDo<CupomFiscalReferenciado>(ValidarRegraCupomFiscalReferenciado);
                documentoFiscalReferenciado.ToDo<NotaFiscalReferenciada>(ValidarRegraNotaFiscalReferenciada);
                documentoFiscalReferenciado.ToDo<NotaFiscalProdutorRuralReferenciada>(ValidarRegraNotaFiscalProdutorRuralReferenciada);
            }
        }
    }
}
