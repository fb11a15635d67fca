/*
 * Wraps a selected UFDto as a bindable list item whose RemoverCommand calls the removal action the
 * owner passes in.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.IMendes
{
    public class UFSelecionadaViewModel : BindableBase
    {
        public UFDto UF
        {
            get { return GetProperty(() => UF); }
            set { SetProperty(() => UF, value); }
        }

        public UFSelecionadaViewModel(UFDto uf, Action<object> removerSelecionada)
        {
            UF = uf;
            // The command parameter reaches that action unchanged, so the owner decides which item
            // is removed.
            RemoverCommand = new DelegateCommand<object>(removerSelecionada);
        }

        public ICommand RemoverCommand { get; set; }
    }
}
