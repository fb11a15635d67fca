/*
 * The extra-information list screen, which adds a Duplicar command to the standard ListaEntity
 * behaviour. Duplicar asks the service for a copy of the selected item and projects it into a new
 * view model. It then opens that view model in the add view and, if navigation succeeds, switches
 * the list's state to adding.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using System;
using System.Windows.Input;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesExtras
{
    public class InformacaoExtraListaViewModel : ListaEntity<InformacaoExtraDto, InformacaoExtraViewModel, IInformacaoExtraModuleService, ProdutoServico>
    {
        public InformacaoExtraListaViewModel(ISessao sessao,
                                             IEntityAtivos<InformacaoExtraDto, IInformacaoExtraModuleService> ativos,
                                             IEntityInativos<InformacaoExtraDto, IInformacaoExtraModuleService> inativos)
            : base(sessao, "InformacaoExtraFichaAdicionarView", "InformacaoExtraFichaAtualizarView", ativos, inativos)
        {
            // Bound to Duplicar, which runs asynchronously and handles its own errors.
            DuplicarCommand = new DelegateCommand(Duplicar);
        }
        protected async void Duplicar()
        {
            try
            {
                // Uses the selected row's Id. The copy comes back from the service instead of
                // being cloned locally.
                InformacaoExtraDto dto = await DadosSistema.GetService().Canal((service) => service.DuplicarInformacaoExtra(Itens.Selecionado.Dto.Id));
                // LimparId is called on the returned DTO before it reaches the add view.
                dto.LimparId();

                InformacaoExtraViewModel viewModel = new InformacaoExtraViewModel(dto);
                viewModel.ProjectedAsViewModel();

                // The view model is passed under the key "InformacaoExtraViewModel", taken from
                // the type's name, so the add view has to read it by that same key.
                Navegar(ViewAdicionarFicha, AdicionarViewModelAposNavegar, new NavigationParameters
                {
                    {typeof(InformacaoExtraViewModel).Name, viewModel}
                });
            }
            catch (Exception exception)
            {
                // Because the method is async void, catching here keeps failures in the service
                // call or in navigation from escaping; they go to ShowLastException instead.
                exception.ShowLastException();
            }
        }

        private void AdicionarViewModelAposNavegar(NavigationResult navigationResult)
        {
            // A null Result counts as failure, so only an explicit true changes the list state.
            if (navigationResult.Result.HasValue && navigationResult.Result.Value)
            {
                Itens.Estado.AlterarAdicao();
            }
        }

        public ICommand DuplicarCommand { get; set; }
    }
}
