/*
 * Wraps one selected code-and-description item for binding, pairing it with a remove command that
 * passes the command parameter to an action supplied by the caller.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;


using MelriRa.Infrastructure.Crosscutting.Dto;


namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.IMendes
{
    public class CaracteristicaTributariaSelecionadaViewModel : BindableBase
    {
        public CodigoDescricaoDto CaracteristicaTributaria
        {
            get { return GetProperty(() => CaracteristicaTributaria); }
            // DevExpress's SetProperty stores the value and raises change notification for bound
            // views only when the value differs.
            set { SetProperty(() => CaracteristicaTributaria, value); }
        }

        public CaracteristicaTributariaSelecionadaViewModel(CodigoDescricaoDto caracteristicaTributaria, Action<object> removerSelecionada)
        {
            CaracteristicaTributaria = caracteristicaTributaria;
            // The view model does no removal itself; the supplied action receives the command
            // parameter and must find and remove this item.
            RemoverCommand = new DelegateCommand<object>(removerSelecionada);
        }

        public ICommand RemoverCommand { get; set; }
    }
}
