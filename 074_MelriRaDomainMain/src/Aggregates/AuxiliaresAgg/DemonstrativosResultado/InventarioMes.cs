namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    /// <summary>
    /// One month of a product's annual inventory: the month's name and the product's price,
    /// quantity and total in that month's inventory.
    /// </summary>
    public class InventarioMes
    {
        public virtual string Mes { get; set; }
        public virtual decimal Preco { get; set; }
        public virtual decimal Quantidade { get; set; }
        public virtual decimal Total { get; set; }
    }
}
