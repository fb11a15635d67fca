/*
 * A persisted record of each tank's starting volume for one company on one day, stored in the
 * VolumesInicial collection. The constructor cuts the date down to the day, which the date
 * specification depends on when it matches records. Projecting final volumes needs the tank list
 * set first through ComTanques, because that field is passed unchanged to each TanqueVolume's own
 * projection. Each contained TanqueVolume is updated in place, so the projection changes this
 * record's items directly.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    [CollectionName("VolumesInicial")]
    public class VolumeInicial : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// Not set by either constructor; stays null until ComTanques is called.
        /// </summary>
        private IEnumerable<Tanque> tanques;

        /// <summary>
        /// An id left at its default ObjectId is passed to the base as is.
        /// </summary>
        public VolumeInicial(DateTime data, ObjectId empresaReferencia, IEnumerable<TanqueVolume> tanquesVolume, ObjectId id = default(ObjectId)) : base(id)
        {
            Data = data.Date;
            EmpresaReferencia = empresaReferencia;
            TanquesVolume = tanquesVolume;
        }

        public virtual DateTime Data { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual IEnumerable<TanqueVolume> TanquesVolume { get; protected set; }

        public virtual void SetarId(ObjectId id)
        {
            Id = id;
        }

        public virtual void ProjetarVolumeFinal(IEnumerable<VolumeAbastecimento> volumes,
            List<TanqueVolumeEntrada> listaTanques)
        {
            // Projeta o novo volumeFinal para os tanques, calculando todos os abastecimentos já feitos
            foreach (var tanque in TanquesVolume)
            {
                // Each tank gets the same fueling totals, tank list and entry list, and skips the
                // work if it already has a positive final volume.
                tanque.ProjetarVolumeFinal(volumes, tanques, listaTanques);
            }
        }

        public virtual VolumeInicial ComTanques(IEnumerable<Tanque> tanques)
        {
            this.tanques = tanques;
            return this;
        }

        /// <summary>
        /// Stores the value as given, without cutting it to the day as the constructor does, and
        /// returns it.
        /// </summary>
        public virtual DateTime SetarData(DateTime data)
        {
            return Data = data;
        }

        public VolumeInicial()
        {
        }
    }
}
