/*
 * Fills a configuration factory one setting at a time. Each method takes a loosely typed Tipo
 * value and checks its runtime subtype (Texto, Boleano, Inteiro or Senha). On a match it wraps the
 * inner Valor in the matching configuration value object and stores it in a private field. Every
 * method returns the same instance so calls can be chained, and a later call for the same setting
 * overwrites the earlier one. Input of the wrong subtype, or null, fails the pattern match and
 * leaves the stored field exactly as it was.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// NoInlining keeps this setter out of the caller's JIT-compiled body. Together with
        /// virtual, this lets a subclass override the setter. The same pair of modifiers repeats on
        /// every setter below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSecretKeyShipay(Tipo secretKeyShipay)
        {
            // Casting to object makes the type test use the runtime class. A null argument fails
            // the test, so nothing is assigned and no exception is thrown.
            if ((object)secretKeyShipay is Texto valorTexto)
            {
                _secretKeyShipay = new SecretKeyShipay(valorTexto.Valor);
            }

            // Returning this on both paths keeps a chain going even when the value was ignored.
            // For example, passing a Boleano here returns the factory with _secretKeyShipay
            // unchanged.
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUtilizaAmbienteHomologacaoFNRH(Tipo utilizarAmbienteHomologacaoFNRH)
        {
            // This setter takes a Boleano and stores it in _permitirAmbienteHomologacaoFNRH. That
            // field has a different name from the method.
            if ((object)utilizarAmbienteHomologacaoFNRH is Boleano valorBoleano)
            {
                _permitirAmbienteHomologacaoFNRH = new PermitirAmbienteHomologacaoFNRH(valorBoleano.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAccessKeyFNRH(Tipo accessKeyFNRH)
        {
            // The three FNRH key setters follow the same pattern. Each accepts only Texto, so a
            // Senha or Inteiro passed here is silently skipped.
            if ((object)accessKeyFNRH is Texto valorTexto)
            {
                _accessKeyFNRH = new AccessKeyFNRH(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSecretKeyFNRH(Tipo secretKeyFNRH)
        {
            if ((object)secretKeyFNRH is Texto valorTexto)
            {
                _secretKeyFNRH = new SecretKeyFNRH(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarResponsavelKeyFNRH(Tipo responsavelKeyFNRH)
        {
            if ((object)responsavelKeyFNRH is Texto valorTexto)
            {
                _responsavelKeyFNRH = new ResponsavelKeyFNRH(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEmailDePagar(Tipo emailDePagar)
        {
            // A call with a Texto whose Valor is empty still replaces any earlier _emailDePagar.
            // Only a subtype mismatch preserves the previous value.
            if ((object)emailDePagar is Texto valorTexto)
            {
                _emailDePagar = new EmailDePagar(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSenhaDePagar(Tipo senhaDePagar)
        {
            // Unlike the neighbouring text settings, this one matches Senha rather than Texto. A
            // Texto holding the same characters is ignored and _senhaDePagar keeps its prior
            // content.
            if ((object)senhaDePagar is Senha valorSenha)
            {
                _senhaDePagar = new SenhaDePagar(valorSenha.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTokenDePagar(Tipo tokenDePagar)
        {
            if ((object)tokenDePagar is Texto valorTexto)
            {
                _tokenDePagar = new TokenDePagar(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarQuantidadeMinimaCreditoDePagar(Tipo quantidadeMinimaCreditoDePagar)
        {
            // The Inteiro's Valor is passed straight to the value object. No range check is done
            // here, so zero or negative counts reach QuantidadeMinimaCreditoDePagar unchanged.
            if ((object)quantidadeMinimaCreditoDePagar is Inteiro valorInteiro)
            {
                _quantidadeMinimaCreditoDePagar = new QuantidadeMinimaCreditoDePagar(valorInteiro.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPermitirEnvioDeArquivosFiscaisZenrizoContabil(Tipo permitirEnvioDeArquivosFiscaisZenrizoContabil)
        {
            // The flag is stored only when a Boleano arrives. Text such as a Texto holding "true"
            // does not set it.
            if ((object)permitirEnvioDeArquivosFiscaisZenrizoContabil is Boleano valorBoleano)
            {
                _permitirEnvioDeArquivosFiscaisZenrizoContabil = new PermitirEnvioDeArquivosFiscaisZenrizoContabil(valorBoleano.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTokenZenrizoContabil(Tipo tokenZenrizoContabil)
        {
            if ((object)tokenZenrizoContabil is Texto valorTexto)
            {
                _tokenZenrizoContabil = new TokenZenrizoContabil(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEmpresaRelacionadaZenrizoContabil(Tipo empresaRelacionadaZenrizoContabil)
        {
            if ((object)empresaRelacionadaZenrizoContabil is Texto valorTexto)
            {
                _empresaRelacionadaZenrizoContabil = new EmpresaRelacionadaZenrizoContabil(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarVisualizarQuantidadeSaldoNaListaDeProdutosServicos(Tipo visualizarQuantidadeSaldoNaListaDeProdutosServicos)
        {
            // This visibility flag follows the same Boleano-only rule as the other boolean
            // settings.
            if ((object)visualizarQuantidadeSaldoNaListaDeProdutosServicos is Boleano valorBoleano)
            {
                _visualizarQuantidadeSaldoNaListaDeProdutosServicos = new VisualizarQuantidadeSaldoNaListaDeProdutosServicos(valorBoleano.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarQuantidadeLinhasAvancarEntreViasDoTef(Tipo quantidadeLinhasAvancarEntreViasDoTef)
        {
            // The Inteiro is forwarded as-is, so any limit on how many lines may be advanced has
            // to come from QuantidadeLinhasAvancarEntreViasDoTef itself.
            if ((object)quantidadeLinhasAvancarEntreViasDoTef is Inteiro valorInteiro)
            {
                _quantidadeLinhasAvancarEntreViasDoTef = new QuantidadeLinhasAvancarEntreViasDoTef(valorInteiro.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTermoAutorizacaoFretamentoPadraoCte(Tipo termoAutorizacaoFretamentoPadraoCte)
        {
            if ((object)termoAutorizacaoFretamentoPadraoCte is Texto valorTexto)
            {
                // Stores the Texto's Valor in _termoAutorizacaoFretamentoPadraoCte. Repeated calls
                // keep only the last matching value.
                _termoAutorizacaoFretamentoPadraoCte = new TermoAutorizacaoFretamentoPadraoCte(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNumeroRegistroEstadual(Tipo numeroRegistroEstadual)
        {
            if ((object)numeroRegistroEstadual is Texto valorTexto)
            {
                // The method name omits the PadraoCte suffix, but the value lands in
                // _numeroRegistroEstadualPadraoCte.
                _numeroRegistroEstadualPadraoCte = new NumeroRegistroEstadualPadraoCte(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarContaPadraoCte(Tipo contaPadraoCte)
        {
            if ((object)contaPadraoCte is Texto valorTexto)
            {
                // Although the method says Cte, it fills _contaPadraoConhecimentoTransporte.
                // Anyone searching by field name should look for that longer name.
                _contaPadraoConhecimentoTransporte = new ContaPadraoConhecimentoTransporte(valorTexto.Valor);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEspeciePagamentoPadraoCte(Tipo especiePagamentoPadraoCte)
        {
            if ((object)especiePagamentoPadraoCte is Texto valorTexto)
            {
                // Likewise, this setter writes _especiePagamentoPadraoConhecimentoTransporte, and
                // a non-Texto argument leaves that field untouched.
                _especiePagamentoPadraoConhecimentoTransporte = new EspeciePagamentoPadraoConhecimentoTransporte(valorTexto.Valor);
            }

            return this;
        }
    }
}
