/*
 * Module view model that passes the region manager, the consultas-produto region, the
 * "ConsultaProdutoFichaView" view name and a total-resolution setting to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class ConsultasProdutoViewModel : ModuloBase
    {
        public ConsultasProdutoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloConsultasProdutoRegion, "ConsultaProdutoFichaView", new ResolucaoTotalTrabalho())
        {

        }
    }
}
