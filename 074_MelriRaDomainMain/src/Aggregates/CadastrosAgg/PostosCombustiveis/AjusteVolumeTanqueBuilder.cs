/*
 * Fluent builder that gathers a tank reference and a volume, then builds an AjusteVolumeTanque in
 * Criar; each setter returns the same instance, so calls chain in any order.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class AjusteVolumeTanqueBuilder
	{
        private ObjectId _tanqueReferencia;
        private decimal _volume;
        public virtual AjusteVolumeTanqueBuilder SetarTanqueReferencia(string tanqueReferencia)
        {
            // The string reference is converted to an ObjectId here, so Criar receives an already
            // parsed value.
            this._tanqueReferencia = HelperObjectId.TryParseReferencia(tanqueReferencia);
			return this;
        }

        public virtual AjusteVolumeTanqueBuilder SetarVolume(decimal volume)
        {
            this._volume = volume;
            return this;
        }

        /// <summary>
        /// Unset fields pass through at their defaults, and the builder keeps its state, so
        /// repeated calls build objects with equal values.
        /// </summary>
        public virtual AjusteVolumeTanque Criar()
        {
            return new AjusteVolumeTanque(this._tanqueReferencia, this._volume);
        }
    }
}
