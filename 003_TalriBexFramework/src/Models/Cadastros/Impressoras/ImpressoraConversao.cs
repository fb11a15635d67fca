/*
 * Holds a serializable printer record, set in one call with its id, description, path and paper
 * feed.
 */
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.Impressoras
{
    [DataContract(Name = "printer")]
    public class ImpressoraConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; private set; }

        [DataMember(Name = "descricao", Order = 2)]
        public string Descricao { get; private set; }

        [DataMember(Name = "path", Order = 3)]
        public string Caminho { get; private set; }

        [DataMember(Name = "bandfeed", Order = 4)]
        public int AvancoPapel { get; private set; }

        public void SetarImpressora(int id, string descricao, string caminho, int avancoPapel)
        {
            Id = id;
            // Only null is replaced by the fallback texts; an empty string is stored as given. Id
            // and paper feed are copied unchanged.
            Descricao = descricao ?? "Não foi informada";
            Caminho = caminho ?? "Não informado";
            AvancoPapel = avancoPapel;
        }
    }
}
