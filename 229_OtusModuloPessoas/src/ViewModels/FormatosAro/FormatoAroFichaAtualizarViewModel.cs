/*
 * Update-record form view model for FormatoAro entries. It binds FormatoAroDto,
 * FormatoAroViewModel and IFormatoAroModuleService as the generic arguments and passes the
 * injected IWService straight to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.FormatosAro
{
    public class FormatoAroFichaAtualizarViewModel : FichaBaseAtualizar<FormatoAroDto, FormatoAroViewModel, IFormatoAroModuleService>

    {
        public FormatoAroFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
