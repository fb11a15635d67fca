/*
 * Fluent setters that turn generic configuration inputs into typed setting objects inside the
 * factory. Each method takes a Tipo and checks with `as` whether it is the expected kind: Boleano,
 * Inteiro, Decimal or ComboBox. On a match it wraps the relevant property (EstaSelecionado, Valor
 * or Selecionado) in a setting object and stores it in one field of the factory. On a mismatch or
 * null it changes nothing, so the field keeps any earlier value. Each setter returns the same
 * instance, so calls can be chained, and a later call for the same setting replaces the earlier
 * one.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        public virtual GrupoConfiguracaoFactory SetarAlertarItemDuplicado(Tipo alertarItemDuplicado)
        {
            // `as` gives null both for a null argument and for a Tipo of another kind, so a wrong
            // input is skipped silently instead of throwing.
            var eObj = alertarItemDuplicado as Boleano;
            if (eObj != null)
                cTiIK77vmyg = new AlertarItemDuplicado(eObj.EstaSelecionado);

            // Returning this lets a caller chain calls, e.g.
            // factory.SetarAlertarItemDuplicado(a).SetarTempoNaoConsumo(b).
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarEmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(Tipo emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco)
        {
            var eObj = emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco as Boleano;
            if (eObj != null)
                i5UIKCjtiNj = new EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(eObj.EstaSelecionado);

            return this;
        }

        /// <summary>
        /// Only an Inteiro is accepted, and its Valor goes to TempoCancelamentoReserva unchanged;
        /// no range or sign check happens here.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTempoCancelamentoReserva(Tipo tempo)
        {
            var eObj = tempo as Inteiro;
            if (eObj != null)
                O87IKJ7iLFq = new TempoCancelamentoReserva(eObj.Valor);

            return this;
        }

        /// <summary>
        /// Works like the cancellation-time setter but writes a separate field, so the two times
        /// are set independently.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTempoIntervaloReserva(Tipo tempo)
        {
            var eObj = tempo as Inteiro;
            if (eObj != null)
                UdTIK6yHtsP = new TempoIntervaloReserva(eObj.Valor);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarTempoNaoConsumo(Tipo tempo)
        {
            var eObj = tempo as Inteiro;
            if (eObj != null)
                ktHIKd9oiAi = new TempoNaoConsumo(eObj.Valor);

            return this;
        }

        /// <summary>
        /// Takes the ComboBox's Selecionado as it is; entry and exit orientation are kept in
        /// separate fields.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarOrientacaoDanfeEntrada(Tipo orientacaoDanfeEntrada)
        {
            var eObj = orientacaoDanfeEntrada as ComboBox;
            if (eObj != null)
                QDAIKOZ0Wjm = new OrientacaoDanfeEntrada(eObj.Selecionado);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarOrientacaoDanfeSaida(Tipo orientacaoDanfeSaida)
        {
            var eObj = orientacaoDanfeSaida as ComboBox;
            if (eObj != null)
                y2SIKhr1oxS = new OrientacaoDanfeSaida(eObj.Selecionado);

            return this;
        }

        /// <summary>
        /// A Boleano gives its EstaSelecionado flag; any other Tipo leaves the stored setting as it
        /// was.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSolicitarVendedorAoLancarMovimentacaoSaida(Tipo solicitarVendedorAoLancarMovimentacaoSaida)
        {
            var eObj = solicitarVendedorAoLancarMovimentacaoSaida as Boleano;
            if (eObj != null)
                JgVIKcGFk2I = new SolicitarVendedorAoLancarMovimentacaoSaida(eObj.EstaSelecionado);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarSolicitarClienteAcimaValorEstipuladoDocumentoFiscal(Tipo solicitarClienteAcimaValorEstipuladoDocumentoFiscal)
        {
            var eObj = solicitarClienteAcimaValorEstipuladoDocumentoFiscal as Boleano;
            if (eObj != null)
                VMHIKthIkUU = new SolicitarClienteAcimaValorEstipuladoDocumentoFiscal(eObj.EstaSelecionado);

            return this;
        }

        /// <summary>
        /// Decimal here must be a reference type with a Valor, because C# `as` cannot target a
        /// non-nullable value type such as System.Decimal.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarValorEstipuladoSolicitarClienteDocumentoFiscal(Tipo valorEstipuladoSolicitarClienteDocumentoFiscal)
        {
            var eObj = valorEstipuladoSolicitarClienteDocumentoFiscal as Decimal;
            if (eObj != null)
                VpJIKBG4DwR = new ValorEstipuladoSolicitarClienteDocumentoFiscal(eObj.Valor);

            return this;
        }

        /// <summary>
        /// The flag and its threshold value are separate calls, so setting one never sets or clears
        /// the other.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSolicitarUtilizarCashbackValorEstipuladoDocumentoFiscal(Tipo solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal)
        {
            var eObj = solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal as Boleano;
            if (eObj != null)
                j9rIKPao42e = new SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal(eObj.EstaSelecionado);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarValorEstipuladoSolicitarCashbackDocumentoFiscal(Tipo valorEstipuladoSolicitarCashbackkDocumentoFiscal)
        {
            var eObj = valorEstipuladoSolicitarCashbackkDocumentoFiscal as Decimal;
            if (eObj != null)
                OZTIK2pmWNv = new ValorEstipuladoSolicitarCashbackDocumentoFiscal(eObj.Valor);

            return this;
        }

        /// <summary>
        /// The Nfe flag and threshold are stored apart from the DocumentoFiscal ones, so each pair
        /// must be set on its own.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSolicitarUtilizarCashbackValorEstipuladoNfe(Tipo solicitarUtilizarCashbackAcimaValorEstipuladoNfe)
        {
            var eObj = solicitarUtilizarCashbackAcimaValorEstipuladoNfe as Boleano;
            if (eObj != null)
                ByyIK30wF3l = new SolicitarUtilizarCashbackAcimaValorEstipuladoNfe(eObj.EstaSelecionado);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarValorEstipuladoSolicitarCashbackNfe(Tipo valorEstipuladoSolicitarCashbackkNfe)
        {
            var eObj = valorEstipuladoSolicitarCashbackkNfe as Decimal;
            if (eObj != null)
                CdEIKiyLSPq = new ValorEstipuladoSolicitarCashbackNfe(eObj.Valor);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarAlertarUsuarioAcimaQuantidadeEstipulada(Tipo alertarUsuarioAcimaQuantidadeEstipulada)
        {
            var eObj = alertarUsuarioAcimaQuantidadeEstipulada as Boleano;
            if (eObj != null)
                p9JIK8IEh1G = new AlertarUsuarioAcimaQuantidadeEstipulada(eObj.EstaSelecionado);

            return this;
        }

        /// <summary>
        /// The integer quantity is stored as given; pairing it with the alert flag is left to
        /// whoever reads both settings.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarQuantidadeEstipuladaAlertar(Tipo quantidadeEstipuladaAlertar)
        {
            var eObj = quantidadeEstipuladaAlertar as Inteiro;
            if (eObj != null)
                Js2IKv0ovIp = new QuantidadeEstipuladaAlertar(eObj.Valor);

            return this;
        }

        /// <summary>
        /// Same Boleano pattern; calling it twice with Boleano inputs keeps only the second flag.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSolicitarGarcomAoAbrirMesaConta(Tipo solicitarGarcomAoAbrirMesaConta)
        {
            var eObj = solicitarGarcomAoAbrirMesaConta as Boleano;
            if (eObj != null)
                fZ6IKuWvlPi = new SolicitarGarcomAoAbrirMesaConta(eObj.EstaSelecionado);

            return this;
        }
    }
}
