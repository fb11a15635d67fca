/*
 * Serializable data contract holding one pump number and the list of its nozzles.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    [DataContract]
    public class Bomba
    {
        public Bomba()
        {
            Bicos = new List<Bico>();
        }
        /// <summary>
        /// Chains to the parameterless constructor, so Bicos is never left null when a number is
        /// given.
        /// </summary>
        public Bomba(int numero):this()
        {
            Numero =numero;
        }

        [DataMember]
        public int Numero { get; set; }

        [DataMember]
        public List<Bico> Bicos { get; set; }
    }
}
