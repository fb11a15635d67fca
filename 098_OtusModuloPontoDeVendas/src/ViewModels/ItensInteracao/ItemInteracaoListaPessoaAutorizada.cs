/*
 * Interaction item over a Lista of ItemPessoaAutorizada that exposes a SpaceCommand. Invoking the
 * command selects the list's currently highlighted entry, and clearing goes through the list's own
 * Limpar.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaPessoaAutorizada : ItemInteracaoBase<ItemInteracaoListaPessoaAutorizada, Lista<ItemPessoaAutorizada>>
    {
        #region Construtores

        public ItemInteracaoListaPessoaAutorizada() { }

        public ItemInteracaoListaPessoaAutorizada(string descricao, Lista<ItemPessoaAutorizada> valor) : base(descricao, valor)
        {
            // SpaceCommand is created only by this constructor; an item made with the
            // parameterless constructor leaves it null.
            SpaceCommand = new DevExpress.Mvvm.DelegateCommand(Selecionar);
        }

        #endregion

        #region Metodos Logicos

        public void Selecionar()
        {
            if (Valor.ItemSelecionado.IsNotNull())
                Valor.ItemSelecionado.Selecionar();
        }

        public override void Limpar()
        {
            Valor.Limpar();
        }

        public ICommand SpaceCommand { get; set; }

        #endregion
    }
}
