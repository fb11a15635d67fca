/*
 * Turns loosely typed configuration values into strongly typed settings on the factory, with one
 * fluent setter per setting. Each setter takes the general Tipo and uses an as cast to test it
 * against the one subtype it accepts: Texto, Inteiro, DataHora, Boleano or Decimal. On a match, it
 * wraps that subtype's Valor in a dedicated value object and stores it on the factory's property.
 * A null or mismatched argument leaves the property as it was and raises no error. Every setter
 * returns the same instance, so calls chain in any order, and a later call for the same setting
 * replaces the earlier one.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes {
    public partial class GrupoConfiguracaoFactory {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers, so each setter
        /// stays a distinct frame. The same attribute and the virtual modifier repeat on every
        /// setter here, so a subclass can override any single conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUrl3(Tipo url3) {
            // as yields null both when url3 is null and when it is another Tipo such as Inteiro,
            // so both cases skip the check below and leave Url3 untouched.
            Texto texto = url3 as Texto;
            if (texto != null)
                this.Url3 = new Url3(texto.Valor);
            // Returning this instead of a new factory means every chained call changes one shared
            // instance.
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarQuantidadeQuartosExibirMapaQuartos(Tipo quantidadeQuartosExibirMapaQuartos) {
            // Only the Inteiro subtype is accepted, so a number passed as Decimal or Texto is
            // ignored rather than converted.
            Inteiro inteiro = quantidadeQuartosExibirMapaQuartos as Inteiro;
            if (inteiro != null)
                this.QuantidadeQuartosExibirMapaQuartos = new QuantidadeQuartosExibirMapaQuartos(inteiro.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarQuantidadeDiasExibirMapaQuartos(Tipo quantidadeDiasExibirMapaQuartos) {
            Inteiro inteiro = quantidadeDiasExibirMapaQuartos as Inteiro;
            if (inteiro != null)
                this.QuantidadeDiasExibirMapaQuartos = new QuantidadeDiasExibirMapaQuartos(inteiro.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarHorarioPadraoCheckOut(Tipo horarioPadraoCheckOut) {
            // The full DataHora Valor goes to HorarioPadraoCheckOut unchanged, and this method
            // does not reduce it to a time of day.
            DataHora dataHora = horarioPadraoCheckOut as DataHora;
            if (dataHora != null)
                this.HorarioPadraoCheckOut = new HorarioPadraoCheckOut(dataHora.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarBoletoNFSeNoMesmoEmail(Tipo enviarBoletoNFSeNoMesmoEmail) {
            // Example: a Boleano holding true sets EnviarBoletoNFSeNoMesmoEmail to a value object
            // built from true, while a Texto holding the word true leaves the property as it was.
            Boleano boleano = enviarBoletoNFSeNoMesmoEmail as Boleano;
            if (boleano != null)
                this.EnviarBoletoNFSeNoMesmoEmail = new EnviarBoletoNFSeNoMesmoEmail(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarBoletoNFeNFCeNoMesmoEmail(Tipo enviarBoletoNFeNFCeNoMesmoEmail) {
            Boleano boleano = enviarBoletoNFeNFCeNoMesmoEmail as Boleano;
            if (boleano != null)
                this.EnviarBoletoNFeNFCeNoMesmoEmail = new EnviarBoletoNFeNFCeNoMesmoEmail(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarValidadePadraoOrcamento(Tipo validadePadraoOrcamento) {
            Inteiro inteiro = validadePadraoOrcamento as Inteiro;
            if (inteiro != null)
                this.ValidadePadraoOrcamento = new ValidadePadraoOrcamento(inteiro.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDiasPrazoPadraoDavDavOs(Tipo diasPrazoPadraoDavDavOs) {
            Inteiro inteiro = diasPrazoPadraoDavDavOs as Inteiro;
            if (inteiro != null)
                this.DiasPrazoPadraoDavDavOs = new DiasPrazoPadraoDavDavOs(inteiro.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCasasDecimaisEnviarConcentrador(Tipo casasDecimaisEnviarConcentrador) {
            Inteiro inteiro = casasDecimaisEnviarConcentrador as Inteiro;
            if (inteiro != null)
                this.CasasDecimaisEnviarConcentrador = new CasasDecimaisEnviarConcentrador(inteiro.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDeveQuebrarLinhaDiscriminacaoServico(Tipo deveQuebrarLinhaDiscriminacaoServico) {
            Boleano boleano = deveQuebrarLinhaDiscriminacaoServico as Boleano;
            if (boleano != null)
                this.DeveQuebrarLinhaDiscriminacaoServico = new DeveQuebrarLinhaDiscriminacaoServico(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPontoDeSangria(Tipo pontoDeSangria) {
            // This flag and ValorEstipuladoPontoDeSangria below are set independently, and neither
            // setter reads or checks the other.
            Boleano boleano = pontoDeSangria as Boleano;
            if (boleano != null)
                this.PontoDeSangria = new PontoDeSangria(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarValorEstipuladoPontoDeSangria(Tipo valorEstipuladoPontoDeSangria) {
            // Decimal here cannot be System.Decimal, because as cannot target a non-nullable
            // struct. It is the reference type whose Valor feeds ValorEstipuladoPontoDeSangria.
            Decimal valorDecimal = valorEstipuladoPontoDeSangria as Decimal;
            if (valorDecimal != null)
                this.ValorEstipuladoPontoDeSangria = new ValorEstipuladoPontoDeSangria(valorDecimal.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarOpcaoSituacaoPadrao(Tipo opcaoSituacaoPadrao) {
            Inteiro inteiro = opcaoSituacaoPadrao as Inteiro;
            if (inteiro != null)
                this.OpcaoSituacaoPadrao = new OpcaoSituacaoPadrao(inteiro.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarMensagemRodapePreVenda(Tipo mensagemRodapePreVenda) {
            Texto texto = mensagemRodapePreVenda as Texto;
            // The text Valor is passed on as it is, with no length or emptiness check in this
            // method.
            if (texto != null)
                this.MensagemRodapePreVenda = new MensagemRodapePreVenda(texto.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUtilizarDataQuitacaoAoEstornar(Tipo utilizarDataQuitacaoAoEstornar) {
            Boleano boleano = utilizarDataQuitacaoAoEstornar as Boleano;
            if (boleano != null)
                this.UtilizarDataQuitacaoAoEstornar = new UtilizarDataQuitacaoAoEstornar(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirDadosPagamentoNaDiscriminacaoServico(Tipo imprimirDadosPagamentoNaDiscriminacaoServico) {
            Boleano boleano = imprimirDadosPagamentoNaDiscriminacaoServico as Boleano;
            if (boleano != null)
                this.ImprimirDadosPagamentoNaDiscriminacaoServico = new ImprimirDadosPagamentoNaDiscriminacaoServico(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAdicionarDadosObjetoNaObservacaoDoServicoAoFaturar(Tipo registrarDadosObjetoNaObservacaoDoServicoAoFaturar) {
            // The parameter name differs from the property name, but the value is stored in
            // AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar.
            Boleano boleano = registrarDadosObjetoNaObservacaoDoServicoAoFaturar as Boleano;
            if (boleano != null)
                this.AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar = new AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar(boleano.Valor);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAgruparServicosAoFaturarDavOs(Tipo agruparServicosAoFaturarDavOs) {
            // As with every setter here, a mismatched Tipo returns the factory unchanged, so a
            // chain keeps going past unusable input.
            Boleano boleano = agruparServicosAoFaturarDavOs as Boleano;
            if (boleano != null)
                this.AgruparServicosAoFaturarDavOs = new AgruparServicosAoFaturarDavOs(boleano.Valor);
            return this;
        }
    }
}
