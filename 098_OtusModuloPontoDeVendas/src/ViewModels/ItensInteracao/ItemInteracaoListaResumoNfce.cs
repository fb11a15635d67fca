using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;
using System.Windows.Input;
using XamlFilter.View;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaResumoNfce : ItemInteracaoBase<ItemInteracaoListaResumoNfce, Lista<ItemResumoNfce>>
    {
        #region Construtores

        public ItemInteracaoListaResumoNfce() { }

        public ItemInteracaoListaResumoNfce(string descricao, Lista<ItemResumoNfce> valor) : base(descricao, valor)
        {
            // The default is false, so this change fires the SetProperty callback SelecionarTodos
            // and marks every entry already in valor as selected.
            TodosSelecionados = true;

            SpaceCommand = new DelegateCommand(Selecionar);
        }

        #endregion

        #region Metodos Logicos

        public void Selecionar()
        {
            // Toggles the entry: selected becomes unselected and the reverse. With no highlighted
            // entry, nothing happens.
            if (Valor.ItemSelecionado.IsNotNull())
                Valor.ItemSelecionado.Selecionar(!Valor.ItemSelecionado.Selecionado);
        }

        #endregion

        #region Propriedades

        #region TodosSelecionados
        public bool TodosSelecionados
        {
            get { return GetProperty(() => TodosSelecionados); }
            set { SetProperty(() => TodosSelecionados, value, SelecionarTodos); }
        }

        private void SelecionarTodos()
        {
            foreach (var item in Valor.Itens)
            {
                item.Selecionado = TodosSelecionados;
            }
        }
        #endregion

        public ICommand SpaceCommand { get; set; }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            Valor.Limpar();
        }

        #endregion
    }
}
