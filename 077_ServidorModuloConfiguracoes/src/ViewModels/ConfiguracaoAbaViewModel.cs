/*
 * Two tab wrappers, each passing a fixed title, a subtitle and the hosted view model to
 * AbaAuxiliarViewModelBase. ConfiguracaoFormulario checks for the DadosRevendaAbaViewModel type
 * exactly to decide when to ask for the reseller password.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ConfiguracaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConfiguracaoAbaViewModel(IViewModelDtoBase viewModel) : base("CONFIGURAÇÃO", "Dados principais", viewModel)
        {
        }
    }

    public class DadosRevendaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DadosRevendaAbaViewModel(IViewModelDtoBase viewModel) : base("DADOS DA REVENDA", "Nome e contato...", viewModel)
        {
        }
    }
}
