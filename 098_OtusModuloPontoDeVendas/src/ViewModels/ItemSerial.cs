/*
 * Wraps one serial-numbered stock entry as an on/off selection. Selecting it sets Quantidade to 1
 * and clearing it sets 0, so list totals count selected serials.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

    public class ItemSerial : ItemBase
    {
        private readonly ItemEstoqueSerial _itemEstoqueSerial;

        public ItemSerial(ItemEstoqueSerial itemEstoqueSerial)
        {
            this._itemEstoqueSerial = itemEstoqueSerial;
            Codigo = itemEstoqueSerial.Codigo;
        }

        public bool Selecionado
        {
            get { return GetProperty<bool>(() => Selecionado); }
            set
            {
                // The callback runs when the value is set, keeping Quantidade in step with the
                // checkbox.
                SetProperty<bool>(() => Selecionado, value, () =>
                {
                    this.Quantidade = Selecionado ? 1 : 0;
                });
            }
        }

        public string Codigo { get; set; }

        public override IItemEstoque Obter()
        {
            // Always passes a quantity of 1, whatever Quantidade holds.
            return _itemEstoqueSerial.Criar(1);
        }
    }
}
