/*
 * Shows an animal's consultations as a selectable list and turns the selected ones into one
 * auxiliary sales document (DavOs) through the outbound-movement service. SetarAnimal must run
 * before ProjectedAsViewModel or GerarDavOs, because both read the stored AnimalViewModel and
 * navigation. GerarDavOs sends every item of the selected records in a single call and stamps the
 * returned number on those records. It then rebuilds the rows, saves the animal with its updated
 * consultations and opens the movement list for the new document.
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
    public class ConsultaListaManutencaoViewModel : ListaDetalheManutencaoBase<ConsultaDto, ConsultaFichaManutencaoViewModel>
    {
        /// <summary>
        /// Owner of the consultations; its Dto goes to each row, to both service calls, and
        /// receives the refreshed list.
        /// </summary>
        private AnimalViewModel _animalViewModel;
        private NavigationBase _navigation;

        public ConsultaListaManutencaoViewModel(IEnumerable<ConsultaDto> dtos) : base(dtos)
        {
            // The row command can always run; it makes the clicked row current and refreshes the
            // billing button's visibility.
            SelecionarItemUtilizandoOMouseCommand = new DelegateCommand<object>(Selecionar, b => true);
            FaturarDocumentoAuxiliarCommand = new AsyncCommand(GerarDavOs, PodeGerarDavOs);
        }

        public void SetarAnimal(AnimalViewModel animalViewModel, NavigationBase navigation)
        {
            _animalViewModel = animalViewModel;
            _navigation = navigation;
        }

        private async Task GerarDavOs()
        {
            try
            {
                // Deferred query, evaluated again at each use, so it reflects the Selecionado
                // flags at that moment.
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

                // Each selected record gets the new number on both the row and its DTO, then is
                // unselected, so FaturarDocumentosSelecionadosVisivel turns false.
                foreach (var item in selecionados)
                {
                    item.DavOsGerado = davOs.Numero;
                    item.Dto.DavOsGerado = davOs.Numero;
                    item.Selecionado = false;
                }

                // After Limpar, ProjectedAsViewModel projects the rows again and hands each one
                // the animal DTO before the visibility property is raised.
                Limpar();
                ProjectedAsViewModel();
                RaisePropertyChanged(() => FaturarDocumentosSelecionadosVisivel);

                _animalViewModel.Dto.Consultas = Dtos;

                //atualiza animal com as informações de davOs geradas
                var retorno = await DadosSistema.GetService().Canal<IAnimalModuleService, Task<AnimalDto>>(service => service.AtualizarAsync(_animalViewModel.Dto));

                // Copies the version from the saved animal so the local DTO matches what the
                // service returned.
                _animalViewModel.Dto.Versao = retorno.Versao;

                var param = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { });
                param.AdicionarParametro("Identificador", davOs.Id);

                // Opens MovimentacaoSaidaListaView with Identificador set to the new document's
                // Id; when that view returns, Resolucao is reset if present.
                _navigation.Navegar(param.View, result =>
                {
                    _navigation.Resolucao?.Reset();
                }, param.Parametros);
            }
            catch (Exception erro)
            {
                // A failure in the prompt, either service call or the navigation ends here and is
                // shown to the user.
                HelperException.ShowLastException(erro);
            }
        }

        /// <summary>
        /// Needs both the ManterDavOs right on MovimentacaoSaida and the PodeExecutarFuncao check
        /// over the Administrador and AdministradorIndustria types.
        /// </summary>
        private bool PodeGerarDavOs()
        {
            return DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDavOs>()
                   && DadosSistema.PodeExecutarFuncao(new[]
                                                      {
                                                          typeof(Administrador),
                                                          typeof(AdministradorIndustria)
                                                      });
        }

        public bool FaturarDocumentosSelecionadosVisivel
        {
            get { return Itens.Any(x => x.Selecionado); }
        }

        /// <summary>
        /// The base projection comes first, so each row gets the animal DTO before its own
        /// projection.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            foreach (var viewModel in Itens)
            {
                viewModel.SetarAnimal(_animalViewModel.Dto);
                viewModel.ProjectedAsViewModel();
            }
        }

        private void Selecionar(Object obj)
        {
            ItemSelecionado = (ConsultaFichaManutencaoViewModel)obj;
            RaisePropertyChanged(() => FaturarDocumentosSelecionadosVisivel);
        }

        public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }
        public ICommand FaturarDocumentoAuxiliarCommand { get; set; }
    }
}
