/*
 * Adds nothing to BaseReadDb; both constructors pass straight through, so an instance carries only
 * the inherited keys, date, version, flag and description.
 */
using System;

namespace TalriBex.Database.Models
{
    public class MarcaDb : BaseReadDb
    {
        public MarcaDb()
        {
        }

        public MarcaDb(string objectId, int identificador, DateTime dataInclusao, TimeSpan versao, bool ativo, string descricao) : base(objectId, identificador, dataInclusao, versao, ativo, descricao)
        {
        }
    }
}
