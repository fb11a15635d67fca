/*
 * Selectable key/value entry. Key and Value are plain properties set by the constructor, while
 * IsSelecionado notifies bindings. Its change callback raises PropertyChanged for "IsSelecionado"
 * once more, so a real change gives two notifications and setting the same value gives none.
 */
using DevExpress.Mvvm;
namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class QuartoDisponivel : BindableBase
    {
        public QuartoDisponivel(string key, int value, bool selecionado)
        {
            Key = key;
            Value = value;
            IsSelecionado = selecionado;
        }

        public string Key { get; set; }

        public int Value { get; set; }

        public bool IsSelecionado
        {
            get { return GetProperty(() => IsSelecionado); }
            set { SetProperty(() => IsSelecionado, value, () => { RaisePropertyChanged("IsSelecionado"); }); }
        }

        public void SetarSelecionado(bool selecionado)
        {
            IsSelecionado = selecionado;
        }
    }
}
