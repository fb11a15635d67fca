/*
 * Add-record form view model for e-mail templates: the generic base is closed over the template
 * DTO, its view model and its module service, and it receives the injected IWService.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EmailsModelo.ViewModels
{
    public class EmailModeloFichaAdicionarViewModel : FichaBaseAdicionar<EmailModeloDto, EmailModeloViewModel, IEmailModeloModuleService>
    {
        public EmailModeloFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
