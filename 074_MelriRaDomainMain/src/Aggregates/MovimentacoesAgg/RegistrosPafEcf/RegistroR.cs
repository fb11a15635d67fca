/*
 * A record kind indexed by NumeroFabricacao, whose Atualizar takes over the identity of an
 * existing record.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.ECF;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public class RegistroR : RegistroPafEcf
    {
        [Index("NumeroFabricacao")]
        public virtual string NumeroFabricacao { get; protected set; }

        public virtual RegistroR Atualizar(RegistroPafEcf registroPafEcf)
        {
            // Only the Id is taken over, and the hash and all other fields stay as they are. A
            // null argument throws.
            this.Id = registroPafEcf.Id;
            return this;
        }
    }
}
