/*
 * Boleano setting with a fixed label that says whether receipts print on a 40-column non-fiscal
 * printer.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class ImprimirRecibo40Colunas : Boleano
    {
        public ImprimirRecibo40Colunas(bool valor)
          : base(valor, "Imprimir recibo em impressora não fiscal (40 colunas)")
        { }

        public ImprimirRecibo40Colunas() { }
    }
}
