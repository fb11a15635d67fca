/*
 * Empty data contract that marks a saved configuration needing no settings.
 */
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public class XmlConfiguracaoNaoNecessaria: XmlTipoComunicacao
    {
    }
}
