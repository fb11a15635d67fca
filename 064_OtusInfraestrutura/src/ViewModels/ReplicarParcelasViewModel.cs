/*
 * Bindable holder for the number of months to replicate, stored through DevExpress
 * GetProperty/SetProperty so bound views receive change notifications.
 */
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.ViewModels
{
    public class ReplicarParcelasViewModel : BindableBase
    {
        public ReplicarParcelasViewModel(int dto)
        {
            MesesReplicar = dto;
        }


        public int MesesReplicar
        {
            get { return GetProperty(() => MesesReplicar); }
            set { SetProperty(() => MesesReplicar, value); }
        }

    }
}
