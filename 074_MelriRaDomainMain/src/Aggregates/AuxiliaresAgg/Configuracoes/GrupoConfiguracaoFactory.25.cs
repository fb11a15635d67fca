/*
 * Fills configuration values on GrupoConfiguracaoFactory from loosely typed Tipos.Tipo inputs
 * through chainable setters. Each setter checks the runtime type of its argument with an `as`
 * cast. If the argument is null or of another subtype, the call changes nothing and returns the
 * same factory, so any earlier value for that property stays. On a match, the raw value is wrapped
 * in a value object from Gerais or Saidas and stored in a property of the partial class. The
 * factory is then returned, so calls chain in any order, and a later successful call for the same
 * property replaces the earlier one.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Only a Tipos.Boleano is accepted. Passing, say, a Tipos.Inteiro leaves
        /// ExigirAutorizacaoTerceiro as it was and still returns this, so the mismatch goes
        /// unreported. This is the one setter here whose value object comes from Gerais rather than
        /// Saidas.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarExigirAutorizacaoTerceiro(Tipos.Tipo exigirAutorizacaoTerceiro)
        {
            var valor = exigirAutorizacaoTerceiro as Tipos.Boleano;
            // `as` yields null both for a null argument and for a value of another subtype, so
            // this single check covers both cases.
            if (valor is null)
                return this;
            ExigirAutorizacaoTerceiro = new Gerais.ExigirAutorizacaoTerceiro(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarEnviarInformacoesFinanceiras(Tipos.Tipo enviarInformacoesFinanceiras)
        {
            var valor = enviarInformacoesFinanceiras as Tipos.Boleano;
            if (valor is null)
                return this;
            EnviarInformacoesFinanceiras = new Saidas.EnviarInformacoesFinanceiras(valor.Valor);
            return this;
        }

        /// <summary>
        /// The integer is passed to the Saidas constructor as given, with no range check here. Zero
        /// or negative day counts are not rejected at this point.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarConsiderarParcelasVencidasNosUltimosXDias(Tipos.Tipo considerarParcelasVencidasNosUltimosXDias)
        {
            var valor = considerarParcelasVencidasNosUltimosXDias as Tipos.Inteiro;
            if (valor is null)
                return this;
            ConsiderarParcelasVencidasNosUltimosXDias = new Saidas.ConsiderarParcelasVencidasNosUltimosXDias(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarConsiderarParcelasQueVencemEmXDias(Tipos.Tipo considerarParcelasQueVencemEmXDias)
        {
            var valor = considerarParcelasQueVencemEmXDias as Tipos.Inteiro;
            if (valor is null)
                return this;
            ConsiderarParcelasQueVencemEmXDias = new Saidas.ConsiderarParcelasQueVencemEmXDias(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarEnviarInformacoesVacinacoesAnimais(Tipos.Tipo enviarInformacoesVacinacoesAnimais)
        {
            var valor = enviarInformacoesVacinacoesAnimais as Tipos.Boleano;
            if (valor is null)
                return this;
            EnviarInformacoesVacinacoesAnimais = new Saidas.EnviarInformacoesVacinacoesAnimais(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarConsiderarVacinacoesAgendadasENaoAplicadasEmXDias(Tipos.Tipo considerarVacinacoesAgendadasENaoAplicadasEmXDias)
        {
            var valor = considerarVacinacoesAgendadasENaoAplicadasEmXDias as Tipos.Inteiro;
            if (valor is null)
                return this;
            ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias = new Saidas.ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarEnviarInformacoesConsultasAnimais(Tipos.Tipo enviarInformacoesConsultasAnimais)
        {
            var valor = enviarInformacoesConsultasAnimais as Tipos.Boleano;
            if (valor is null)
                return this;
            EnviarInformacoesConsultasAnimais = new Saidas.EnviarInformacoesConsultasAnimais(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarConsiderarConsultasAgendadasEmXDias(Tipos.Tipo considerarConsultasAgendadasEmXDias)
        {
            var valor = considerarConsultasAgendadasEmXDias as Tipos.Inteiro;
            if (valor is null)
                return this;
            ConsiderarConsultasAgendadasEmXDias = new Saidas.ConsiderarConsultasAgendadasEmXDias(valor.Valor);
            return this;
        }

        /// <summary>
        /// This is the only setter that stores its argument itself. The input must already be a
        /// Saidas.HorarioEnvioAutomaticoWhatsApp, and that same reference is assigned, with no
        /// conversion or new object.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarHorarioEnvioAutomaticoWhatsApp(Tipos.Tipo horarioEnvioAutomaticoWhatsApp)
        {
            var valor = horarioEnvioAutomaticoWhatsApp as Saidas.HorarioEnvioAutomaticoWhatsApp;
            if (valor is null)
                return this;
            HorarioEnvioAutomaticoWhatsApp = valor;
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarEnviarInformacoesCashback(Tipos.Tipo enviarInformacoesCashback)
        {
            var valor = enviarInformacoesCashback as Tipos.Boleano;
            if (valor is null)
                return this;
            EnviarInformacoesCashback = new Saidas.EnviarInformacoesCashback(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarAvisarCashbackCreditado(Tipos.Tipo avisarCashbackCreditado)
        {
            var valor = avisarCashbackCreditado as Tipos.Boleano;
            if (valor is null)
                return this;
            AvisarCashbackCreditado = new Saidas.AvisarCashbackCreditado(valor.Valor);
            return this;
        }

        /// <summary>
        /// Like the other Inteiro setters, this accepts only Tipos.Inteiro. `as` does not convert
        /// between sibling subtypes, so a Tipos.Decimal holding 7 is ignored.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarAvisarCashbackAVencerEmXDias(Tipos.Tipo avisarCashbackAVencerEmXDias)
        {
            var valor = avisarCashbackAVencerEmXDias as Tipos.Inteiro;
            if (valor is null)
                return this;
            AvisarCashbackAVencerEmXDias = new Saidas.AvisarCashbackAVencerEmXDias(valor.Valor);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarDiasSemMovimentoCashback(Tipos.Tipo diasSemMovimentoCashback)
        {
            var valor = diasSemMovimentoCashback as Tipos.Inteiro;
            if (valor is null)
                return this;
            DiasSemMovimentoCashback = new Saidas.DiasSemMovimentoCashback(valor.Valor);
            return this;
        }

        /// <summary>
        /// Only a Tipos.Decimal is accepted here, so a Tipos.Inteiro carrying a whole amount leaves
        /// ValorMinimoCashbackParaAviso unchanged.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarValorMinimoCashbackParaAviso(Tipos.Tipo valorMinimoCashbackParaAviso)
        {
            var valor = valorMinimoCashbackParaAviso as Tipos.Decimal;
            if (valor is null)
                return this;
            ValorMinimoCashbackParaAviso = new Saidas.ValorMinimoCashbackParaAviso(valor.Valor);
            return this;
        }

        /// <summary>
        /// A Tipos.Selecao supplies a code and a text from its Selecionado item. If nothing is
        /// selected, or either field is null, the empty string is used instead. For example, a
        /// Selecao with Selecionado null still builds a template with Codigo "" and Valor "", and
        /// that template replaces any earlier one.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemCashbackCreditado(Tipos.Tipo modeloMensagemCashbackCreditado)
        {
            var valor = modeloMensagemCashbackCreditado as Tipos.Selecao;
            if (valor is null)
                return this;
            ModeloMensagemCashbackCreditado = new Saidas.ModeloMensagemCashbackCreditado(valor.Selecionado ?.Codigo ?? string.Empty, valor.Selecionado ?.Valor ?? string.Empty);
            return this;
        }

        /// <summary>
        /// This follows the same Selecao rule as the cashback-credited template, so an empty
        /// selection overwrites a template set earlier.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemCashbackAVencer(Tipos.Tipo modeloMensagemCashbackAVencer)
        {
            var valor = modeloMensagemCashbackAVencer as Tipos.Selecao;
            if (valor is null)
                return this;
            ModeloMensagemCashbackAVencer = new Saidas.ModeloMensagemCashbackAVencer(valor.Selecionado ?.Codigo ?? string.Empty, valor.Selecionado ?.Valor ?? string.Empty);
            return this;
        }

        /// <summary>
        /// An empty selection here likewise produces a template with two empty strings rather than
        /// leaving the property untouched.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemCashbackSaldoParado(Tipos.Tipo modeloMensagemCashbackSaldoParado)
        {
            var valor = modeloMensagemCashbackSaldoParado as Tipos.Selecao;
            if (valor is null)
                return this;
            ModeloMensagemCashbackSaldoParado = new Saidas.ModeloMensagemCashbackSaldoParado(valor.Selecionado ?.Codigo ?? string.Empty, valor.Selecionado ?.Valor ?? string.Empty);
            return this;
        }

        /// <summary>
        /// This is a boolean setter like the others: a non-Boleano argument is ignored, and the
        /// factory is returned either way.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSolicitarCompartilhamentoWhatsApp(Tipos.Tipo solicitarCompartilhamentoWhatsApp)
        {
            var valor = solicitarCompartilhamentoWhatsApp as Tipos.Boleano;
            if (valor is null)
                return this;
            SolicitarCompartilhamentoWhatsApp = new Saidas.SolicitarCompartilhamentoWhatsApp(valor.Valor);
            return this;
        }
    }
}
