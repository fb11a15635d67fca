/*
 * Empty data contract that marks a saved USB configuration, which has no settings.
 */
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public  class XmlUsb:XmlTipoComunicacao
    {
        
    }
}
