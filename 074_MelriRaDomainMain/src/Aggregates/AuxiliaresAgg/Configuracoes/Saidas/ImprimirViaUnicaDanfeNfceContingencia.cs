/*
 * Wraps a yes/no setting in the Tipos.Boleano base, giving it a fixed descriptive label when built
 * from a value.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirViaUnicaDanfeNfceContingencia : Tipos.Boleano
    {
        public ImprimirViaUnicaDanfeNfceContingencia(bool valor) : base(valor, "Imprimir via única do danfe - NFC-e emitida em contingência") { }
        public ImprimirViaUnicaDanfeNfceContingencia() : base()
        {
           
        }
    }
}
