/*
 * Pairs a tank's ObjectId reference with a decimal volume; the protected setters mean only
 * constructors or subclasses assign these values.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class AjusteVolumeTanque
    {
        public virtual ObjectId TanqueReferencia { get; protected set; }
        public virtual decimal Volume { get; protected set; }
		/// <summary>
		/// Leaves both properties at their type defaults.
		/// </summary>
		public AjusteVolumeTanque()
        {
            
        }
        public AjusteVolumeTanque(ObjectId tanqueReferencia, decimal volume)
        {
            this.TanqueReferencia = tanqueReferencia;
            this.Volume = volume;
        }
    }
}
