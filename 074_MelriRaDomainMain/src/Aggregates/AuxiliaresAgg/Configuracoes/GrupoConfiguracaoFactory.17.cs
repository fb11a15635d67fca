/*
 * Collects a group's configuration values through chained setter calls, turning each generic Tipo
 * input into its own typed configuration object held in a factory field. Each setter checks for
 * the one runtime subtype it expects. On a match it builds the object from that subtype's value.
 * On any other subtype, or on null, it leaves the field as it was, so a mismatched input is
 * dropped without an error. Every setter returns the same factory instance, so calls can be
 * chained in any order, and a later matching call for the same setting replaces the earlier
 * object.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Accepts only a Boleano, whose Valor becomes the flag; for example, passing a Texto here
        /// leaves _utilizarPainelPedidosPontoDeVenda unchanged.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarUtilizarPainelPedidosPontoDeVenda(Tipo utilizarPainelPedidosPontoDeVenda)
        {
            // The is test is false for null, so a null argument skips the cast and cannot throw
            // here.
            if (utilizarPainelPedidosPontoDeVenda is Boleano)
            {
                _utilizarPainelPedidosPontoDeVenda = new UtilizarPainelPedidosPontoDeVenda(((Boleano)utilizarPainelPedidosPontoDeVenda).Valor);
            }

            // Returning this lets a caller write factory.SetarA(x).SetarB(y) on one instance.
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarUtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao(Tipo utilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao)
        {
            if (utilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao is Boleano)
            {
                _utilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao = new UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao(((Boleano)utilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao).Valor);
            }

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarUtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao(Tipo utilizarFundoPreto)
        {
            if (utilizarFundoPreto is Boleano)
            {
                _utilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao = new UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao(((Boleano)utilizarFundoPreto).Valor);
            }

            return this;
        }

        /// <summary>
        /// Texto inputs hand over their value through Get() rather than Valor, unlike the Boleano
        /// setters above.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarEmailSngpcAnvisa(Tipo emailSngpcAnvisa)
        {
            if (emailSngpcAnvisa is Texto)
            {
                _emailSngpcAnvisa = new EmailSngpcAnvisa(((Texto)emailSngpcAnvisa).Get());
            }

            return this;
        }

        /// <summary>
        /// Requires the Senha subtype, so the same value passed as a plain Texto is ignored and the
        /// field keeps its previous object.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSenhaSngpcAnvisa(Tipo senhaSngpcAnvisa)
        {
            if (senhaSngpcAnvisa is Senha)
            {
                _senhaSngpcAnvisa = new SenhaSngpcAnvisa(((Senha)senhaSngpcAnvisa).Get());
            }

            return this;
        }

        /// <summary>
        /// Only a ComboBox is accepted; the value read by Get() is passed to SomAlertaNotificacao.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSomAlertaNotificacao(Tipo somAlertaNotificacao)
        {
            if (somAlertaNotificacao is ComboBox)
            {
                _somAlertaNotificacao = new SomAlertaNotificacao(((ComboBox)somAlertaNotificacao).Get());
            }

            return this;
        }

        /// <summary>
        /// Selecao inputs supply two parts, Selecionado and Nome, and both go into the
        /// configuration object.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarServicoPadraoHospedagem(Tipo servicoPadraoHospedagem)
        {
            if (servicoPadraoHospedagem is Selecao)
            {
                // Selecionado and Nome are read from the same cast instance, so the stored object
                // pairs values that came together in one input.
                _servicoPadraoHospedagem = new ServicoPadraoHospedagem(((Selecao)servicoPadraoHospedagem).Selecionado, ((Selecao)servicoPadraoHospedagem).Nome);
            }

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarServicoPadraoLocacao(Tipo servicoPadraoLocacao)
        {
            if (servicoPadraoLocacao is Selecao)
            {
                _servicoPadraoLocacao = new ServicoPadraoLocacao(((Selecao)servicoPadraoLocacao).Selecionado, ((Selecao)servicoPadraoLocacao).Nome);
            }

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarSequenciaHospedagem(Tipo sequenciaHospedagem)
        {
            if (sequenciaHospedagem is Selecao)
            {
                _sequenciaHospedagem = new SequenciaHospedagem(((Selecao)sequenciaHospedagem).Selecionado, ((Selecao)sequenciaHospedagem).Nome);
            }

            return this;
        }

        /// <summary>
        /// SetarLoginHunit, SetarSenhaHunit and SetarCodigoHotelHunit are independent: setting one
        /// neither requires nor changes the others, and each can be left unset.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarLoginHunit(Tipo loginHunit)
        {
            if (loginHunit is Texto)
            {
                _loginHunit = new LoginHunit(((Texto)loginHunit).Get());
            }

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarSenhaHunit(Tipo senhaHunit)
        {
            if (senhaHunit is Senha)
            {
                _senhaHunit = new SenhaHunit(((Senha)senhaHunit).Get());
            }

            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarCodigoHotelHunit(Tipo codigoHotelHunit)
        {
            if (codigoHotelHunit is Texto)
            {
                _codigoHotelHunit = new CodigoHotelHunit(((Texto)codigoHotelHunit).Get());
            }

            return this;
        }

        /// <summary>
        /// The parameter name differs from the field it fills; a Senha argument is stored in
        /// _senhaControleFechaduras.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSenhaControleFechaduras(Tipo senhaHotelSagaSystem)
        {
            if (senhaHotelSagaSystem is Senha)
            {
                _senhaControleFechaduras = new SenhaControleFechaduras(((Senha)senhaHotelSagaSystem).Get());
            }

            return this;
        }

        /// <summary>
        /// Unlike the Selecao-based defaults above, this setter expects a Texto, so passing a
        /// Selecao here is ignored.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSituacaoPadraoMapaQuartos(Tipo situacaoPadraoMapaQuartos)
        {
            if (situacaoPadraoMapaQuartos is Texto)
            {
                _situacaoPadraoMapaQuartos = new SituacaoPadraoMapaQuartos(((Texto)situacaoPadraoMapaQuartos).Get());
            }

            return this;
        }

        /// <summary>
        /// Uses the same two-part Selecao handling as SetarServicoPadraoHospedagem and
        /// SetarSequenciaHospedagem.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaTotemAutoatendimento(Tipo sequenciaTotemAutoatendimento)
        {
            if (sequenciaTotemAutoatendimento is Selecao)
            {
                _sequenciaTotemAutoatendimento = new SequenciaTotemAutoatendimento(((Selecao)sequenciaTotemAutoatendimento).Selecionado, ((Selecao)sequenciaTotemAutoatendimento).Nome);
            }

            return this;
        }

        /// <summary>
        /// Requires an Inteiro; the number from Get() goes to NumeroMinimoSenha with no range check
        /// in this method, so zero or a negative value reaches the constructor unchanged.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroMinimoSenha(Tipo numeroMinimoSenha)
        {
            if (numeroMinimoSenha is Inteiro)
            {
                _numeroMinimoSenha = new NumeroMinimoSenha(((Inteiro)numeroMinimoSenha).Get());
            }

            return this;
        }

        /// <summary>
        /// This flag sits beside the count set by SetarDiasAtrasoGerenciamentoDiario, but each
        /// setter stores its own value and neither reads the other, so either may be set without
        /// the other.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMostrarDiasAtrasadosGerenciamentoDiario(Tipo mostrarDiasAtrasadosGerenciamentoDiario)
        {
            if (mostrarDiasAtrasadosGerenciamentoDiario is Boleano)
            {
                _mostrarDiasAtrasadosGerenciamentoDiario = new MostrarDiasAtrasadosGerenciamentoDiario(((Boleano)mostrarDiasAtrasadosGerenciamentoDiario).Valor);
            }

            return this;
        }

        /// <summary>
        /// Inteiro input whose Get() value becomes the count; any other subtype leaves the previous
        /// DiasAtrasoGerenciamentoDiario in place.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarDiasAtrasoGerenciamentoDiario(Tipo diasAtrasoGerenciamentoDiario)
        {
            if (diasAtrasoGerenciamentoDiario is Inteiro)
            {
                _diasAtrasoGerenciamentoDiario = new DiasAtrasoGerenciamentoDiario(((Inteiro)diasAtrasoGerenciamentoDiario).Get());
            }

            return this;
        }
    }
}
