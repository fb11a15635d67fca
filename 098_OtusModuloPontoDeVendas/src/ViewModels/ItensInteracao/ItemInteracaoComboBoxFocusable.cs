using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Retorna instancia de ItemInteracao para construção de formulário prédefinido, para utilização em caixas de diálogo.
    /// </summary>
    public class ItemInteracaoComboBoxFocusable : ItemInteracaoBase<ItemInteracaoComboBoxFocusable, Lista<IItemInteracao>>
    {
        public ItemInteracaoComboBoxFocusable()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">Descrição/Título do item</param>
        /// <param name="valor">ComboBox ItemsSource</param>
        public ItemInteracaoComboBoxFocusable(string descricao, Lista<IItemInteracao> valor): base(descricao, valor)
        {
            // No null guard here, unlike the non-focusable variant; a list is required.
            valor.PosicionarNoPrimeiro();
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Valor must not be null; each option is cleared in turn.
            foreach (var item in Valor.Itens)
            {
                item.Limpar();
            }
        }
    }
}
