/*
 * Value type holding a Cnpj string and a MongoDB ObjectId, copied on assignment.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public struct EmpresaBlocoC
    {
        public string Cnpj { get; set; }

        public ObjectId PessoaReferencia { get; set; }
    }
}
