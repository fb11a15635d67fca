/*
 * Fluent setters on a partial factory turn loosely typed configuration input into typed setting
 * objects. Each method receives a base Tipo value and tries to cast it to one concrete subtype:
 * Boleano, Selecao, ComboBox, Inteiro or Decimal. On a match, the inner value is wrapped in a
 * dedicated setting object and stored on the factory property of the same name. On null or a
 * different subtype, that property keeps its current value. Every method returns the same
 * instance, so calls can be chained in any order, and a later successful call for a setting
 * replaces an earlier one.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers, and the same
        /// attribute is on every setter in this file. The method is virtual, so a subclass can
        /// replace how any single setting is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarMostrarSomenteLotesValidos(Tipo mostrarSomenteLotesValidos)
        {
            // The as operator yields null both when the argument is null and when it is some other
            // Tipo subtype. For example, passing a Selecao here gives null, so both cases reach
            // the same early return below.
            var mostrarSomenteLotesValidosBoleano = mostrarSomenteLotesValidos as Boleano;

            // ReferenceEquals checks for null without calling any == operator overload the type
            // might declare. Returning this instead of throwing means a wrongly typed value is
            // silently ignored, and MostrarSomenteLotesValidos keeps whatever it held before.
            if (ReferenceEquals(mostrarSomenteLotesValidosBoleano, null)) return this;

            MostrarSomenteLotesValidos = new MostrarSomenteLotesValidos(mostrarSomenteLotesValidosBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEstoqueFisicoPadraoComposicao(Tipo estoqueFisicoPadrao)
        {
            // Selecao is the only subtype in this file whose payload has two parts.
            var estoqueFisicoPadraoSelecao = estoqueFisicoPadrao as Selecao;

            if (ReferenceEquals(estoqueFisicoPadraoSelecao, null)) return this;

            // Both Id and Valor are copied into the setting, so the chosen entry is kept with its
            // identifier and not just its displayed value. The earlier check already ruled out
            // null, so both reads here act on a real object.
            EstoqueFisicoPadraoComposicao = new EstoqueFisicoPadraoComposicao(estoqueFisicoPadraoSelecao?.Id, estoqueFisicoPadraoSelecao?.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemPreVenda(Tipo modeloMensagemPreVenda)
        {
            var modeloMensagemPreVendaSelecao = modeloMensagemPreVenda as Selecao;

            if (ReferenceEquals(modeloMensagemPreVendaSelecao, null)) return this;

            // Like the other Selecao settings, the pre-sale message template stores both the Id
            // and the Valor of the selection.
            ModeloMensagemPreVenda = new ModeloMensagemPreVenda(modeloMensagemPreVendaSelecao?.Id, modeloMensagemPreVendaSelecao?.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirLocalizacao(Tipo imprimirLocalizacao)
        {
            var imprimirLocalizacaoBoleano = imprimirLocalizacao as Boleano;

            if (ReferenceEquals(imprimirLocalizacaoBoleano, null)) return this;

            // Boleano settings such as this one pass only Valor to the setting's constructor.
            ImprimirLocalizacao = new ImprimirLocalizacao(imprimirLocalizacaoBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarOrdenarLocalizacao(Tipo ordenarLocalizacao)
        {
            var ordenarLocalizacaoBoleano = ordenarLocalizacao as Boleano;

            if (ReferenceEquals(ordenarLocalizacaoBoleano, null)) return this;

            OrdenarLocalizacao = new OrdenarLocalizacao(ordenarLocalizacaoBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirNcm(Tipo imprimirNcm)
        {
            var imprimirNcmBoleano = imprimirNcm as Boleano;

            if (ReferenceEquals(imprimirNcmBoleano, null)) return this;

            // Passing any value that is not a Boleano, for example an Inteiro, leaves ImprimirNcm
            // unchanged and still returns the factory.
            ImprimirNcm = new ImprimirNcm(imprimirNcmBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCustoBaseFormacaoPrecoVenda(Tipo custoBaseFormacaoPrecoVenda)
        {
            // ComboBox differs from Selecao in this file: only its Valor is passed on, and no Id
            // is read.
            var custoBaseFormacaoPrecoVendaComboBox = custoBaseFormacaoPrecoVenda as ComboBox;

            if (ReferenceEquals(custoBaseFormacaoPrecoVendaComboBox, null)) return this;

            CustoBaseFormacaoPrecoVenda = new CustoBaseFormacaoPrecoVenda(custoBaseFormacaoPrecoVendaComboBox.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoCotacao(Tipo sequenciaMovimentacaoCotacao)
        {
            var sequenciaMovimentacaoCotacaoSelecao = sequenciaMovimentacaoCotacao as Selecao;

            if (ReferenceEquals(sequenciaMovimentacaoCotacaoSelecao, null)) return this;

            // The quotation movement sequence is read from a Selecao, so both its Id and Valor are
            // kept.
            SequenciaMovimentacaoCotacao = new SequenciaMovimentacaoCotacao(sequenciaMovimentacaoCotacaoSelecao?.Id, sequenciaMovimentacaoCotacaoSelecao?.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloEmailCotacao(Tipo modeloEmailCotacao)
        {
            var modeloEmailCotacaoSelecao = modeloEmailCotacao as Selecao;

            if (ReferenceEquals(modeloEmailCotacaoSelecao, null)) return this;

            ModeloEmailCotacao = new ModeloEmailCotacao(modeloEmailCotacaoSelecao?.Id, modeloEmailCotacaoSelecao?.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemCotacao(Tipo modeloMensagemCotacao)
        {
            var modeloMensagemCotacaoSelecao = modeloMensagemCotacao as Selecao;

            if (ReferenceEquals(modeloMensagemCotacaoSelecao, null)) return this;

            ModeloMensagemCotacao = new ModeloMensagemCotacao(modeloMensagemCotacaoSelecao?.Id, modeloMensagemCotacaoSelecao?.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDiasValidadePadraoCotacao(Tipo diasValidadePadraoCotacao)
        {
            // Only an Inteiro is accepted for the default validity in days. The value goes to the
            // constructor as is, and no range check is made here.
            var diasValidadePadraoCotacaoInteiro = diasValidadePadraoCotacao as Inteiro;

            if (ReferenceEquals(diasValidadePadraoCotacaoInteiro, null)) return this;

            DiasValidadePadraoCotacao = new DiasValidadePadraoCotacao(diasValidadePadraoCotacaoInteiro.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarConsiderarFreteNaApuracaoCotacao(Tipo considerarFreteNaApuracaoCotacao)
        {
            var considerarFreteNaApuracaoCotacaoBoleano = considerarFreteNaApuracaoCotacao as Boleano;

            if (ReferenceEquals(considerarFreteNaApuracaoCotacaoBoleano, null)) return this;

            // The three "Considerar…NaApuracaoCotacao" flags that start here are set
            // independently, and each one accepts only a Boleano.
            ConsiderarFreteNaApuracaoCotacao = new ConsiderarFreteNaApuracaoCotacao(considerarFreteNaApuracaoCotacaoBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarConsiderarOutrosCustosNaApuracaoCotacao(Tipo considerarOutrosCustosNaApuracaoCotacao)
        {
            var considerarOutrosCustosNaApuracaoCotacaoBoleano = considerarOutrosCustosNaApuracaoCotacao as Boleano;

            if (ReferenceEquals(considerarOutrosCustosNaApuracaoCotacaoBoleano, null)) return this;

            ConsiderarOutrosCustosNaApuracaoCotacao = new ConsiderarOutrosCustosNaApuracaoCotacao(considerarOutrosCustosNaApuracaoCotacaoBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarConsiderarPrazoPagamentoNaApuracaoCotacao(Tipo considerarPrazoPagamentoNaApuracaoCotacao)
        {
            var considerarPrazoPagamentoNaApuracaoCotacaoBoleano = considerarPrazoPagamentoNaApuracaoCotacao as Boleano;

            if (ReferenceEquals(considerarPrazoPagamentoNaApuracaoCotacaoBoleano, null)) return this;

            ConsiderarPrazoPagamentoNaApuracaoCotacao = new ConsiderarPrazoPagamentoNaApuracaoCotacao(considerarPrazoPagamentoNaApuracaoCotacaoBoleano.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTaxaJurosMensalApuracaoCotacao(Tipo taxaJurosMensalApuracaoCotacao)
        {
            // Decimal here is a Tipo subtype from the imported namespaces, not System.Decimal. The
            // as operator cannot target a non-nullable struct, and System is not imported.
            var taxaJurosMensalApuracaoCotacaoDecimal = taxaJurosMensalApuracaoCotacao as Decimal;

            if (ReferenceEquals(taxaJurosMensalApuracaoCotacaoDecimal, null)) return this;

            // The monthly interest rate is passed to the setting unchanged, so any scaling or
            // limit belongs to the TaxaJurosMensalApuracaoCotacao constructor.
            TaxaJurosMensalApuracaoCotacao = new TaxaJurosMensalApuracaoCotacao(taxaJurosMensalApuracaoCotacaoDecimal.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPercentualToleranciaEmpateCotacao(Tipo percentualToleranciaEmpateCotacao)
        {
            var percentualToleranciaEmpateCotacaoDecimal = percentualToleranciaEmpateCotacao as Decimal;

            if (ReferenceEquals(percentualToleranciaEmpateCotacaoDecimal, null)) return this;

            // The tie-tolerance percentage follows the same Decimal path as the interest rate just
            // above.
            PercentualToleranciaEmpateCotacao = new PercentualToleranciaEmpateCotacao(percentualToleranciaEmpateCotacaoDecimal.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPrimeiroCriterioDesempateCotacao(Tipo primeiroCriterioDesempateCotacao)
        {
            // The first and second tie-break criteria both come from a ComboBox. Each is stored on
            // its own, and the code does not compare them with each other.
            var primeiroCriterioDesempateCotacaoComboBox = primeiroCriterioDesempateCotacao as ComboBox;

            if (ReferenceEquals(primeiroCriterioDesempateCotacaoComboBox, null)) return this;

            PrimeiroCriterioDesempateCotacao = new PrimeiroCriterioDesempateCotacao(primeiroCriterioDesempateCotacaoComboBox.Valor);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSegundoCriterioDesempateCotacao(Tipo segundoCriterioDesempateCotacao)
        {
            var segundoCriterioDesempateCotacaoComboBox = segundoCriterioDesempateCotacao as ComboBox;

            if (ReferenceEquals(segundoCriterioDesempateCotacaoComboBox, null)) return this;

            // This is the last setter in the file. As with all the others, it returns the same
            // factory instance whether or not the value was applied.
            SegundoCriterioDesempateCotacao = new SegundoCriterioDesempateCotacao(segundoCriterioDesempateCotacaoComboBox.Valor);

            return this;
        }
    }
}
