/*
 * Base entity for the records stored in the RegistrosPafEcf collection. It wraps an
 * IRegistroPafEcf together with a movement date, a company reference and a type name, each
 * indexed. ChavePaf computes the hash once at construction, and ChavePafValida checks it again on
 * every read. Obter and ObterPafNfce return the wrapped record flagged with that validity.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.Options;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    [CollectionName("RegistrosPafEcf")]
    public class RegistroPafEcf : EntityBase, IHash, IEntityEmpresa
    {
        public RegistroPafEcf(IRegistroPafEcf registro, DateTime dataMovimento, ObjectId empresaReferencia
            , ObjectId id = default(ObjectId))
        {
            this.Id = id;
            this.Registro = registro;
            this.DataMovimento = dataMovimento;
            this.EmpresaReferencia = empresaReferencia;
            // Tipo holds the runtime class name of the wrapped record, not the interface name.
            this.Tipo = this.Registro.GetType().Name;
            // The hash is computed last, after every field that ChavePaf may read from this
            // instance has been assigned.
            this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;
        }

        /// <summary>
        /// This parameterless constructor leaves every property at its default and computes no
        /// hash.
        /// </summary>
        public RegistroPafEcf() { }

        [Index("Tipo")]
        public virtual string Tipo { get; protected set; }

        [Index("DataMovimento")]
        public virtual DateTime DataMovimento { get; protected set; }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual string Hash { get; protected set; }

        public virtual IRegistroPafEcf Registro { get; protected set; }

        /// <summary>
        /// The result is not cached: each access builds a new ChavePaf, so it reflects changes made
        /// after construction.
        /// </summary>
        public virtual bool ChavePafValida => new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).IsValid;

        public virtual IRegistro Obter() => this.Registro.SetarChaveValida(this.ChavePafValida);

        public virtual IRegistro ObterPafNfce()
        {
            var registroPafNfce = this.Registro.ObterRegistroPafNfce();
            // The wrapped record may return null, in which case setting the flag is skipped and
            // null is returned.
            registroPafNfce?.SetarChaveValida(this.ChavePafValida);
            return registroPafNfce;
        }
    }
}
