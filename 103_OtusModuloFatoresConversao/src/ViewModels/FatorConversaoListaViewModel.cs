/*
 * List screen for conversion factors. The injected active and inactive option objects go to the
 * base, together with the names of the add and update views the module registers. The override
 * raises the page size when the navigation title mentions Produto/Fornecedor.
 */
using System.Windows.Controls;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.FatoresConversao.Views;
using Prism.Regions;
using ZenrizoFatorConversaoDto = MelriRa.Application.Main.Dto.Cadastros.FatoresConversao.FatorConversaoDto;
using Options = Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatorConversaoListaViewModel : ListaEntity<ZenrizoFatorConversaoDto, FatorConversaoViewModel, IFatorConversaoModuleService, FatorConversao>
    {
        public FatorConversaoListaViewModel(
            ISessao sessao,
            Options.IEntityAtivos<ZenrizoFatorConversaoDto, IFatorConversaoModuleService> ativos,
            Options.IEntityInativos<ZenrizoFatorConversaoDto, IFatorConversaoModuleService> inativos)
            : base(sessao, nameof(FatorConversaoFichaAdicionarView), nameof(FatorConversaoFichaAtualizarView), ativos, inativos)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The title must be a string containing the exact, case-sensitive substring; a missing
            // or non-string value, or any other title, leaves the paging as it was.
            if (navigationParameters["Titulo"] as string is { } titulo && titulo.Contains("Produto/Fornecedor"))
            {
                // For a title such as "Fatores - Produto/Fornecedor", the search context's paging
                // option is set to 100 records per page.
                Pesquisa.Contexto.To<Options.OpcaoPaginacao>().SetarRegistrosPorPagina(100);
            }

            // Runs in every case and after the page-size change, so the base still receives all
            // navigation parameters.
            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
