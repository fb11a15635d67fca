/*
 * One row in the selected-code list. It holds a bindable code and a remove command that forwards
 * to the owner's Action, which gets whatever parameter the view passes.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Input;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public class NcmSelecionadaViewModel : BindableBase
    {
        public ICommand RemoverCommand { get; set; }

        public string CodigoNcm { get => GetProperty(() => CodigoNcm); set => SetProperty(() => CodigoNcm, value); }

        public NcmSelecionadaViewModel(string codigoNcm, Action<object> removerSelecionada)
        {
            CodigoNcm = codigoNcm;
            RemoverCommand = new DelegateCommand<object>(removerSelecionada);
        }
    }
}
