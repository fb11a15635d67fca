/*
 * Yes/no setting for printing the outstanding balance after a sale, kept by Boleano with a fixed
 * label; the parameterless constructor gives false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirSaldoDevedorAposVenda : Boleano
    {
        public ImprimirSaldoDevedorAposVenda(bool valor)
            : base(valor, "Imprimir o saldo devedor após a venda")
        { }

        public ImprimirSaldoDevedorAposVenda()
            : this(false)
        { }
    }
}
