/*
 * Wraps one unit of measure as a numeric id plus the abbreviation and description taken from a
 * key/value pair's key and value.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceDfe.Objects.UnidadesMedidas
{
    public class UnidadeMedida
    {
        public UnidadeMedida(int id, KeyValuePair<string, string> relacaoUnidadeMedida)
        {
            Id = id;
            Sigla = relacaoUnidadeMedida.Key;
            Descricao = relacaoUnidadeMedida.Value;
        }

        public int Id { get; private set; }
        public string Sigla { get; private set; }
        public string Descricao { get; private set; }
    }
}
