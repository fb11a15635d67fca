/*
 * List view model for objects. It wires the add and update form views by type name and adds an
 * "other information" command for privileged users. It refreshes the selected item's DTO through
 * the object service. On navigation it can run a search from text passed in. ListaReferencia
 * supplies Itens, Pesquisa, Navegar and _service, which these members use.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Modulo.Objetos.Views;
using Otus.Modulo.Objetos.Views.OutrasInformacoes;
using Otus.Modulo.Objetos.ViewModels.OutrasInformacoes;
using Prism.Regions;
using System.Windows.Input;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoListaViewModel : ListaReferencia<ObjetoDto, ObjetoViewModel, IObjetoModuleService, Objeto>
    {
        #region Construtor

        public ObjetoListaViewModel(ISessao sessao, IWService service, IEntityAtivos<ObjetoDto, IObjetoModuleService> ativos, IEntityInativos<ObjetoDto, IObjetoModuleService> inativos)
            : base(sessao, typeof(ObjetoFichaAdicionarView).Name, typeof(ObjetoFichaAtualizarView).Name, service, ativos, inativos)
        {
            // The command is enabled only while PodeObterOutrasInformacoes returns true; it calls
            // ObterOutrasInformacoes when executed.
            OutrasInformacoesCommand = new DelegateCommand(ObterOutrasInformacoes, PodeObterOutrasInformacoes);
        }

        #endregion Construtor

        #region Pesquisa

        /// <summary>
        /// Tooltip text for the search box, in Portuguese, explaining that several words can be
        /// combined.
        /// </summary>
        public string ToolTipPesquisa
        {
            get
            {
                return "Aqui você pode pesquisar por:\nQualquer palavra da descrição, serial, placa, chassi, campos personalizados, entre outros...\n\nVocê ainda pode fazer combinações de pesquisa, por exemplo:\nDigite 'qualquer palavra da descrição + placa' para retornar cadastros que combinem essas palavras";
            }
        }

        #endregion Pesquisa

        #region Outras Infomações

        private bool PodeObterOutrasInformacoes()
        {
            // Three conditions must all hold: the user's role is Administrador or
            // AdministradorIndustria, the user has the VisualizarOutrasInformacoes permission on
            // Objeto, and a valid item is selected. The null-conditional makes a missing Itens
            // count as false.
            return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                    DadosSistema.VerificarPermissao<Objeto, VisualizarOutrasInformacoes>() && Itens?.SelecionadoValido == true;
        }

        private void ObterOutrasInformacoes()
        {
            // An empty DTO is built here; the other-information view model gets it together with
            // the selected item's Dto.
            var outrasInformacoes = new ObjetoOutrasInformacoesDto { };

            // The view model travels under the key "ObjetosOutrasInformacoesViewModel", and the
            // navigation result is ignored.
            Navegar(typeof(ObjetosOutrasInformacoesFichaView).Name, navigationResult => { },
                    new NavigationParameters
                    {
                        {"ObjetosOutrasInformacoesViewModel", new ObjetosOutrasInformacoesViewModel(outrasInformacoes, Itens.Selecionado.Dto)}
                    });
        }

        #region Commands

        public ICommand OutrasInformacoesCommand { get; set; }

        #endregion Commands

        #endregion Outras Infomações

        /// <summary>
        /// Sends the selected item's DTO to AtualizarDtoAsync through the service channel and
        /// returns that task as the refreshed DTO.
        /// </summary>
        protected override System.Threading.Tasks.Task<ObjetoDto> ObterDtoItemSelecionado()
        {
            return _service.Canal<IObjetoModuleService, System.Threading.Tasks.Task<ObjetoDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
        }

        #region Commands Bind

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var informacaoPesquisa = navigationParameters["InformacaoPesquisa"] as string;

            // Without search text, navigation goes straight to the base handler.
            if (!string.IsNullOrEmpty(informacaoPesquisa))
            {
                var objetoDto = navigationParameters["ObjetoDto"] as ObjetoDto;
                // When an ObjetoDto also arrives, no search runs; the early return keeps the base
                // handler from being called twice.
                if (HelperObject.IsNotNull(objetoDto))
                {
                    base.OnParametroInformado(sender, navigationParameters);
                    return;
                }
                else
                {
                    // The text goes into the first search option before the search command runs,
                    // because the search reads it from there.
                    Pesquisa.Opcoes.First().Informacao = HelperString.ToStringEmptyWhenNull(informacaoPesquisa);

                    // Runs the search at once with the text just set.
                    Pesquisa.Contexto.PesquisarCommand.Execute(1);

                    // Afterwards the first option's text is cleared only when
                    // HelperString.IsObjectIdDefaultOrEmpty returns false for it; otherwise the
                    // text stays in the search box.
                    if (!HelperString.IsObjectIdDefaultOrEmpty(informacaoPesquisa))
                        Pesquisa.Opcoes.First().Informacao = string.Empty;
                }
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        #endregion Commands Bind
    }
}
