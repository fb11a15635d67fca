/*
 * Extends BaseDb with an inclusion date, a TimeSpan version, an active flag and a description. All
 * four have public setters, so the parameterless constructor leaves them at their defaults
 * (DateTime.MinValue, zero, false, null) until they are assigned.
 */
using System;

namespace TalriBex.Database.Models
{
    public class BaseReadDb : BaseDb
    {
        public BaseReadDb() : base() { }

        public BaseReadDb(string objectId, int identificador, DateTime dataInclusao, TimeSpan versao, bool ativo, string descricao) : base(objectId, identificador) 
        {
            DataInclusao = dataInclusao;
            Ativo = ativo;
            Descricao = descricao;
            Versao = versao;
        }

        public DateTime DataInclusao { get; set; }
        public TimeSpan Versao { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
    }
}
