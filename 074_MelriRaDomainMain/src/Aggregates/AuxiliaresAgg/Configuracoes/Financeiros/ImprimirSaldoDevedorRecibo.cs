/*
 * Boleano setting with a fixed label that says whether the outstanding balance is printed on the
 * receipt.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class ImprimirSaldoDevedorRecibo : Boleano
    {
        public ImprimirSaldoDevedorRecibo(bool valor)
          : base(valor, "Imprimir saldo devedor no recibo")
        { }

        public ImprimirSaldoDevedorRecibo() { }
    }
}
