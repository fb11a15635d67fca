/*
 * Boolean setting limiting listed lots to those still within their validity; the parameterless
 * constructor leaves Boleano's defaults.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MostrarSomenteLotesValidos : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano
    {
        public MostrarSomenteLotesValidos(bool valor) : base(valor, "Exibir apenas lotes dentro da validade")
        {
        }

        public MostrarSomenteLotesValidos()
        {
        }
    }
}
