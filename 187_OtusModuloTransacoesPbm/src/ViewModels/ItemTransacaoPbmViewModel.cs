/*
 * Wraps one PBM transaction DTO as a list row that the user can tick or untick. SelecionarCommand
 * flips Selecionado. Any property change on the row is what the parent view model listens to when
 * it recomputes its total.
 */
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Windows.Input;

namespace Otus.Modulo.TransacoesPbm.ViewModels
{
    public class ItemTransacaoPbmViewModel : ViewModelDtoBase<TransacaoPbmDto>
    {
        public ItemTransacaoPbmViewModel(TransacaoPbmDto dto)
            : base(dto)
        {
            SelecionarCommand = new DelegateCommand(Selecionar);
            // Selecionado starts at the bool default of false, so this single toggle leaves every
            // new row selected.
            Selecionar();
        }

        private void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ICommand SelecionarCommand
        {
            get;
            set;
        }
    }
}
