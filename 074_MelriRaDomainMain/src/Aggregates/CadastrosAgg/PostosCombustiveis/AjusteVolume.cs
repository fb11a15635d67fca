/*
 * Holds a volume adjustment made for one company on a date by a named user, as a set of per-tank
 * adjustment entries stored in the AjustesVolume collection, with the company reference indexed
 * for lookups by company.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    [CollectionName("AjustesVolume")]
    public class AjusteVolume : EntityBase, IEntityEmpresa
    {
        public AjusteVolume() { }
        /// <summary>
        /// The id defaults to default(ObjectId) and goes to EntityBase, and none of the arguments
        /// is validated here, so the date, company and user name are stored exactly as given.
        /// </summary>
        public AjusteVolume(DateTime data, ObjectId empresaReferencia, IEnumerable<AjusteVolumeTanque> tanques, string nomeUsuario, ObjectId id = default) : base(id)
        {
            Data = data;
            EmpresaReferencia = empresaReferencia;
            NomeUsuario = nomeUsuario;

            var temp = tanques.ToListEmptyWhenNull();
            Tanques = temp;
        }

        public virtual DateTime Data { get; protected set; }

        /// <summary>
        /// referencia da empresa ao qual o ajuste pertence
        /// </summary>
        [Index]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual IEnumerable<AjusteVolumeTanque> Tanques { get; protected set; }
    }
}
