/*
 * Update-record screen for ReceitaDto: binds ReceitaViewModel and ISngpcModuleService as
 * FichaBaseAtualizar type arguments and passes the injected IWService to the base.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class ReceitaFichaAtualizarViewModel : FichaBaseAtualizar<ReceitaDto, ReceitaViewModel, ISngpcModuleService>
    {
        public ReceitaFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
