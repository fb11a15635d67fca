/*
 * Registers the module with its base class, which receives the region constant, the name of the
 * view to show, "GestaoCodigoIdentificadorOperacaoTransporteFichaView", and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte.ViewModels
{
    public class GestaoCodigosIdentificadoresOperacoesTransporteViewModel : ModuloBase
    {
        public GestaoCodigosIdentificadoresOperacoesTransporteViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGestaoCodigosIdentificadoresOperacoesTransporteRegion, "GestaoCodigoIdentificadorOperacaoTransporteFichaView", new ResolucaoBase())
        {
        }
    }
}
