/*
 * Converts loosely typed configuration values into specific output configuration objects and
 * stores them in fields of GrupoConfiguracaoFactory. Each setter takes the base type Tipo and
 * narrows it with `as` to Texto, Inteiro or Boleano. When the argument is null or of another
 * subtype, the setter returns without changing anything. Otherwise it wraps the inner Valor in a
 * Saidas object and overwrites the field. Every setter returns the same factory instance, so calls
 * can be chained in any order, and the last accepted call for a field wins.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Accepts only a Texto; for example, passing an Inteiro here returns the factory with the
        /// field left as it was, so a mismatched type never raises an error.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMensagemPromocionalTextoLivreLinha1(Tipo mensagemPromocionalTextoLivreLinha1)
        {
            // A missing value is treated as "not configured" rather than as a reason to clear the
            // field, so a value stored earlier survives a null argument.
            if (mensagemPromocionalTextoLivreLinha1 == null)
                return this;

            // Using `as` instead of a cast yields null for any non-Texto argument instead of
            // throwing InvalidCastException, and the next check turns that into a no-op.
            var valor = mensagemPromocionalTextoLivreLinha1 as Texto;

            if (valor == null)
                return this;

            // Replaces any earlier value, so calling this setter twice with two Texto arguments
            // keeps only the second.
            _mensagemPromocionalTextoLivreLinha1 = new Configuracoes.Saidas.MensagemPromocionalTextoLivreLinha1(valor.Valor);

            // Returning the instance itself is what allows fluent chains of Setar calls on one
            // factory.
            return this;
        }

        /// <summary>
        /// Same null-then-type guard as the other text setters; only a Texto argument updates the
        /// field.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMensagemRodapeDav(Tipo mensagemRodapeDav)
        {
            if (mensagemRodapeDav == null)
                return this;

            var valor = mensagemRodapeDav as Texto;

            if (valor == null)
                return this;

            _mensagemRodapeDav = new Configuracoes.Saidas.MensagemRodapeDav(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter; a null or non-Texto argument leaves the current value in place.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMensagemRodapeDavOs(Tipo mensagemRodapeDavOs)
        {
            if (mensagemRodapeDavOs == null)
                return this;

            var valor = mensagemRodapeDavOs as Texto;

            if (valor == null)
                return this;

            _mensagemRodapeDavOs = new Configuracoes.Saidas.MensagemRodapeDavOs(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter with the same guard pattern as the others in this group.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMensagemCanhotoDavOs(Tipo mensagemCanhotoDavOs)
        {
            if (mensagemCanhotoDavOs == null)
                return this;

            var valor = mensagemCanhotoDavOs as Texto;

            if (valor == null)
                return this;

            _mensagemCanhotoDavOs = new Configuracoes.Saidas.MensagemCanhotoDavOs(valor.Valor);

            return this;
        }

        /// <summary>
        /// Stores a Texto argument's Valor; any other input is ignored silently.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMensagemCanhotoDav(Tipo mensagemCanhotoDav)
        {
            if (mensagemCanhotoDav == null)
                return this;

            var valor = mensagemCanhotoDav as Texto;

            if (valor == null)
                return this;

            _mensagemCanhotoDav = new Configuracoes.Saidas.MensagemCanhotoDav(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter; a call with a non-Texto argument still returns the factory, so callers
        /// cannot tell from the result whether anything changed.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMensagemRodapeOrcamento(Tipo mensagemRodapeOrcamento)
        {
            if (mensagemRodapeOrcamento == null)
                return this;

            var valor = mensagemRodapeOrcamento as Texto;

            if (valor == null)
                return this;

            _mensagemRodapeOrcamento = new Configuracoes.Saidas.MensagemRodapeOrcamento(valor.Valor);

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarMensagemPromocionalTextoLivreLinha2(Tipo mensagemPromocionalTextoLivreLinha2)
        {
            if (mensagemPromocionalTextoLivreLinha2 == null)
                return this;

            var valor = mensagemPromocionalTextoLivreLinha2 as Texto;

            if (valor == null)
                return this;

            _mensagemPromocionalTextoLivreLinha2 = new Configuracoes.Saidas.MensagemPromocionalTextoLivreLinha2(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter; the guard order matters, because the null check runs before `as` narrows
        /// the type.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarObservacaoPadrao(Tipo observacaoPadrao)
        {
            if (observacaoPadrao == null)
                return this;

            var valor = observacaoPadrao as Texto;

            if (valor == null)
                return this;

            _observacaoPadrao = new Configuracoes.Saidas.ObservacaoPadrao(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter following the same ignore-on-mismatch rule.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarObservacaoPadraoNFSe(Tipo observacaoPadraoNFSe)
        {
            if (observacaoPadraoNFSe == null)
                return this;

            var valor = observacaoPadraoNFSe as Texto;

            if (valor == null)
                return this;

            _observacaoPadraoNFSe = new Configuracoes.Saidas.ObservacaoPadraoNFSe(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter; it wraps the value in the same Saidas type as SetarObservacaoPadrao but
        /// stores it in its own field.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarObservacaoPadraoEntrada(Tipo observacaoPadraoEntrada)
        {
            if (observacaoPadraoEntrada == null)
                return this;

            var valor = observacaoPadraoEntrada as Texto;

            if (valor == null)
                return this;

            _observacaoPadraoEntrada = new Configuracoes.Saidas.ObservacaoPadrao(valor.Valor);

            return this;
        }

        /// <summary>
        /// Integer setter; only an Inteiro argument is accepted, so a Texto holding digits is
        /// ignored rather than parsed.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroMaximoSenha(Tipo numeroMaximoSenha)
        {
            if (numeroMaximoSenha == null)
                return this;

            // No range check is made here, so zero or negative values pass through unchanged to
            // the Saidas constructor.
            var valor = numeroMaximoSenha as Inteiro;

            if (valor == null)
                return this;

            _numeroMaximoSenha = new Configuracoes.Saidas.NumeroMaximoSenha(valor.Valor);

            return this;
        }

        /// <summary>
        /// Integer setter with the same Inteiro-only rule.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroMesas(Tipo numeroMesas)
        {
            if (numeroMesas == null)
                return this;

            var valor = numeroMesas as Inteiro;

            if (valor == null)
                return this;

            _numeroMesas = new Configuracoes.Saidas.NumeroMesas(valor.Valor);

            return this;
        }

        /// <summary>
        /// Integer setter; a mismatched or null argument keeps the previous value.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroMaximoMesasContasCliente(Tipo numeroMaximoMesasContasCliente)
        {
            if (numeroMaximoMesasContasCliente == null)
                return this;

            var valor = numeroMaximoMesasContasCliente as Inteiro;

            if (valor == null)
                return this;

            _numeroMaximoMesasContasCliente = new Configuracoes.Saidas.NumeroMaximoMesasContasCliente(valor.Valor);

            return this;
        }

        /// <summary>
        /// Boolean setter; it accepts only a Boleano, and any other subtype leaves the field
        /// unchanged.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarEnviarEmailPdv(Tipo enviarEmailPdv)
        {
            if (enviarEmailPdv == null)
                return this;

            var valor = enviarEmailPdv as Boleano;

            if (valor == null)
                return this;

            _enviarEmailPdv = new Configuracoes.Saidas.EnviarEmailPDV(valor.Valor);

            return this;
        }

        /// <summary>
        /// Boolean setter following the same Boleano-only guard.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarVerificarInternetNFCe(Tipo verificarInternetNFCe)
        {
            if (verificarInternetNFCe == null)
                return this;

            var valor = verificarInternetNFCe as Boleano;

            if (valor == null)
                return this;

            _verificarInternetNFCe = new Configuracoes.Saidas.VerificarInternetNFCe(valor.Valor);

            return this;
        }

        /// <summary>
        /// Integer setter; the value is passed on without validation.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroViasSuprimentoSangria(Tipo numeroViasSuprimentoSangria)
        {
            if (numeroViasSuprimentoSangria == null)
                return this;

            var valor = numeroViasSuprimentoSangria as Inteiro;

            if (valor == null)
                return this;

            _numeroViasSuprimentoSangria = new Configuracoes.Saidas.NumeroViasSuprimentoSangria(valor.Valor);

            return this;
        }

        /// <summary>
        /// Integer setter; a non-Inteiro argument is a silent no-op.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroViasRecibo(Tipo numeroViasRecibo)
        {
            if (numeroViasRecibo == null)
                return this;

            var valor = numeroViasRecibo as Inteiro;

            if (valor == null)
                return this;

            _numeroViasRecibo = new Configuracoes.Saidas.NumeroViasRecibo(valor.Valor);

            return this;
        }

        /// <summary>
        /// Text setter; the Texto's Valor is stored as given, with no format or emptiness check.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarGoogleMapsApiKey(Tipo googleMapsApiKey)
        {
            if (googleMapsApiKey == null)
                return this;

            var valor = googleMapsApiKey as Texto;

            if (valor == null)
                return this;

            _googleMapsApiKey = new Configuracoes.Saidas.GoogleMapsApiKey(valor.Valor);

            return this;
        }
    }
}
