/*
 * Second abstract code-and-description base, separate from Deficiencia, used by
 * OpcoesDeficienciaFactory.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public abstract class OpcoesDeficiencia
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
