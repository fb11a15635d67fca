/*
 * Interaction item holding a bool with a description; clearing it resets the value to false.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using XamlFilter.View;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoBoleano : ItemInteracaoBase<ItemInteracaoBoleano, bool>
    {
        #region Construtores

        public ItemInteracaoBoleano()
        {
        }

        public ItemInteracaoBoleano(string descricao, bool valor) : base(descricao, valor)
        {
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            // False is the empty, unchecked state for this item.
            Valor = false;
        }

        #endregion
    }
}
