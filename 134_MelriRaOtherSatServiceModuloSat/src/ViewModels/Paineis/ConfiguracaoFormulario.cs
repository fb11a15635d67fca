/*
 * Form holding one tab, the configuration tab, which is added and projected through
 * Formulario.AdicionarProjetarAbas when the container builds this form.
 */
namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    public class ConfiguracaoFormulario : Formulario
    {
        public ConfiguracaoFormulario(ConfiguracaoAbaViewModel configuracaoAbaViewModel)
        {
            this.AdicionarProjetarAbas(configuracaoAbaViewModel);
        }
    }
}
