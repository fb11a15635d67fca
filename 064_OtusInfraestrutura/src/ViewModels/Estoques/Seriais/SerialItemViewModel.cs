/*
 * Row view model for one serial in a selectable list. When projected, it copies its SerialDto's
 * code into the bindable Serial property, and it keeps a Selecionado flag that Selecionar toggles.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SerialItemViewModel : ViewModelDtoBase<SerialDto>, IViewModelSelecao, IViewModelTitulo
    {
        public SerialItemViewModel()
        {
        }

        public SerialItemViewModel(SerialDto serial) : base(serial)
        {
        }

        public string Serial
        {
            get { return GetProperty(() => Serial); }
            set { SetProperty(() => Serial, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Serial is a copy taken here; a later change to Model.Codigo does not show until the
            // item is projected again.
            Serial = Model.Codigo;
        }

        public string ToTituloLista()
        {
            return "Seriais";
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Each call flips the flag, so two calls leave it as it was.
            Selecionado = !Selecionado;
        }
    }
}
