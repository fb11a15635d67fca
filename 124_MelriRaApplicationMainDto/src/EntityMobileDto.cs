/*
 * Abstract base whose two members are both marked DataMember, so a DataContractSerializer writes
 * them.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto
{
    [DataContract]
    public abstract class EntityMobileDto
    {
        private string _id = string.Empty;

        /// <summary>
        /// Unlike EntityDto's Ativo, this flag starts as false.
        /// </summary>
        [DataMember]
        public bool Ativo { get; set; }

        [DataMember]
        public string Id
        {
            get => _id;
            set => _id = value;
        }
    }
}
