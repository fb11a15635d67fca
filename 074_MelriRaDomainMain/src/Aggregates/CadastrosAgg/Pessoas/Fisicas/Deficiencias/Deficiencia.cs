/*
 * Abstract base whose subclasses each supply a fixed integer code and display text.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias
{
    public abstract class Deficiencia
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
