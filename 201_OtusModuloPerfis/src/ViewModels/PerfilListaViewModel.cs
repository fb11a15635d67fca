/*
 * Profile list screen that adds a duplicate action to the shared active/inactive list behaviour
 * and can run a search from a navigation parameter. Duplicating fetches the selected profile again
 * through the service, prepares it as a copy and opens it in the add view. A successful return
 * from that view puts the list into add state.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Perfis.Views;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Perfis.ViewModels
{
    public class PerfilListaViewModel : ListaReferenciaHybrid<PerfilDto, PerfilViewModel, IPerfilModuleService, Perfil>
    {
        public PerfilListaViewModel(ISessao sessao, IWService service, IEntityAtivos<PerfilDto, IPerfilModuleService> ativos, IEntityInativos<PerfilDto, IPerfilModuleService> inativos)
            : base(sessao, typeof(PerfilFichaAdicionarView).Name, typeof(PerfilFichaAtualizarView).Name, service, ativos, inativos)
        {
            DuplicarCommand = new AsyncCommand(this.Duplicar, this.PodeDuplicar);
        }

        public ICommand DuplicarCommand { get; set; }

        /// <summary>
        /// The command is enabled only while the list exists and has a valid selection.
        /// </summary>
        private bool PodeDuplicar()
        {
            return (Itens != null && Itens.SelecionadoValido);
        }

        private async Task Duplicar()
        {
            var dto = Itens.Selecionado.Dto;

            // The copy is built from the profile fetched again through the service, not from the
            // list row.
            dto = await _service.Canal(service => service.AtualizarAsync(dto));

            dto.Duplicar();

            Navegar(typeof(PerfilFichaAdicionarView).Name,
                    DuplicarInformado,
                    new NavigationParameters().Add<PerfilViewModel>(dto));
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            var informacao = navigationParameters["InformacaoPesquisa"] as string;

            if (!string.IsNullOrEmpty(informacao))
            {
                if (informacao != HelperEnum.RetornarDescricao(TipoInformacaoPesquisa.Todos))
                {
                    Pesquisa.Contexto.Informacao = informacao;
                }
                Pesquisa.Contexto.PesquisarCommand.Execute(1);

                // The term is cleared after searching so it does not carry into later searches.
                Pesquisa.Contexto.Informacao = string.Empty;
            }
        }

        private void DuplicarInformado(NavigationResult navigationResult)
        {
            // Result is nullable, so only an explicit true switches the list to add state.
            if (navigationResult.Result == true)
            {
                Itens.Estado.AlterarAdicao();
            }
        }
    }
}
