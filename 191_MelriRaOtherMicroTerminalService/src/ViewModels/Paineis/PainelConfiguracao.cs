/*
 * Configuration panel that holds the configuration form. On Gravar it merges the server settings
 * with the terminal list into one configuration and saves it through the configuration service;
 * Load and Unload do nothing.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Other.MicroTerminalService.Infraestrutura;
    using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.Interfaces;

    public class PainelConfiguracao : IPainelMicroTerminal
    {
        public IFormulario Formulario { get; protected set; }

        private readonly IConfiguracaoService _configuracaoService;

        public PainelConfiguracao(ConfiguracaoFormulario configuracaoFormulario, IConfiguracaoService configuracaoService)
        {
            _configuracaoService = configuracaoService;
            Formulario = configuracaoFormulario;
        }

        public void Load()
        {
        }

        public void Unload()
        {
        }

        public void Gravar()
        {
            // The casts assume Formulario is still the ConfiguracaoFormulario passed to the
            // constructor. Atualizar also updates the startup task before the terminals are
            // appended.
            var configuracaoMicroTerminal = ((ConfiguracaoFormulario)Formulario).ConfiguracaoServidorViewModel.Atualizar()
                .ComTerminais(((ConfiguracaoFormulario)Formulario).TerminaisViewModel.Lista.Itens);
            _configuracaoService.Salvar<ConfiguracaoMicroTerminal>(configuracaoMicroTerminal);
        }
    }
}
