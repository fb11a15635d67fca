/*
 * Tab view model for the services section; it only passes a fixed title, the subtitle "Setor,
 * código atividade" and the wrapped view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Events;
using Prism.Regions;
using Otus.Infraestrutura.Interfaces.Events;
using Otus.Infraestrutura.Interfaces.Services;
using Prism.Commands;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Servicos
{
    public class ServicoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ServicoAbaViewModel(IViewModelDtoBase viewModel)
            : base(@"SERVIÇOS", @"Setor, código atividade", viewModel)
        {
        }
    }
}
