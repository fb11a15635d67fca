/*
 * Wraps one MinisterioSaudeDto result as a row that can be checked or unchecked. SelecionarCommand
 * and the constructor both use the same toggle. MinisterioSaudeViewModel reads Selecionado to
 * compute its total and to pick the rows sent on for the receivable.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Nls;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.FarmaciasPopulares.Views;
namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class ItemMinisterioSaudeViewModel : ViewModelDtoBase<MinisterioSaudeDto>
    {
        public ItemMinisterioSaudeViewModel(MinisterioSaudeDto dto) : base(dto)
        {
            SelecionarCommand = new DelegateCommand(Selecionar);
            // Selecionado starts false, so this first toggle makes every new row start selected;
            // removing the call would make new rows start unselected.
            Selecionar();
        }
        private void Selecionar()
        {
            // Each call flips the flag, so the command toggles the row rather than setting it.
            Selecionado = !Selecionado;
        }
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }
        public ICommand SelecionarCommand { get; set; }
        /// <summary>
        /// Left empty because row state comes only from the wrapped dto and the toggle.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
