using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CustosIndiretos.Views;
using Prism.Regions;
using System;
using System.Windows.Input;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    /// <summary>
    /// ViewModel de navegação para o tela de apresentação da lista de custo indireto.
    /// </summary>
    public class CustoIndiretoListaViewModel : ListaReferencia<CustoIndiretoDto, CustoIndiretoViewModel, ICustoIndiretoModuleService, CustoIndireto>
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoListaViewModel"/>.
        /// </summary>
        /// <param name="service">Contrato de comunicação com a camada de aplicação.</param>
        /// <param name="sessao">Sessão do usuário que esta logado na estação.</param>
        /// <param name="ativos">Irá conter as ações deste grupo</param>
        /// <param name="inativos">Irá conter as ações deste grupo</param>

        public CustoIndiretoListaViewModel(
            IWService service,
            ISessao sessao,
            IEntityAtivos<CustoIndiretoDto, ICustoIndiretoModuleService> ativos,
            IEntityInativos<CustoIndiretoDto, ICustoIndiretoModuleService> inativos)
            : base(sessao, typeof(CustoIndiretoFichaAdicionarView).Name, typeof(CustoIndiretoFichaAtualizarView).Name, service, ativos, inativos)
        {
            // PodeDuplicar gates the command, so Duplicar runs only while a valid item is
            // selected.
            DuplicarCommand = new AsyncCommand(Duplicar, PodeDuplicar);
        }


        /// <summary>
        /// Retorna um valor que indica se o "Duplicar" pode ser executado.
        /// </summary>
        /// <remarks>
        /// Reflete apenas o status atual do "Duplicar" e não garante que o "Duplicar" seja realmente executado.
        /// </remarks>
        /// <returns>Verdadeiro se o Duplicar pode ser executado.</returns>
        private bool PodeDuplicar()
        {
            // Checks Itens for null first, because this can be queried before the list exists.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;
        }

        /// <summary>
        /// Obtém os detalhes do item selecionado e envia como argumento do ViewModel para a ficha de adição.
        /// </summary>
        private async System.Threading.Tasks.Task Duplicar()
        {
            try
            {

                // Fetches a fresh copy of the selected item from the service, so the duplicate
                // starts from the stored data and not from the row shown in the grid.
                var dtoSelecionado = await _service.Canal<ICustoIndiretoModuleService, System.Threading.Tasks.Task<CustoIndiretoDto>>(ModuleService => ModuleService.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));

                // An empty Id makes the add form treat this as a new record rather than an update
                // of the original.
                dtoSelecionado.Id = string.Empty;
                // The copy always takes today's date as its reference date, whatever the original
                // had.
                dtoSelecionado.DataReferencia = DateTime.Today;

                var viewModelSelecionado = new CustoIndiretoViewModel(dtoSelecionado);

                // Projects the DTO into the view model before navigation, so the add form opens
                // already filled in.
                viewModelSelecionado.ProjectedAsViewModel();

                // The view model travels under the key typeof(CustoIndiretoViewModel).Name, which
                // the add form must read with the same key.
                Navegar(ViewAdicionarFicha,
                navigationResult =>
                {
                    // Only a successful navigation switches the list into add mode; on failure the
                    // list state stays as it was.
                    if (navigationResult.Result == true)
                    {
                        Itens.Estado.AlterarAdicao();
                    }
                },
                new NavigationParameters
                {
                        { typeof(CustoIndiretoViewModel).Name, viewModelSelecionado }
                });
            }
            catch (Exception excecao)
            {
                // Any failure, whether in the service call or in navigation, is shown to the user
                // as a dialog and not rethrown.
                DialogoFactory.MostrarDialogoConfirma(excecao.Message);
            }
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// Obtém ou define uma interface ICommand que manipula o DuplicarCommand do ViewModel.
        /// </summary>
        public ICommand DuplicarCommand
        {
            get;
            set;
        }
        #endregion
    }
}
