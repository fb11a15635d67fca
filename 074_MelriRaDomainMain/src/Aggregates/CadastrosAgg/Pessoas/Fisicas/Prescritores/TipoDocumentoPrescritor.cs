/*
 * Contract for each prescriber document type: a numeric code that PrescritorFactory switches on, a
 * description and an acronym.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public abstract class TipoDocumentoPrescritor
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
        public abstract string Sigla { get; }
    }
}
