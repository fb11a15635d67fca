using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Retorna instancia de ItemInteracao para construção de formulário prédefinido, para utilização em caixas de diálogo.
    /// </summary>
    public class ItemInteracaoComboBox : ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
    {
        public ItemInteracaoComboBox()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">Descrição/Título do item</param>
        /// <param name="valor">ComboBox ItemsSource</param>
        public ItemInteracaoComboBox(string descricao, Lista<IItemInteracao> valor): base(descricao, valor)
        {
            // Highlights the first option; a null list is allowed here.
            valor?.PosicionarNoPrimeiro();
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // A missing list makes clearing a no-op.
            if (Valor.IsNull())
                return;

            foreach (var item in Valor.Itens)
            {
                // Clears each option, not the selection itself.
                item.Limpar();
            }
        }
    }
}
