/*
 * Tab header titled for DFe configuration, with a certificate and environment subtitle, shown over
 * the given view model.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels.NFe
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ConfiguracaoNFeAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConfiguracaoNFeAbaViewModel(IViewModelDtoBase viewModel)
            : base("CONFIGURAÇÃO DFe", "Certificado digital, ambiente", viewModel)
        {
        }
    }
}
