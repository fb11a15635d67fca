/*
 * Base contract with an id and an active flag, serialized as cod and estado. Protected setters
 * leave assignment to derived classes.
 */
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros
{
    [DataContract(Name = "standard")]
    public class PadraoConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; protected set; }

        [DataMember(Name = "estado", Order = 2)]
        public bool Ativo { get; protected set; }
    }
}
