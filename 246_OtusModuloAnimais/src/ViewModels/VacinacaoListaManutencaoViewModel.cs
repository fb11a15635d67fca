/*
 * Shows an animal's vaccinations as a selectable list and turns the selected ones into one
 * auxiliary sales document (DavOs) through the outbound-movement service. SetarAnimal must run
 * before GerarDavOs, which reads the stored AnimalViewModel and navigation. GerarDavOs sends every
 * item of the selected records in a single call and stamps the returned number on those records.
 * It then rebuilds the rows, saves the animal with its updated vaccinations and opens the movement
 * list for the new document.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Linq.Expressions;

namespace Otus.Modulo.Animais.ViewModels
{
    public class VacinacaoListaManutencaoViewModel : ListaDetalheManutencaoBase<VacinacaoDto, VacinacaoFichaManutencaoViewModel>
    {
        /// <summary>
        /// Owner of the vaccinations; its Dto goes to both service calls and receives the refreshed
        /// list.
        /// </summary>
        private AnimalViewModel _animalViewModel;
        private NavigationBase _navigation;

        public VacinacaoListaManutencaoViewModel(IEnumerable<VacinacaoDto> dtos) : base(dtos)
        {
            SelecionarItemUtilizandoOMouseCommand = new DelegateCommand<object>(Selecionar, b => true);
            FaturarDocumentoAuxiliarCommand = new AsyncCommand(GerarDavOs, PodeGerarDavOs);
        }

        public void SetarAnimal(AnimalViewModel animalViewModel, NavigationBase navigationBase)
        {
            _animalViewModel = animalViewModel;
            _navigation = navigationBase;
        }

        private async Task GerarDavOs()
        {
            try
            {
                // Deferred query, evaluated again at each use, so it follows the current
                // Selecionado flags.
                var selecionados = Itens.Where(x => x.Selecionado);

                // The prompt appears only when none of the selected records has any item; any
                // answer but Yes leaves before a service call.
                if (!selecionados.Any(x => x.Itens.Any())
                    && DialogoFactory.MostrarDialogoSimNao("A lista possui registros sem itens, deseja continuar?") != MessageBoxResult.Yes)
                    return;

                var itens = Itens.Where(x => x.Selecionado).SelectMany(x => x.Itens);

                var davOs = await DadosSistema.GetService()
                                              .Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service =>
                                              service.GerarDavOsConsultaVacina(itens, _animalViewModel.Dto, DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia));

                // Each selected record gets the new number on the row and its DTO, then is
                // unselected, so the billing button hides after the refresh.
                foreach (var item in selecionados)
                {
                    item.DavOsGerado = davOs.Numero;
                    item.Dto.DavOsGerado = davOs.Numero;
                    item.Selecionado = false;
                }

                // The rows are projected again after Limpar, then the visibility property is
                // raised.
                Limpar();
                ProjectedAsViewModel();
                RaisePropertyChanged(() => FaturarDocumentosSelecionadosVisivel);

                // The animal carries the updated vaccination DTOs before it is saved.
                _animalViewModel.Dto.Vacinacoes = Dtos;

                //atualiza animal com as informações de davOs geradas
                var retorno = await DadosSistema.GetService().Canal<IAnimalModuleService, Task<AnimalDto>>(service
                => service.AtualizarAsync(_animalViewModel.Dto));

                // Keeps the local DTO's version equal to the one the service returned.
                _animalViewModel.Dto.Versao = retorno.Versao;

                var param = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { });
                param.AdicionarParametro("Identificador", davOs.Id);

                // Opens MovimentacaoSaidaListaView for the new document's Id; on return, Resolucao
                // is reset if present.
                _navigation.Navegar(param.View, result =>
                {
                    _navigation.Resolucao?.Reset();
                }, param.Parametros);
            }
            catch (Exception erro)
            {
                // Errors from any step above are shown to the user here.
                HelperException.ShowLastException(erro);
            }
        }

        private bool PodeGerarDavOs()
        {
            // Needs both the ManterDavOs right on MovimentacaoSaida and the PodeExecutarFuncao
            // check over the two administrator types.
            return DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDavOs>()
                   && DadosSistema.PodeExecutarFuncao(new[]
                                                      {
                                                          typeof(Administrador),
                                                          typeof(AdministradorIndustria)
                                                      });
        }

        public bool FaturarDocumentosSelecionadosVisivel
        {
            // True while at least one row is selected; with no rows it is false.
            get { return Itens.Any(x => x.Selecionado); }
        }

        private void Selecionar(Object obj)
        {
            // obj must be a VacinacaoFichaManutencaoViewModel, otherwise the cast throws.
            ItemSelecionado = (VacinacaoFichaManutencaoViewModel)obj;
            RaisePropertyChanged(() => FaturarDocumentosSelecionadosVisivel);
        }

        public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }
        public ICommand FaturarDocumentoAuxiliarCommand { get; set; }
    }
}
