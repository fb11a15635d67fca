/*
 * Wraps one authorized-person text as a bindable item whose RemoverCommand calls the removal
 * action supplied by the owner.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Fisicas
{
    public class PessoaAutorizadaViewModel : BindableBase
    {
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public PessoaAutorizadaViewModel(string descricao, Action<object> removerRedeSelecionada)
        {
            Descricao = descricao;
            // The command passes its parameter unchanged to the supplied action.
            RemoverCommand = new DelegateCommand<object>(removerRedeSelecionada);
        }

        public ICommand RemoverCommand { get; set; }
    }
}
