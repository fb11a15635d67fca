/*
 * Module view model for the point of sale. It gives the region manager the point-of-sale region,
 * the PontoDeVendaView name and a large resolution; ModuloBase handles everything else.
 */
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Message;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using Otus.Modulo.PontoDeVendas.Views;
using Prism.Commands;
using Prism.Regions;
using System.Reactive.Disposables;
using Otus.Infraestrutura.DelegateCommands;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using Otus.Infraestrutura.Views.AberturaDeCaixas;
using System.Reactive.Linq;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{   
    public class PontoDeVendasViewModel : ModuloBase
    {
        public PontoDeVendasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPontoDeVendasRegion, typeof(PontoDeVendaView).Name, new ResolucaoGrande())
        {

        }
    }
}
