/*
 * Abstract data contract that stores a master's slaves. The constructor assigns the Itens sequence
 * of the master's Slaves list as is, so master must not be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Other.PostoService.Infraestrutura.Types;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public  abstract class XmlMaster:XmlTipoComunicacao
    {
        public XmlMaster(Master master)
        {
            Slaves = master.Slaves.Itens;
        }

        [DataMember]
        public IEnumerable<Slave> Slaves { get; set; }
    }
}
