/*
 * An entity holding an integer counter and an ObjectId company reference. Both setters are
 * protected, so only the class and its subclasses can assign these values; other code can only
 * read them.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public class ContadorSenha : EntityBase, IEntityEmpresa
    {
        public virtual Int32 Contador { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }
    }
}
