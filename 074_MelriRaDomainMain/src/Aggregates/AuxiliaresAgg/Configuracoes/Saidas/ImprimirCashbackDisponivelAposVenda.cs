/*
 * Boolean setting for printing the available cashback after a sale; the value constructor passes
 * the flag and its display label to Boleano.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirCashbackDisponivelAposVenda : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano
    {
        public ImprimirCashbackDisponivelAposVenda(bool valor) : base(valor, "Imprimir cashback disponível após a venda. (NFC-e, SAT, MF-e e Registro de venda)")
        {
        }

        public ImprimirCashbackDisponivelAposVenda()
        {
        }
    }
}
