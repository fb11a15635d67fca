/*
 * Partial factory of chainable setters that turn generic Tipo inputs into typed configuration
 * objects held in the factory's fields. Each setter checks that the argument is the Tipo subtype
 * it expects: Boleano, Selecao or Texto. On a match it stores a new object built from that input's
 * value, and for Selecao also its text. On a mismatch or null it keeps the field as it was. Every
 * setter returns the same factory, so calls can chain, and the last matching call for a field
 * wins.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Infrastructure.Data.Core;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    /// <summary>
    /// Classe GrupoConfiguracaoFactory.
    /// </summary>
    public partial class GrupoConfiguracaoFactory 
    {

        /// <param name="imprimirCarneVendaPrazo">imprimirCarneVendaPrazo to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirCarneVendaPrazo(Tipo imprimirCarneVendaPrazo)
        {
            // The "as" cast gives null both for a null argument and for any other Tipo subtype,
            // such as a Texto or Selecao passed here, so no cast exception is raised.
            var tipo = imprimirCarneVendaPrazo as Boleano;
            // A rejected input leaves the field unchanged, so a value stored by an earlier call
            // survives and the caller gets no signal that this one was ignored.
            if (tipo == null)
                return this;

            // Each accepted call replaces the stored object with a new one: calling with true and
            // then false leaves an object built from false.
            this.imprimirCarneVendaPrazo = new ImprimirCarneVendaPrazo(tipo.Valor);
            // Returning this on both paths lets callers chain the setters in any order.
            return this;
        }


        /// <param name="ordemServicoCampoDestque">ordemServicoCampoDestque to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarOrdemServicoCampoDestaque(Tipo ordemServicoCampoDestque)
        {
            // This setting takes a selection, so a Boleano or Texto input is dropped by the check
            // below.
            var tipo = ordemServicoCampoDestque as Selecao;
            if (tipo == null)
                return this;

            // Two values are kept: the Valor of the selected item and the selection's Texto. Only
            // the cast result is null-checked, so Selecionado is read directly and the Selecao
            // must carry a selected item.
            this.ordemServicoCampoDestaque = new OrdemServicoCampoDestaque(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="emiteDocumentoFiscalConjugado">emiteDocumentoFiscalConjugado to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEmiteDocumentoFiscalConjugado(Tipo emiteDocumentoFiscalConjugado)
        {
            // Same Boleano rule as above: anything that is not a Boleano, null included, leaves
            // the previous value in place.
            var tipo = emiteDocumentoFiscalConjugado as Boleano;
            if (tipo == null)
                return this;

            // The stored object is built only from the Boleano's Valor.
            this.emitirDocumentoFiscalConjugado = new EmitirDocumentoFiscalConjugado(tipo.Valor);
            return this;
        }


        /// <param name="transmitirNotaFiscalServico">transmitirNotaFiscalServico to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTransmitirNotaFiscalServico(Tipo transmitirNotaFiscalServico)
        {
            // A null or non-Boleano input returns early without touching the field.
            var tipo = transmitirNotaFiscalServico as Boleano;
            if (tipo == null)
                return this;

            this.transmitirNotaFiscalServico = new TransmitirNotaFiscalServico(tipo.Valor);
            return this;
        }


        /// <param name="sequenciaMovimentacaoLoteNfse">sequenciaMovimentacaoLoteNfse to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoLoteNFSe(Tipo sequenciaMovimentacaoLoteNfse)
        {
            // Selecao check. The stored pair, built as in the other Selecao setters, reads
            // Selecionado.Valor and Texto.
            var tipo = sequenciaMovimentacaoLoteNfse as Selecao;
            if (tipo == null)
                return this;

            // Selecionado is read without a separate null check, the same precondition as the
            // other Selecao setters.
            this.sequenciaMovimentacaoLoteNFSe = new SequenciaMovimentacaoLoteNFSe(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="sequenciaRpsNfse">sequenciaRpsNfse to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSequenciaRpsNFSe(Tipo sequenciaRpsNfse)
        {
            // Returns unchanged for null or any non-Selecao input.
            var tipo = sequenciaRpsNfse as Selecao;
            if (tipo == null)
                return this;

            // Keeps both the selected item's Valor and the selection's Texto, so the stored object
            // holds the value and its text together.
            this.sequenciaRpsNFSe = new SequenciaRpsNFSe(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="sequenciaMovimentacaoNFSe">sequenciaMovimentacaoNFSe to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoNFSe(Tipo sequenciaMovimentacaoNFSe)
        {
            // A non-Selecao input is ignored, not converted.
            var tipo = sequenciaMovimentacaoNFSe as Selecao;
            if (tipo == null)
                return this;

            this.sequenciaMovimentacaoNFSe = new SequenciaMovimentacaoNFSe(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="enviarBoletoNFeNFCe">enviarBoletoNFeNFCe to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarBoletoNFeNFCe(Tipo enviarBoletoNFeNFCe)
        {
            // Only a Boleano is accepted; other Tipo kinds return early.
            var tipo = enviarBoletoNFeNFCe as Boleano;
            if (tipo == null)
                return this;

            this.enviarBoletoNFeNFCe = new EnviarBoletoNFeNFCe(tipo.Valor);
            return this;
        }


        /// <param name="enviarBoletoNFSe">enviarBoletoNFSe to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarBoletoNFSe(Tipo enviarBoletoNFSe)
        {
            // Same early-return rule as the other Boleano setters.
            var tipo = enviarBoletoNFSe as Boleano;
            if (tipo == null)
                return this;

            this.enviarBoletoNFSe = new EnviarBoletoNFSe(tipo.Valor);
            return this;
        }


        /// <param name="montarComposicaoAutomaticamente">montarComposicaoAutomaticamente to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarMontarComposicaoAutomaticamente(Tipo montarComposicaoAutomaticamente)
        {
            // Null or a non-Boleano input leaves any earlier value in place.
            var tipo = montarComposicaoAutomaticamente as Boleano;
            if (tipo == null)
                return this;

            this.montarComposicaoAutomaticamente = new MontarComposicaoAutomaticamente(tipo.Valor);
            return this;
        }


        /// <param name="cfopPadraoCteOperacaoInterna">cfopPadraoCteOperacaoInterna to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoCteOperacaoInterna(Tipo cfopPadraoCteOperacaoInterna)
        {
            // Selecao check: Selecionado must be present once the cast succeeds, because the line
            // below reads it directly.
            var tipo = cfopPadraoCteOperacaoInterna as Selecao;
            if (tipo == null)
                return this;

            this.cfopPadraoCteOperacaoInterna = new CfopPadraoCteOperacaoInterna(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="naturezaOperacaoPadraoCteOperacaoInterna">naturezaOperacaoPadraoCteOperacaoInterna to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNaturezaOperacaoPadraoCteOperacaoInterna(Tipo naturezaOperacaoPadraoCteOperacaoInterna)
        {
            // This setting expects free text, so a Selecao input is dropped rather than turned
            // into its Texto.
            var tipo = naturezaOperacaoPadraoCteOperacaoInterna as Texto;
            if (tipo == null)
                return this;

            // The Texto's Valor is passed on as it is, with no trimming or validation here.
            this.naturezaOperacaoPadraoCteOperacaoInterna = new NaturezaOperacaoPadraoCteOperacaoInterna(tipo.Valor);
            return this;
        }


        /// <param name="cfopPadraoCteOperacaoInterestadual">cfopPadraoCteOperacaoInterestadual to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoCteOperacaoInterestadual(Tipo cfopPadraoCteOperacaoInterestadual)
        {
            // Mirrors the internal-operation CFOP setter, with the same Selecao handling.
            var tipo = cfopPadraoCteOperacaoInterestadual as Selecao;
            if (tipo == null)
                return this;

            // Stores the selected item's Valor with the selection's Texto.
            this.cfopPadraoCteOperacaoInterestadual = new CfopPadraoCteOperacaoInterestadual(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="transportadoraPadrao">transportadoraPadrao to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTransportadoraPadrao(Tipo transportadoraPadrao)
        {
            // A null or non-Selecao input keeps the previous value.
            var tipo = transportadoraPadrao as Selecao;
            if (tipo == null)
                return this;

            // Selecionado is read directly, so the selection must have a selected item.
            this.transportadoraPadrao = new TransportadoraPadrao(tipo.Selecionado.Valor, tipo.Texto);
            return this;
        }


        /// <param name="naturezaOperacaoPadraoCteOperacaoInterestadual">naturezaOperacaoPadraoCteOperacaoInterestadual to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNaturezaOperacaoPadraoCteOperacaoInterestadual(Tipo naturezaOperacaoPadraoCteOperacaoInterestadual)
        {
            // Only Texto is accepted; a Selecao is ignored, not read for its text.
            var tipo = naturezaOperacaoPadraoCteOperacaoInterestadual as Texto;
            if (tipo == null)
                return this;

            // Valor is forwarded unchanged into the new object.
            this.naturezaOperacaoPadraoCteOperacaoInterestadual = new NaturezaOperacaoPadraoCteOperacaoInterestadual(tipo.Valor);
            return this;
        }


        /// <param name="contaPadrao">contaPadrao to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarContaPadrao(Tipo contaPadrao)
        {
            // Expects Texto; any other input returns early.
            var tipo = contaPadrao as Texto;
            if (tipo == null)
                return this;

            // Each accepted call replaces the stored object built from the Texto's Valor.
            this.contaPadrao = new ContaPadrao(tipo.Valor);
            return this;
        }


        /// <param name="especiePagamentoPadrao">especiePagamentoPadrao to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEspeciePagamentoPadrao(Tipo especiePagamentoPadrao)
        {
            // Expects Texto; a mismatch leaves the field as it was.
            var tipo = especiePagamentoPadrao as Texto;
            if (tipo == null)
                return this;

            this.especiePagamentoPadrao = new EspeciePagamentoPadrao(tipo.Valor);
            return this;
        }


        /// <param name="naturezaOperacaoPadraoEntrada">naturezaOperacaoPadraoEntrada to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNaturezaOperacaoPadraoEntrada(Tipo naturezaOperacaoPadraoEntrada)
        {
            // Same Texto rule: null or another Tipo subtype returns the factory unchanged.
            var tipo = naturezaOperacaoPadraoEntrada as Texto;
            if (tipo == null)
                return this;

            // Stores the Texto's Valor; a later matching call overwrites it.
            this.naturezaOperacaoPadraoEntrada = new NaturezaOperacaoPadraoEntrada(tipo.Valor);
            return this;
        }
    }
}
