/*
 * Saves the "add driver" form for a manifest. It finds the driver tab in the form and asks the
 * user to confirm. On confirmation, it builds one driver from the tab's current name and CPF and
 * sends it to the manifest service. The service's result replaces the manifest, and its history
 * note is shown as a notification.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    #region Using

    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.ViewModels;
    
    #endregion

    public class IncluirCondutorFichaViewModel : FichaBasePersistir<ManifestoEletronicoDocumentoFiscalDto, IncluirCondutorViewModel>
    {
        private readonly IWService _service;
        private readonly INotificacao _notificacao;

        public IncluirCondutorFichaViewModel(IWService service, INotificacao notificacao) : base("Inclusão: Condutor")
        {
            _service = service;
            _notificacao = notificacao;
        }

        protected override async Task<ManifestoEletronicoDocumentoFiscalDto> Persistir(IFormularioEntity formulario)
        {
            // The form is expected to be the driver-inclusion form, whose single tab wraps an
            // IncluirCondutorViewModel.
            var form = formulario as IncluirCondutorFormulario;
            var viewModel = form.Abas.FirstOrDefault(a => a is IncluirCondutorAbaViewModel) as IncluirCondutorAbaViewModel;
            var incluirCondutorViewModel = viewModel.ViewModel as IncluirCondutorViewModel;
            var adicionarCondutor = DialogoFactory.MostrarDialogoSimNao("Deseja adicionar condutor ao MDFe?");

            // Any answer other than Yes returns the unchanged DTO and makes no service call.
            if (adicionarCondutor != MessageBoxResult.Yes)
            {
                return incluirCondutorViewModel.Dto;
            }

            // Only the current Nome and Cpf fields are sent, not the entries gathered in the
            // Condutores list.
            var condutor = incluirCondutorViewModel.ObterCondutorDto();
            var result = await _service.Canal<IManifestoEletronicoDocumentoFiscalModuleService, Task<ManifestoEletronicoDocumentoFiscalDto>>(
                service => service.AdicionarCondutor(incluirCondutorViewModel.Dto.Id, condutor));
            // The returned manifest carries a history entry, and its observation text is the
            // message shown to the user.
            _notificacao.MostrarNotificacao(result.Historico.Observacao);

            return result;
        }
    }
}
