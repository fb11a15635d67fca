/*
 * Holds a financial configuration group as a partial class derived from GrupoConfiguracao,
 * exposing one strongly typed setting object per option through virtual getters and protected
 * setters. No setting is assigned here, so values come from other parts of this partial class,
 * derived types or whatever builds the object. The only behaviour is
 * AtualizarNumerosSequenciasMovimentacao, which hands a repository lookup to the SequenciaContrato
 * setting so that setting can refresh its reference description. The constructor runs Validate on
 * a freshly created instance.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;


namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public partial class Financeiro : GrupoConfiguracao
    {
        /// <summary>
        /// Every setting is declared as its own type rather than a primitive. Because each setter
        /// is protected, only code inside this partial class or a derived type can assign it, and
        /// the virtual getters let subclasses override how a value is read.
        /// </summary>
        public virtual PercentualJuro PercentualJuro
        {
            get;
            protected set;
        }

        public virtual PercentualMulta PercentualMulta
        {
            get;
            protected set;
        }

        public virtual TipoCalculoJuro TipoCalculoJuro
        {
            get;
            protected set;
        }

        public virtual DiasCarenciaJuroMulta DiasCarenciaJuroMulta
        {
            get;
            protected set;
        }

        public virtual ModeloEmailRecibo ModeloEmailRecibo
        {
            get;
            protected set;
        }

        public virtual ModeloEmailBoleto ModeloEmailBoleto
        {
            get;
            protected set;
        }

        /// <summary>
        /// The PlanoConta and CentroCusto settings come in matching pairs: entrada and saída here,
        /// and origem and destino for transfers further down. A change to one member of a pair
        /// usually needs the same change to its partner.
        /// </summary>
        public virtual PlanoContaEntradaPadrao PlanoContaEntradaPadrao
        {
            get;
            protected set;
        }

        public virtual CentroCustoEntradaPadrao CentroCustoEntradaPadrao
        {
            get;
            protected set;
        }

        public virtual PlanoContaSaidaPadrao PlanoContaSaidaPadrao
        {
            get;
            protected set;
        }

        public virtual CentroCustoSaidaPadrao CentroCustoSaidaPadrao
        {
            get;
            protected set;
        }

        public virtual ModeloEmailCobrancaInadimplente ModeloEmailCobrancaInadimplente
        {
            get;
            protected set;
        }

        public virtual ModeloEmailCobrancaAdimplente ModeloEmailCobrancaAdimplente
        {
            get;
            protected set;
        }

        public virtual ImprimirRecibo40Colunas ImprimirRecibo40Colunas
        {
            get;
            protected set;
        }

        public virtual ImprimirUmReciboPorDocumentoQuitado ImprimirUmReciboPorDocumentoQuitado
        {
            get;
            protected set;
        }

        public virtual ImprimirCarne40Colunas ImprimirCarne40Colunas
        {
            get;
            protected set;
        }

        public virtual ImprimirSaldoDevedorRecibo ImprimirSaldoDevedorRecibo
        {
            get;
            protected set;
        }

        public virtual AnexarBoletoEmailAdimplenteInadimplente AnexarBoletoEmailAdimplenteInadimplente
        {
            get;
            protected set;
        }

        public virtual PlanoContaOrigemTransferencia PlanoContaOrigemTransferencia
        {
            get;
            protected set;
        }

        public virtual CentroCustoOrigemTransferencia CentroCustoOrigemTransferencia
        {
            get;
            protected set;
        }

        public virtual PlanoContaDestinoTransferencia PlanoContaDestinoTransferencia
        {
            get;
            protected set;
        }

        public virtual CentroCustoDestinoTransferencia CentroCustoDestinoTransferencia
        {
            get;
            protected set;
        }

        public virtual EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento
        {
            get;
            protected set;
        }

        public virtual OpcaoSituacaoPadrao OpcaoSituacaoPadrao
        {
            get;
            protected set;
        }

        public virtual UtilizarDataQuitacaoAoEstornar UtilizarDataQuitacaoAoEstornar
        {
            get;
            protected set;
        }

        /// <summary>
        /// SequenciaContrato is the only setting this file acts on, through
        /// AtualizarNumerosSequenciasMovimentacao below.
        /// </summary>
        public virtual SequenciaContrato SequenciaContrato
        {
            get;
            protected set;
        }

        public virtual ModeloMensagemRecibo ModeloMensagemRecibo
        {
            get;
            protected set;
        }

        public virtual ModeloMensagemBoleto ModeloMensagemBoleto
        {
            get;
            protected set;
        }

        public virtual ModeloMensagemCobrancaInadimplente ModeloMensagemCobrancaInadimplente
        {
            get;
            protected set;
        }

        public virtual ModeloMensagemCobrancaAdimplente ModeloMensagemCobrancaAdimplente
        {
            get;
            protected set;
        }

        public virtual ObservacaoContratoPadrao ObservacaoContratoPadrao
        {
            get;
            protected set;
        }

        public virtual QuitarParcelaAVistaAutomaticamente QuitarParcelaAVistaAutomaticamente
        {
            get;
            protected set;
        }

        public virtual GerarMovimentacaoFinanceiraCreditoLoja GerarMovimentacaoFinanceiraCreditoLoja
        {
            get;
            protected set;
        }

        /// <summary>
        /// The type name is written out in full, so this setting always resolves to the type in the
        /// Saidas namespace, whatever other imported namespaces contain.
        /// </summary>
        public virtual MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas.EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado
        {
            get;
            protected set;
        }

        public virtual SolicitarOndeFaturarContrato SolicitarOndeFaturarContrato
        {
            get;
            protected set;
        }

        public virtual EnviarEmailAutomaticoFaturamentoAutomaticoContrato EnviarEmailAutomaticoFaturamentoAutomaticoContrato
        {
            get;
            protected set;
        }

        /// <summary>
        /// The repository is not queried here. Its GetById is only passed on, and SequenciaContrato
        /// decides when, and how many times, to call it.
        /// </summary>
        public virtual void AtualizarNumerosSequenciasMovimentacao(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            // The method group GetById becomes a Func<ObjectId, SequenciaMovimentacao>, so
            // SequenciaContrato can look up movements by ObjectId without depending on the
            // repository interface. If SequenciaContrato is null at this point, the call throws a
            // NullReferenceException, because the constructor never assigns it.
            SequenciaContrato.AtualizarDescricaoReferencia(new Func<ObjectId, SequenciaMovimentacao>(sequenciaMovimentacaoRepositoryRead.GetById));
        }

        /// <summary>
        /// This property is declared after the method, but C# member order has no effect on
        /// behaviour or initialization.
        /// </summary>
        public virtual AdicionarObservacaoContratoNfse AdicionarObservacaoContratoNfse
        {
            get;
            protected set;
        }

        /// <summary>
        /// Validate runs as soon as the object is constructed, before this class assigns any
        /// setting. It therefore sees every property at its default value. Values assigned later
        /// through the protected setters are not checked again here.
        /// </summary>
        public Financeiro()
        {
            Validate();
        }
    }
}
