/*
 * Saves the station configuration. Gravar asks the view model in the form's first tab for an
 * updated configuration via Atualizar and passes it to IConfiguracaoService.Salvar. Load and
 * Unload do nothing, and Dispose disposes the form.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Other.PostoService.Infraestrutura;
using MelriRa.Other.PostoService.Modulo.Posto.Interfaces;
using System.Linq;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class PainelConfiguracao : IPainelPosto
    {
        private readonly IConfiguracaoService _configuracaoService;

        public PainelConfiguracao(ConfiguracaoFormulario configuracaoFormulario, IConfiguracaoService configuracaoService)
        {
            _configuracaoService = configuracaoService;
            Formulario = configuracaoFormulario;
        }
        public void Gravar()
        {
            // Requires Formulario to be a ConfiguracaoFormulario whose first tab holds a
            // ConfiguracaoViewModel; with no tabs, FirstOrDefault yields null and this line
            // throws.
            var configuracao = ((ConfiguracaoViewModel)((ConfiguracaoFormulario)Formulario).Abas.FirstOrDefault().ViewModel).Atualizar();
            _configuracaoService.Salvar(configuracao);
        }
        public IFormulario Formulario { get; protected set; }
        public void Load(){}
        public void Unload(){}

        public void Dispose()
        {
            Formulario.Dispose();
        }
    }
}
