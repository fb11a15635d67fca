/*
 * Collects the company, date and tank volumes through chained setters and hands them with the
 * inherited Id to the VolumeInicial constructor. Fields never set reach the constructor at their
 * defaults: an empty ObjectId, DateTime.MinValue and a null tank list.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public class VolumeInicialBuilder : FactoryEntityBase<VolumeInicialBuilder>
    {
        private ObjectId empresaReferencia;
        private DateTime data;
        private IEnumerable<TanqueVolume> tanquesVolume;

        public virtual VolumeInicialBuilder SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual VolumeInicialBuilder SetarData(DateTime data)
        {
            this.data = data;
            return this;
        }

        public virtual VolumeInicialBuilder SetarTanquesVolume(IEnumerable<TanqueVolume> tanquesVolume)
        {
            this.tanquesVolume = tanquesVolume;
            return this;
        }

        public virtual VolumeInicial Build()
        {
            // The constructor cuts data to its date part, so a time of day set here is dropped.
            return new VolumeInicial(data, empresaReferencia, tanquesVolume, Id);
        }
    }
}
