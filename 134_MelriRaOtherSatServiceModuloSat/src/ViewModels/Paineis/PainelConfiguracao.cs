/*
 * Wraps the settings form as a panel. Gravar takes the first tab's view model, gets the new
 * configuration from it and saves it through IConfiguracaoService.
 */
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Other.SatService.Modulo.Sat.Interfaces;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{

    public class PainelConfiguracao : BindableBase, IPainelSat
    {
        private readonly IConfiguracaoService _configuracaoService;

        public PainelConfiguracao(ConfiguracaoFormulario configuracaoFormulario, IConfiguracaoService configuracaoService)
        {
            _configuracaoService = configuracaoService;
            Formulario = configuracaoFormulario;
        }

        public void Gravar()
        {
            // Assumes the form's first tab holds a ConfiguracaoViewModel. With no tabs, or with
            // another view model first, this line throws.
            var configuracao = ((ConfiguracaoViewModel)((ConfiguracaoFormulario)Formulario).Abas.FirstOrDefault().ViewModel).Atualizar();
            _configuracaoService.Salvar(configuracao);
        }

        public IFormulario Formulario { get; protected set; }

        public void Load()
        {
        }

        public void Unload()
        {
        }
    }

}
