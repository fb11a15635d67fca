/*
 * Declares the turnstile-integration tab and passes its fixed title, subtitle and wrapped view
 * model to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class CatracaAbaViewModel : AbaAuxiliarViewModelBase
	{
        public CatracaAbaViewModel(IViewModelDtoBase viewModel) : base("INTEGRAÇÃO CATRACAS", "Caminho dos arquivos", viewModel) { }
    }
}
