/*
 * Creates the view model for updating a gift voucher by closing FichaBaseAtualizar over the
 * voucher DTO, its view model and the module service contract. It only forwards the injected
 * IWService to the base.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ValesPresente.ViewModels
{        
    public class ValePresenteFichaAtualizarViewModel : FichaBaseAtualizar<ValePresenteDto, ValePresenteViewModel, IValePresenteModuleService>
    {
        public ValePresenteFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
