/*
 * Lists nutritional-information records through the generic active and inactive list base, and
 * adds a duplicate command. Duplicating asks the module service to copy the selected record and
 * clears the copy's id. It then opens the add view with the copy as a navigation parameter, and a
 * successful navigation switches the list state to adding. Any exception in that chain is shown to
 * the user instead of being thrown.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesNutricionais
{
    public class InformacaoNutricionalListaViewModel : ListaEntity<InformacaoNutricionalDto, InformacaoNutricionalViewModel, IInformacaoNutricionalModuleService, ProdutoServico>
    {
        public InformacaoNutricionalListaViewModel(ISessao sessao, IEntityAtivos<InformacaoNutricionalDto, IInformacaoNutricionalModuleService> ativos, IEntityInativos<InformacaoNutricionalDto, IInformacaoNutricionalModuleService> inativos) : base(sessao, "InformacaoNutricionalFichaAdicionarView", "InformacaoNutricionalFichaAtualizarView", ativos, inativos)
        {
          DuplicarCommand=new DelegateCommand(Duplicar);
        }

        /// <summary>
        /// Returns async void because it is the command's handler and nothing awaits it, so every
        /// exception has to be caught inside, as the catch block does.
        /// </summary>
        async protected void Duplicar()
        {
            try
            {
                // Needs a selected item. If Itens.Selecionado is null, the resulting exception
                // ends up in the catch block.
                var informacaoNutricionalViewModel = new InformacaoNutricionalViewModel(await DadosSistema.GetService().Canal<IInformacaoNutricionalModuleService, Task<InformacaoNutricionalDto>>(service => service.DuplicarInformacaoNutricional(Itens.Selecionado.Dto.Id)));
                informacaoNutricionalViewModel.Dto.LimparId();
                informacaoNutricionalViewModel.ProjectedAsViewModel();
                Navegar(ViewAdicionarFicha, navigationResult =>
                {
                    // Only a true result changes the list state, so a failed or cancelled
                    // navigation leaves it as it was.
                    if (navigationResult.Result == true)
                        Itens.Estado.AlterarAdicao();
                }, new NavigationParameters
                {
                    {
                        nameof(InformacaoNutricionalViewModel), informacaoNutricionalViewModel
                    }
                });

            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
          
        }

        public ICommand DuplicarCommand { get; set; }
    }
}
