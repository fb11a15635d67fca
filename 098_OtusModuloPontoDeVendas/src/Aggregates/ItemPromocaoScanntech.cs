/*
 * Holds a barcode and quantity pair, set in the constructor and still writable through public
 * setters.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ItemPromocaoScanntech
    {
        public ItemPromocaoScanntech(string codigoBarras, decimal quantidade)
        {
            CodigoBarras = codigoBarras;
            Quantidade = quantidade;
        }

        public string CodigoBarras { get; set; }
        public decimal Quantidade { get; set; }
    }
}
