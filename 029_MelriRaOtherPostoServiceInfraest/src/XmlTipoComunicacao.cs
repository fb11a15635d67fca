/*
 * Abstract root of the stored communication types. The KnownType list lets the data contract
 * serializer read and write each listed subclass wherever this base type is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    [KnownType(typeof(XmlTcpIp))]
    [KnownType(typeof(XmlSerial))]
    [KnownType(typeof(XmlUsb))]
    [KnownType(typeof(XmlMaster))]
    [KnownType(typeof(XmlFcm))]
    [KnownType(typeof(XmlIDcode))]
    [KnownType(typeof(XmlConfiguracaoNaoNecessaria))]
    public abstract class XmlTipoComunicacao
    {
    
    }
}
