using System;

namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds nothing to BaseReadDb; both constructors only forward to it, so instances hold just the
    /// inherited fields.
    /// </summary>
    public class ProfissaoDb : BaseReadDb
    {
        public ProfissaoDb()
        {
        }

        public ProfissaoDb(string objectId, int identificador, DateTime dataInclusao, TimeSpan versao, bool ativo, string descricao) : base(objectId, identificador, dataInclusao, versao, ativo, descricao)
        {
        }
    }
}
