/*
 * Holds the screen for adding a message template. All of its behaviour comes from
 * FichaBaseAdicionar, closed over the template DTO, its field view model and the module service.
 * The constructor only forwards the injected service.
 */
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagemWhatsappModeloFichaAdicionarViewModel : FichaBaseAdicionar<MensagemWhatsappModeloDto, MensagemWhatsappViewModel, IMensagemWhatsappModeloModuleService>
    {
        public MensagemWhatsappModeloFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
