/*
 * Binds FichaBaseAdicionar to FeriadoDto, FeriadoViewModel and IFeriadoModuleService. All
 * behaviour comes from that base, and this class only forwards the injected IWService to it.
 */
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Feriados.ViewModels
{
    public class FeriadoFichaAdicionarViewModel :
        FichaBaseAdicionar<FeriadoDto, FeriadoViewModel, IFeriadoModuleService>
    {
        public FeriadoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
