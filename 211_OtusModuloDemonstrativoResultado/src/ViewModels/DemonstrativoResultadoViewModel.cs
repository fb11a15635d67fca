/*
 * Host view model for the result statement module. It adds no behavior of its own and only passes
 * values to ModuloBase: the region manager, the module's region, the principal view as the
 * navigation target, and a new ResolucaoTotalTrabalho.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;

using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Relatorios;
using MelriRa.Application.Main.Dto.Relatorios.Dynamics;
using MelriRa.Application.Main.Dto.Relatorios.Parameters;
using MelriRa.Distributed.Wcf.Main;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using Otus.Modulo.DemonstrativoResultado.Views;
using Otus.Infraestrutura.ViewModels;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels
{
    public class DemonstrativoResultadoViewModel : ModuloBase
    {
        /// <summary>
        /// nameof gives the type name, which is the key RegisterTypeForNavigation uses by default,
        /// so this target matches the view registered in the module.
        /// </summary>
        public DemonstrativoResultadoViewModel(
            IRegionManager regionManager) : base(
                regionManager,
                Regioes.ModuloDemonstrativoResultadoRegion, 
                nameof(DemonstrativoResultadoPrincipalView), 
                new ResolucaoTotalTrabalho())
        {
        }
    }
}
