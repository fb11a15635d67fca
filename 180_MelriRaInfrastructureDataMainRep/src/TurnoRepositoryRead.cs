/*
 * Reads Turno documents and fills each one with its user before returning it. Every read override
 * runs the base query and passes the result through Preencher, which fetches the referenced users
 * with one GetIn and hands them to Turno.Preencher for each item. Single-item reads return null
 * without any user lookup when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TurnoRepositoryRead : RepositoryRead<Turno>, ITurnoRepositoryRead
    {
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        public TurnoRepositoryRead(IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
        }
        
        public override IEnumerable<Turno> Find(ISpecification<Turno> specification)
        {
            var turnos = base.Find(specification);

            return Preencher(turnos);
        }

        /// <summary>
        /// Preencher is an iterator, so the user lookup runs only when the result is enumerated and
        /// again on every new enumeration; FirstOrDefault in the single-item reads forces it at
        /// once.
        /// </summary>
        private IEnumerable<Turno> Preencher(IEnumerable<Turno> turnos)
        {
            // One GetIn call for all turnos: three turnos give a single query over their three
            // UsuarioReferencia values.
            var usuarios = _usuarioRepositoryRead.GetIn(x => x.Id, turnos.Select(x => x.UsuarioReferencia));
            
            foreach (var turno in turnos)
            {
                yield return turno.Preencher(usuarios);
            }
        }

        public override async Task<IPage<Turno>> Find(ISpecification<Turno> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue,  SortType pSort = SortType.Ascending, Expression<Func<Turno, object>> pOrderBy = null)
        {
            var itens = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            // The page is rebuilt from the requested pagina and tamanho; only Lista comes from the
            // base result.
            return new Page<Turno>(pagina, tamanho, Preencher(itens.Lista));
        }
        public override Turno FindOne(ISpecification<Turno> specification)
        {
            var turno = base.FindOne(specification);
            
            return turno == null
                ? null
                : Preencher(new[] { turno }).FirstOrDefault();
        }
        public override Turno GetOneBy<TField>(Expression<Func<Turno, TField>> field, TField fieldData)
        {
            var turno = base.GetOneBy(field, fieldData);
            
            return turno == null
                ? null
                : Preencher(new[] { turno }).FirstOrDefault();
        }
        public override Turno GetById(ObjectId id)
        {
            var turno = base.GetById(id);
            
            return turno == null
                ? null
                : Preencher(new[] { turno }).FirstOrDefault();
        }
    }
}
