/*
 * Stored form of an IDcode master; the base constructor takes the master's slaves and nothing else
 * is added.
 */
using System.Runtime.Serialization;
using MelriRa.Other.PostoService.Infraestrutura.Types;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public class XmlIDcode:XmlMaster
    {
        public XmlIDcode(Master master) : base(master)
        {
        }
    }
}
