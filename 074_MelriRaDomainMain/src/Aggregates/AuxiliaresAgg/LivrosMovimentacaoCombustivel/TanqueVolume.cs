/*
 * Holds one tank's starting volume and a projected final volume for the fuel ledger. Criar returns
 * an empty instance, the Com methods fill it in place and return the same object for chaining, and
 * Build copies the three values into a new instance. ProjetarVolumeFinal computes the final volume
 * once, from the tank list, the per-tank fueling totals and the per-tank incoming volumes. Once
 * VolumeFinal holds a positive value, later projections keep it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Model.LivrosMovimentacaoCombustivel;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public class TanqueVolume
    {
        private TanqueVolume()
        {
        }

        private TanqueVolume(ObjectId tanqueReferencia, decimal volume, decimal volumeFinal)
        {
            TanqueReferencia = tanqueReferencia;
            Volume = volume;
            VolumeFinal = volumeFinal;
        }

        public virtual ObjectId TanqueReferencia { get; protected set; }

        public virtual decimal Volume { get; protected set; }

        public virtual decimal VolumeFinal { get; protected set; }

        public virtual TanqueVolume ComTanqueReferencia(string tanqueReferencia)
        {
            // ObjectId.Parse throws on text that is not a valid ObjectId.
            TanqueReferencia = ObjectId.Parse(tanqueReferencia);
            return this;
        }

        public virtual TanqueVolume ComVolume(decimal volume)
        {
            Volume = volume;
            return this;
        }

        public virtual TanqueVolume ComVolumeFinal(decimal volumeFinal)
        {
            VolumeFinal = volumeFinal;
            return this;
        }

        public static TanqueVolume Criar()
        {
            return new TanqueVolume();
        }

        public virtual TanqueVolume Build()
        {
            return new TanqueVolume(TanqueReferencia, Volume, VolumeFinal);
        }

        public virtual void ProjetarVolumeFinal(IEnumerable<VolumeAbastecimento> volumes,
            IEnumerable<Tanque> tanques, List<TanqueVolumeEntrada> listaTanques)
        {
            // Caso a propriedade ja possua um valor, a projecao não é feita novamente
            if (VolumeFinal > 0M)
            {
                return;
            }

            // The tank is matched by Id, and its Numero is then used to find the fueling total,
            // which is keyed by tank number.
            var tanque = tanques.FirstOrDefault(a => a.Id.Equals(TanqueReferencia));

            // With no fueling total for the tank, the fueled volume counts as zero.
            var volume = volumes.FirstOrDefault(x => x.NumeroDoTanque == tanque.Numero.ToString())?.Volume ?? 0M;

            var entrada = listaTanques.FirstOrDefault(a => a.IdTanque.Equals(tanque.Id.ToString()));

            // Prefers the volume with the conversion factor applied when it is positive, falls
            // back to the raw Volume, and uses 0 when the tank has no entry.
            var volumeTanqueEntrada = entrada?.VolumeAplicadoFatorConversao > 0 ? entrada.VolumeAplicadoFatorConversao : entrada?.Volume ?? 0;

            // Opening volume minus what was fueled net of what came in: Volume 1000, fueled 300,
            // entry 200 gives 1000 - (300 - 200) = 900.
            var volumeFinal = Volume - (volume - volumeTanqueEntrada);

            // A result of zero or less is not stored, so VolumeFinal keeps its earlier value and a
            // later call will project again.
            if (volumeFinal > 0)
            {
                VolumeFinal = volumeFinal;
            }
        }
    }
}
