/*
 * Base of the transport modes; each subclass returns a fixed code, display text and FNRH text.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public abstract class MeioTransporte
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
        public abstract string DescricaoFNRH { get; }
    }
}
