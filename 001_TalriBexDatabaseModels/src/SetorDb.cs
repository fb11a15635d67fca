using System;

namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds nothing to BaseReadDb; both constructors only forward to it, so instances hold just the
    /// inherited fields.
    /// </summary>
    public class SetorDb : BaseReadDb
    {
        public SetorDb()
        {
        }

        public SetorDb(string objectId, int identificador, DateTime dataInclusao, TimeSpan versao, bool ativo, string descricao) : base(objectId, identificador, dataInclusao, versao, ativo, descricao)
        {
        }
    }
}
