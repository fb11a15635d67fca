/*
 * Collects the values for an electronic transport document (a `ConhecimentoTransporteEletronico`)
 * one at a time through chained setter calls, then builds the entity in a single constructor call.
 * Each `Setar…` method writes one private field and returns the same factory instance, so calls
 * can be chained in any order and a later call to the same setter overwrites the earlier value.
 * `Criar` reads every field at the moment it runs and passes them by position, followed by the
 * inherited `Versao` and `Id`, to the entity constructor. Fields that were never set reach the
 * constructor with their type's default value. The factory does not reset itself after `Criar`.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
    using MelriRa.Domain.Core;
    using MongoDB.Bson;

    public partial class ConhecimentoTransporteEletronicoFactory : EntityVersaoFactory<ConhecimentoTransporteEletronicoFactory>
    {
        /// <summary>
        /// User name handed to the entity as the first constructor argument; it stays null if
        /// `SetarNomeUsuario` is never called.
        /// </summary>
        private string nomeUsuario;
        /// <summary>
        /// Holds the already converted `ObjectId`, not the caller's string; only
        /// `SetarEmpresaReferencia` writes it, through `HelperObjectId.TryParseReferencia`.
        /// </summary>
        private ObjectId empresaReferencia;
        /// <summary>
        /// The five party fields share the `PessoaHistorico` type with `empresa`, so the compiler
        /// cannot catch a swap among them; `Criar` passes them in the order `empresa`, `remetente`,
        /// `destinatario`, `expedidor`, `recebedor`, `tomador`.
        /// </summary>
        private PessoaHistorico remetente;
        private PessoaHistorico destinatario;
        private PessoaHistorico expedidor;
        private PessoaHistorico recebedor;
        private PessoaHistorico tomador;
        /// <summary>
        /// Like `empresaReferencia`, it stores the parsed `ObjectId` produced when
        /// `SetarSequenciaMovimentacaoReferencia` runs, not the input string.
        /// </summary>
        private ObjectId sequenciaMovimentacaoReferencia;
        private TipoServicoCTe tipoServico;
        private TipoCte tipoCTe;
        /// <summary>
        /// Left unset, this reaches the constructor as `DateTime.MinValue`; the factory never
        /// substitutes the current time.
        /// </summary>
        private DateTime dataHoraEmissao;
        /// <summary>
        /// A `long` that defaults to 0 when `SetarNumero` is not called; the factory assigns no
        /// number of its own.
        /// </summary>
        private long numero;
        private string chaveAcesso;
        private OperacaoFiscal operacaoFiscal;
        private string naturezaOperavao;
        private TipoTomador tipoTomador;
        /// <summary>
        /// Keeps the caller's sequence reference itself, so a collection changed, or a deferred
        /// query evaluated, after the setter call is seen as it stands when `Criar` runs.
        /// </summary>
        private IEnumerable<ConhecimentoTransporteEletronicoNfe> notasFiscaisEletronicas;
        private string produtoPredominante;
        /// <summary>
        /// `valorCarga`, `valorAverbacao`, `valorPrestacaoServico`, `valorReceber` and
        /// `valorTotalTributos` are plain decimals that default to 0m and are never derived from
        /// one another here.
        /// </summary>
        private decimal valorCarga;
        private decimal valorAverbacao;
        private OutraCaracteristicaCarga outraCaracteristicaCarga;
        private IEnumerable<QuantidadeCarga> quantidadesCarga;
        private decimal valorPrestacaoServico;
        private decimal valorReceber;
        private IEnumerable<ComponenteValorPrestacao> componentesValorPrestacao;
        private decimal valorTotalTributos;
        /// <summary>
        /// The three tax objects below are independent and null unless their setters are called;
        /// the factory does not require any of them.
        /// </summary>
        private ImpostoCte imposto;
        private ImpostoReformaTributariaCte impostoReformaTributaria;
        private ImpostoPartilha impostoPartilha;
        private string informacoesAdicionaisInteresseFiscoImposto;
        private Municipio municipioInicio;
        private Municipio municipioFim;
        private string observacaoRetirada;
        /// <summary>
        /// The delivery fields form two groups: a type (`TipoData`, `TipoHora`) plus start and
        /// final values. No check ties a type to which values are filled, so any combination is
        /// passed through unchanged.
        /// </summary>
        private TipoData tipoDataEntrega;
        /// <summary>
        /// Unset date values arrive at the constructor as `DateTime.MinValue`, and unset times as
        /// `TimeSpan.Zero`.
        /// </summary>
        private DateTime dataEntrega;
        private DateTime dataEntregaFinal;
        private TipoHora tipoHoraEntrega;
        private TimeSpan horaEntrega;
        private TimeSpan horaEntregaFinal;
        /// <summary>
        /// The access-key strings for annulment, complement and substitution are stored exactly as
        /// given, with no length or format check at this point.
        /// </summary>
        private string chaveAcessoAnulacao;
        private DateTime dataAnulacao;
        private string chaveAcessoComplemento;
        private string chaveAcessoSubstituido;
        private string chaveAcessoSubstituidoAnulacao;
        /// <summary>
        /// Another sequence kept by reference; null, not an empty sequence, if never set.
        /// </summary>
        private IEnumerable<string> documentosAutorizadosObterXml;
        /// <summary>
        /// Typed as `OrientacaoFolha` even though the name speaks of printing; `Criar` passes it
        /// right after `documentosAutorizadosObterXml`.
        /// </summary>
        private OrientacaoFolha tipoImpressao;
        private IEnumerable<DocumentoAnterior> documentosAnteriores;
        private IEnumerable<ServicoMultimodal> servicosMultimodal;
        private string caracteristicaAdicionalServico;
        private string caracteristicaAdicionalTransporte;
        private string observacoesInteresseContribuinte;
        private string observacaoInteresseFisco;
        /// <summary>
        /// Any `IModal` implementation is accepted; `SetarSetarModal` is the only method that
        /// writes this field.
        /// </summary>
        private IModal modal;
        /// <summary>
        /// A `PessoaHistorico` kept apart from `empresaReferencia`; setting one never changes the
        /// other, and `Criar` passes this one third, right after `empresaReferencia`.
        /// </summary>
        private PessoaHistorico empresa;
        /// <summary>
        /// Although declared here, `serie` is passed in `Criar` between
        /// `sequenciaMovimentacaoReferencia` and `tipoServico`, not in field order.
        /// </summary>
        private string serie;
        private TipoGlobalizado tipoGlobalizado;
        private ConhecimentoTransporteEletronicoOutrosServicos conhecimentoTransporteEletronicoOutrosServicos;
        /// <summary>
        /// Interface-typed, so whatever `IPagamentoRecebimento` implementation the caller supplies
        /// reaches the entity as is.
        /// </summary>
        private IPagamentoRecebimento pagamentoRecebimento;
        /// <summary>
        /// The financial fields below (`centroCusto` to `pessoaFinanceiro`) are set independently;
        /// the factory applies no rule linking account, cost centre or payment form.
        /// </summary>
        private CentroCusto centroCusto;
        private PlanoConta planoConta;
        private Conta conta;
        private FormaPagamento formaPagamento;
        private TipoFaturamentoCte tipoFaturamento;
        private PessoaFinanceiroCte pessoaFinanceiro;
        /// <summary>
        /// Last stored field; `Criar` passes it just before the inherited `Versao` and `Id`.
        /// </summary>
        private string observacoesGerais;

        /// <summary>
        /// Every setter follows this shape: assign one field, return `this` for chaining.
        /// `NoInlining` keeps each call out of the JIT's inlining, and `virtual` lets a derived
        /// factory override the step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// The string is converted at set time; only the conversion's result is kept, so what a
        /// null or malformed input produces depends entirely on
        /// `HelperObjectId.TryParseReferencia`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // Calling this again reparses and replaces the stored `ObjectId`; the earlier value is
            // not kept.
            this.empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarRemetente(PessoaHistorico remetente)
        {
            this.remetente = remetente;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDestinatario(PessoaHistorico destinatario)
        {
            this.destinatario = destinatario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarExpedidor(PessoaHistorico expedidor)
        {
            this.expedidor = expedidor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarRecebedor(PessoaHistorico recebedor)
        {
            this.recebedor = recebedor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTomador(PessoaHistorico tomador)
        {
            this.tomador = tomador;
            return this;
        }

        /// <summary>
        /// Same conversion path as `SetarEmpresaReferencia`, writing
        /// `sequenciaMovimentacaoReferencia` instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarSequenciaMovimentacaoReferencia(string sequenciaMovimentacaoReferencia)
        {
            this.sequenciaMovimentacaoReferencia = HelperObjectId.TryParseReferencia(sequenciaMovimentacaoReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoServico(TipoServicoCTe tipoServico)
        {
            this.tipoServico = tipoServico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoCTe(TipoCte tipoCTe)
        {
            this.tipoCTe = tipoCTe;
            return this;
        }

        /// <summary>
        /// The `DateTime` is stored as received, including its `Kind`; no time-zone conversion
        /// happens in the factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            this.dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        /// <summary>
        /// Accepts any `long`, including zero or negative values, without checking.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarNumero(long numero)
        {
            this.numero = numero;
            return this;
        }

        /// <summary>
        /// Stores the key string verbatim; trimming or validation, if any, is not done here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarChaveAcesso(string chaveAcesso)
        {
            this.chaveAcesso = chaveAcesso;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            this.operacaoFiscal = operacaoFiscal;
            return this;
        }

        /// <summary>
        /// Writes `naturezaOperavao`, which `Criar` passes immediately after `operacaoFiscal` and
        /// before `tipoTomador`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarNaturezaOperavao(string naturezaOperavao)
        {
            this.naturezaOperavao = naturezaOperavao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoTomador(TipoTomador tipoTomador)
        {
            this.tipoTomador = tipoTomador;
            return this;
        }

        /// <summary>
        /// The factory does not copy or materialise the sequence; passing a lazily evaluated query
        /// defers its evaluation past this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarNotasFiscaisEletronicas(IEnumerable<ConhecimentoTransporteEletronicoNfe> notasFiscaisEletronicas)
        {
            this.notasFiscaisEletronicas = notasFiscaisEletronicas;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarProdutoPredominante(string produtoPredominante)
        {
            this.produtoPredominante = produtoPredominante;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarValorCarga(decimal valorCarga)
        {
            this.valorCarga = valorCarga;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarValorAverbacao(decimal valorAverbacao)
        {
            this.valorAverbacao = valorAverbacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarOutraCaracteristicaCarga(OutraCaracteristicaCarga outraCaracteristicaCarga)
        {
            this.outraCaracteristicaCarga = outraCaracteristicaCarga;
            return this;
        }

        /// <summary>
        /// Stored by reference like the other collections; a null argument is kept as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarQuantidadesCarga(IEnumerable<QuantidadeCarga> quantidadesCarga)
        {
            this.quantidadesCarga = quantidadesCarga;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarValorPrestacaoServico(decimal valorPrestacaoServico)
        {
            this.valorPrestacaoServico = valorPrestacaoServico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarValorReceber(decimal valorReceber)
        {
            this.valorReceber = valorReceber;
            return this;
        }

        /// <summary>
        /// The components are not summed or compared with `valorPrestacaoServico`; both are passed
        /// independently, so consistency between them is up to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarComponentesValorPrestacao(IEnumerable<ComponenteValorPrestacao> componentesValorPrestacao)
        {
            this.componentesValorPrestacao = componentesValorPrestacao;
            return this;
        }

        /// <summary>
        /// Not computed from `imposto` or the other tax objects; whatever is passed here is what
        /// the entity receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarValorTotalTributos(decimal valorTotalTributos)
        {
            this.valorTotalTributos = valorTotalTributos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarImposto(ImpostoCte imposto)
        {
            this.imposto = imposto;
            return this;
        }

        /// <summary>
        /// The parameter is named `impostoReforma` but it fills `impostoReformaTributaria`, which
        /// is passed between `imposto` and `impostoPartilha`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarImpostoReformaTributaria(ImpostoReformaTributariaCte impostoReforma)
        {
            this.impostoReformaTributaria = impostoReforma;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarImpostoPartilha(ImpostoPartilha impostoPartilha)
        {
            this.impostoPartilha = impostoPartilha;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarInformacoesAdicionaisInteresseFiscoImposto(string informacoesAdicionaisInteresseFiscoImposto)
        {
            this.informacoesAdicionaisInteresseFiscoImposto = informacoesAdicionaisInteresseFiscoImposto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarMunicipioInicio(Municipio municipioInicio)
        {
            this.municipioInicio = municipioInicio;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarMunicipioFim(Municipio municipioFim)
        {
            this.municipioFim = municipioFim;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarObservacaoRetirada(string observacaoRetirada)
        {
            this.observacaoRetirada = observacaoRetirada;
            return this;
        }

        /// <summary>
        /// Only records the kind of delivery date; the date values come from `SetarDataEntrega` and
        /// `SetarDataEntregaFinal`, which may be called in any order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoDataEntrega(TipoData tipoDataEntrega)
        {
            this.tipoDataEntrega = tipoDataEntrega;
            return this;
        }

        /// <summary>
        /// Not compared with `dataEntregaFinal`; an end before the start is passed through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDataEntrega(DateTime dataEntrega)
        {
            this.dataEntrega = dataEntrega;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDataEntregaFinal(DateTime dataEntregaFinal)
        {
            this.dataEntregaFinal = dataEntregaFinal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoHoraEntrega(TipoHora tipoHoraEntrega)
        {
            this.tipoHoraEntrega = tipoHoraEntrega;
            return this;
        }

        /// <summary>
        /// Like the dates, the start and final times are stored without any ordering check against
        /// each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarHoraEntrega(TimeSpan horaEntrega)
        {
            this.horaEntrega = horaEntrega;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarHoraEntregaFinal(TimeSpan horaEntregaFinal)
        {
            this.horaEntregaFinal = horaEntregaFinal;
            return this;
        }

        /// <summary>
        /// The annulment key and `SetarDataAnulacao` are independent; setting one does not require
        /// the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarChaveAcessoAnulacao(string chaveAcessoAnulacao)
        {
            this.chaveAcessoAnulacao = chaveAcessoAnulacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDataAnulacao(DateTime dataAnulacao)
        {
            this.dataAnulacao = dataAnulacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarChaveAcessoComplemento(string chaveAcessoComplemento)
        {
            this.chaveAcessoComplemento = chaveAcessoComplemento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarChaveAcessoSubstituido(string chaveAcessoSubstituido)
        {
            this.chaveAcessoSubstituido = chaveAcessoSubstituido;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarChaveAcessoSubstituidoAnulacao(string chaveAcessoSubstituidoAnulacao)
        {
            this.chaveAcessoSubstituidoAnulacao = chaveAcessoSubstituidoAnulacao;
            return this;
        }

        /// <summary>
        /// Kept by reference; an unset value stays null rather than becoming an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDocumentosAutorizadosObterXml(IEnumerable<string> documentosAutorizadosObterXml)
        {
            this.documentosAutorizadosObterXml = documentosAutorizadosObterXml;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoImpressao(OrientacaoFolha tipoImpressao)
        {
            this.tipoImpressao = tipoImpressao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarDocumentosAnteriores(IEnumerable<DocumentoAnterior> documentosAnteriores)
        {
            this.documentosAnteriores = documentosAnteriores;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarServicosMultimodal(IEnumerable<ServicoMultimodal> servicosMultimodal)
        {
            this.servicosMultimodal = servicosMultimodal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarCaracteristicaAdicionalServico(string caracteristicaAdicionalServico)
        {
            this.caracteristicaAdicionalServico = caracteristicaAdicionalServico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarCaracteristicaAdicionalTransporte(string caracteristicaAdicionalTransporte)
        {
            this.caracteristicaAdicionalTransporte = caracteristicaAdicionalTransporte;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarObservacoesInteresseContribuinte(string observacoesInteresseContribuinte)
        {
            this.observacoesInteresseContribuinte = observacoesInteresseContribuinte;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarObservacaoInteresseFisco(string observacaoInteresseFisco)
        {
            this.observacaoInteresseFisco = observacaoInteresseFisco;
            return this;
        }

        /// <summary>
        /// Despite the doubled prefix in its name, this is the setter for `modal`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarSetarModal(IModal modal)
        {
            this.modal = modal;
            return this;
        }

        /// <summary>
        /// Sets the `PessoaHistorico` company, distinct from the `ObjectId` written by
        /// `SetarEmpresaReferencia`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarEmpresa(PessoaHistorico empresa)
        {
            this.empresa = empresa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarSerie(string serie)
        {
            this.serie = serie;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoGlobalizado(TipoGlobalizado tipoGlobalizado)
        {
            this.tipoGlobalizado = tipoGlobalizado;
            return this;
        }

        /// <summary>
        /// The parameter's name carries a `setar` prefix, but it is simply the value stored in
        /// `conhecimentoTransporteEletronicoOutrosServicos`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarConhecimentoTransporteEletronicoOutrosServicos(ConhecimentoTransporteEletronicoOutrosServicos setarConhecimentoTransporteEletronicoOutrosServicos)
        {
            this.conhecimentoTransporteEletronicoOutrosServicos = setarConhecimentoTransporteEletronicoOutrosServicos;
            return this;
        }

        /// <summary>
        /// Parameter `recebimento` fills `pagamentoRecebimento`, which `Criar` passes just after
        /// `conhecimentoTransporteEletronicoOutrosServicos`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarPagamentoRecebimento(IPagamentoRecebimento recebimento)
        {
            this.pagamentoRecebimento = recebimento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarCentroCusto(CentroCusto centroCusto)
        {
            this.centroCusto = centroCusto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarPlanoConta(PlanoConta planoConta)
        {
            this.planoConta = planoConta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarConta(Conta conta)
        {
            this.conta = conta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarFormaPagamento(FormaPagamento formaPagamento)
        {
            this.formaPagamento = formaPagamento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarTipoFaturamento(TipoFaturamentoCte tipoFaturamento)
        {
            this.tipoFaturamento = tipoFaturamento;
            return this;
        }

        /// <summary>
        /// Stores the `PessoaFinanceiroCte` passed in, which `Criar` hands to the constructor
        /// between `tipoFaturamento` and `observacoesGerais`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarPessoaFinanceiro(PessoaFinanceiroCte pessoaFinanceiroCte)
        {
            this.pessoaFinanceiro = pessoaFinanceiroCte;
            return this;
        }

        /// <summary>
        /// Final setter; like the others it can be called before or after any of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoFactory SetarObservacoesGerais(string observacoesGerais)
        {
            this.observacoesGerais = observacoesGerais;
            return this;
        }

        /// <summary>
        /// Builds a new entity from the factory's current field values; calling it twice yields two
        /// entities that share the same collection and object references, since no field is cleared
        /// or copied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronico Criar()
        {
            // Arguments are matched by position, and their order differs from the field order
            // (`empresa` third, `serie` after `sequenciaMovimentacaoReferencia`, `tipoGlobalizado`
            // after `modal`); with several adjacent `PessoaHistorico`, string and `DateTime`
            // parameters, a misordering would still compile, so any change must follow the
            // constructor's signature exactly.
            return new ConhecimentoTransporteEletronico(
                      this.nomeUsuario,
                      this.empresaReferencia,
                      this.empresa,
                      this.remetente,
                      this.destinatario,
                      this.expedidor,
                      this.recebedor,
                      this.tomador,
                      this.sequenciaMovimentacaoReferencia,
                      this.serie,
                      this.tipoServico,
                      this.tipoCTe,
                      this.dataHoraEmissao,
                      this.numero,
                      this.chaveAcesso,
                      this.operacaoFiscal,
                      this.naturezaOperavao,
                      this.tipoTomador,
                      this.notasFiscaisEletronicas,
                      this.produtoPredominante,
                      this.valorCarga,
                      this.valorAverbacao,
                      this.outraCaracteristicaCarga,
                      this.quantidadesCarga,
                      this.valorPrestacaoServico,
                      this.valorReceber,
                      this.componentesValorPrestacao,
                      this.valorTotalTributos,
                      this.imposto,
                      this.impostoReformaTributaria,
                      this.impostoPartilha,
                      this.informacoesAdicionaisInteresseFiscoImposto,
                      this.municipioInicio,
                      this.municipioFim,
                      this.observacaoRetirada,
                      this.tipoDataEntrega,
                      this.dataEntrega,
                      this.dataEntregaFinal,
                      this.tipoHoraEntrega,
                      this.horaEntrega,
                      this.horaEntregaFinal,
                      this.chaveAcessoAnulacao,
                      this.dataAnulacao,
                      this.chaveAcessoComplemento,
                      this.chaveAcessoSubstituido,
                      this.chaveAcessoSubstituidoAnulacao,
                      this.documentosAutorizadosObterXml,
                      this.tipoImpressao,
                      this.documentosAnteriores,
                      this.servicosMultimodal,
                      this.caracteristicaAdicionalServico,
                      this.caracteristicaAdicionalTransporte,
                      this.observacoesInteresseContribuinte,
                      this.observacaoInteresseFisco,
                      this.modal,
                      this.tipoGlobalizado,
                      this.conhecimentoTransporteEletronicoOutrosServicos,
                      this.pagamentoRecebimento,
                      this.centroCusto,
                      this.planoConta,
                      this.conta,
                      this.formaPagamento,
                      this.tipoFaturamento,
                      this.pessoaFinanceiro,
                      this.observacoesGerais,
                      Versao,
                      Id);
        }

        /// <summary>
        /// The only constructor defined here; `Criar` then reads the inherited `Versao` and `Id` as
        /// they are when it runs.
        /// </summary>
        public ConhecimentoTransporteEletronicoFactory()
        {
            // Hands this instance to the base class's `Inicializar`, which runs before any setter
            // can be called.
            Inicializar(this);
        }
    }
}
