/*
 * Base of the trip reasons; each subclass returns a fixed code, display text and FNRH text.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public abstract class MotivoViagem
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
        public abstract string DescricaoFNRH { get; }
    }
}
