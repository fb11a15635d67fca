/*
 * Module entry view model that only passes fixed settings to ModuloBase: the Prism region manager
 * it receives, the return module region from Regioes, DevolucaoListaView as the view name and a
 * fresh ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Devolucoes.Views;
using Prism.Regions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Messenger;
using MelriRa.Infrastructure.Crosscutting.Messenger.Messages;
using MelriRa.Infrastructure.Crosscutting.Prism.EventAggregator;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.View;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Base;
using Otus.Infraestrutura.ViewModels.Sessoes;
using Otus.Infraestrutura.Views.Base;
using Otus.Infraestrutura.Views.Base.Otus;
using Otus.Modulo.Devolucoes.Reports;
using Otus.Modulo.Devolucoes.Reports.Lista;

namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class DevolucoesViewModel : ModuloBase
    {
        /// <summary>
        /// The view name comes from nameof, so renaming DevolucaoListaView keeps this string in
        /// step; each instance gets its own ResolucaoBase.
        /// </summary>
        public DevolucoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloDevolucaoRegion, nameof(DevolucaoListaView), new ResolucaoBase())
        {
        }
    }
}
