/*
 * Add-record form for freight that ties the generic add-form base to the freight DTO, view model
 * and service contract, passing the injected service straight on.
 */
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Fretes.ViewModels
{
    public class FreteFichaAdicionarViewModel : FichaBaseAdicionar<FreteDto, FreteViewModel, IFreteModuleService>
    {
        public FreteFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
