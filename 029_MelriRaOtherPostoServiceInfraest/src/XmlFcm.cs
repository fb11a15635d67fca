/*
 * Stored form of an Fcm master; the base constructor takes the master's slaves and nothing else is
 * added.
 */
using System.Runtime.Serialization;
using MelriRa.Other.PostoService.Infraestrutura.Types;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public class XmlFcm:XmlMaster
    {
        public XmlFcm(Master master) : base(master)
        {
        }
    }
}
