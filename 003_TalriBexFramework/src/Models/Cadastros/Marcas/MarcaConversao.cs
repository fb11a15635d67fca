/*
 * Holds a serializable brand record with an id, an active flag and a description. The description
 * is passed through the ToStringEmpty helper before it is stored.
 */
using TalriBex.Framework.Helpers;
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.Marcas
{
    [DataContract(Name = "marca")]
    public class MarcaConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; private set; }

        [DataMember(Name = "estado", Order = 2)]
        public bool Ativo { get; private set; }

        [DataMember(Name = "descricao", Order = 3)]
        public string Descricao { get; private set; }

        public void SetarMarca(int id, bool ativo, string descricao)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao.ToStringEmpty(); 
        }
    }
}
