/*
 * A view model that adds nothing of its own: it hands the three services it receives to FichaBase
 * and closes that base's type parameter with Passo1ViewModel, so all behavior comes from the base.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Formularios;
using LordeTia.Infraestrutura.ViewModels;
using LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel;
using LordeTia.Modulos.Iniciais.ViewModels.PararViewModel;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels
{
    public class IniciaisViewModel : FichaBase<Passo1ViewModel>
    {
        public IniciaisViewModel(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
        }
    }
}
