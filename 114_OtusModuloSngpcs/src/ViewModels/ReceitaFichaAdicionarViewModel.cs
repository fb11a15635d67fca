/*
 * Add-record screen for ReceitaDto: binds ReceitaViewModel and ISngpcModuleService as
 * FichaBaseAdicionar type arguments and passes the injected IWService to the base.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class ReceitaFichaAdicionarViewModel : FichaBaseAdicionar<ReceitaDto, ReceitaViewModel, ISngpcModuleService>
    {
        public ReceitaFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
