using System;

namespace TalriBex.Database.Models
{
    /// <summary>
    /// Extends BaseReadDb with a Sigla abbreviation.
    /// </summary>
    public class UnidadeMedidaDb : BaseReadDb
    {
        public UnidadeMedidaDb() {}

        /// <summary>
        /// The version is always a zero TimeSpan and Ativo is always true, whatever the source
        /// holds.
        /// </summary>
        public UnidadeMedidaDb(string objectId, int identificador, DateTime datainclusao, string descricao, string sigla) : base(objectId, identificador, datainclusao, new TimeSpan(), true, descricao) 
        {
            Sigla = sigla;
        }

        public string Sigla { get; private set; }
    }
}
