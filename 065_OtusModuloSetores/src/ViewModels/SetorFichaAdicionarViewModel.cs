/*
 * Add-form view model for sectors; all its behavior comes from the generic base, closed over the
 * sector DTO, view model and module service contract.
 */
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Setores.ViewModels
{
    public class SetorFichaAdicionarViewModel : FichaAdicionarComConfirmacao<SetorDto, SetorViewModel, ISetorModuleService>
    {
        public SetorFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
