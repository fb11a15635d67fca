/*
 * List screen for FormatoAro records, fed by separate sources of active and inactive entries. It
 * names FormatoAroFichaAdicionarView and FormatoAroFichaAtualizarView as the add and update
 * navigation targets. It also exposes a command that opens the selected record's image in its own
 * view.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Pessoas.ViewModels.Imagens;
using Otus.Modulo.Pessoas.Views.FormatosAro;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels.FormatosAro
{
    public class FormatoAroListaViewModel : ListaSelecaoReferencia<FormatoAroDto, FormatoAroViewModel, IFormatoAroModuleService, FormatoAro>
    {
        public FormatoAroListaViewModel(IWService service, ISessao sessao,
            IEntityAtivos<FormatoAroDto, IFormatoAroModuleService> ativos, IEntityInativos<FormatoAroDto, IFormatoAroModuleService> inativos)
            : base(sessao, nameof(FormatoAroFichaAdicionarView), nameof(FormatoAroFichaAtualizarView), service, ativos, inativos)
        {
            ExibirImagemCommand = new DelegateCommand(ExibirImagem);
        }

        public override bool PodeEditar()
        {
            // Editing is allowed only when the item collection exists and its current selection is
            // valid, so a null Itens yields false instead of throwing.
            return Itens != null && Itens.SelecionadoValido;
        }

        void ExibirImagem()
        {
            // Navigates to the image view by name. It passes a new FormatosAroImagemViewModel,
            // built from the selected item's DTO, under the key "FormatosAroImagemViewModel", and
            // the completion callback does nothing.
            Navegar("FormatosAroImagemFichaView", (navigationResult) => { },
                new NavigationParameters
                {
                    {
                        "FormatosAroImagemViewModel",
                        new FormatosAroImagemViewModel( Itens.Selecionado.Dto)
                    }
                });
        }

        public ICommand ExibirImagemCommand { get; set; }
    }
}
