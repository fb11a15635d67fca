using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item com interação de lista de itens de mesa conta
    /// </summary>
    public class ItemInteracaoListaItemMesaConta : ItemInteracaoBase<ItemInteracaoListaItemMesaConta, Lista<ItemMesaConta>>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoListaItemMesaConta()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor da interação na lista de mesa conta</param>
        public ItemInteracaoListaItemMesaConta(string descricao, Lista<ItemMesaConta> valor) : base(descricao, valor)
        {
            // Space key toggles selection of the highlighted row; only wired when built through
            // this constructor.
            SpaceCommand = new DelegateCommand(Selecionar);
        }

        /// <summary>
        /// Seta seleção
        /// </summary>
        public void Selecionar()
        {
            // Nothing happens if no row is highlighted.
            if (Valor.ItemSelecionado.IsNotNull())
            {
                Valor.ItemSelecionado.Selecionar();
            }            
        }

        /// <summary>
        /// Altera a descrição
        /// </summary>
        /// <param name="descricao">descrição</param>
        public void AlterarDescricao(string descricao)
        {
            // Descricao has a plain setter that raises no notification, so the change is announced
            // by hand for the view to refresh.
            Descricao = descricao;
            RaisePropertyChanged(() => Descricao);
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Null-conditional because this list may be absent.
            Valor?.Limpar();
        }

        public ICommand SpaceCommand { get; set; }
    }
}
