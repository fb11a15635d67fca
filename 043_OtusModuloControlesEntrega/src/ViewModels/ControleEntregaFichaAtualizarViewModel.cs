/*
 * The update form view model for delivery-control records. It adds no behaviour and only passes
 * the injected service to the generic update base, typed with the DTO, view model and service.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Dto;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class ControleEntregaFichaAtualizarViewModel : FichaBaseAtualizar<ControleEntregaDto, ControleEntregaViewModel, IControleEntregaModuleService>
    {
        public ControleEntregaFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
