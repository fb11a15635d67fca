/*
 * Pairs a tank number, held in _id and exposed again as NumeroDoTanque, with a volume.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public class VolumeAbastecimento
    {
        public virtual string _id { get; set; }

        public virtual string NumeroDoTanque => _id;

        public virtual decimal Volume { get; set; }
    }
}
