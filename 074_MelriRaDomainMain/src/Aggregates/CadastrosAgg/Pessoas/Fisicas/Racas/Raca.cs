/*
 * Abstract base for race options, each giving a fixed numeric code and description.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public abstract class Raca
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
