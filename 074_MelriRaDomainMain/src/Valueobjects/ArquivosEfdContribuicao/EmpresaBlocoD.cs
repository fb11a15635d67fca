/*
 * Value-type pair of a Cnpj string and a MongoDB ObjectId; assignment copies both fields.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Valueobjects.ArquivosEfdContribuicao
{
    public struct EmpresaBlocoD
    {
        public string Cnpj { get; set; }
        public ObjectId PessoaReferencia { get; set; }
    }
}
