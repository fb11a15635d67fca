/*
 * Holds one whole-number setting on the Inteiro base; since only a parameterless constructor
 * exists, no value can be supplied at construction.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class DiasFuturoGerenciamentoDiario : Inteiro
    {
        public DiasFuturoGerenciamentoDiario()
            : base()
        {
        }
    }
}
