/*
 * Interaction item whose value is a WPF Button; building comes from the base class, and clearing
 * it changes nothing.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoButton : ItemInteracaoBase<ItemInteracaoButton, Button>
    {
        public ItemInteracaoButton()
        {
        }

        public ItemInteracaoButton(string descricao, Button valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
        }
    }
}
