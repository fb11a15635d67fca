/*
 * Holds the screen for editing an existing message template. All of its behaviour comes from
 * FichaBaseAtualizar, closed over the same DTO, field view model and service types as the add
 * screen.
 */
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagemWhatsappModeloFichaAtualizarViewModel : FichaBaseAtualizar<MensagemWhatsappModeloDto, MensagemWhatsappViewModel, IMensagemWhatsappModeloModuleService>
    {
        public MensagemWhatsappModeloFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
