/*
 * A group entity built on GrupoPersistencia that exposes its subgroups read-only and turns itself
 * into an e-commerce department.
 */
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    public class Grupo : GrupoPersistencia
    {
        private readonly IEnumerable<SubGrupo> _subGrupos;

        public virtual IEnumerable<SubGrupo> SubGrupos
        {
            get
            {
                return _subGrupos;
            }
        }

        public Grupo() { }

        /// <summary>
        /// The department takes this group's Id, as a string, for its system id and Descricao for
        /// its name.
        /// </summary>
        public virtual DepartamentoEcommerce ObterDepartamentoEcommerce()
        {
            return DepartamentoEcommerce.Criar().ComIdSistema(Id.ToString())
                .ComNome(Descricao);
        }
    }
}
