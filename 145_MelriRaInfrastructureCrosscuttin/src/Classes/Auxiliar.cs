/*
 * Serializable data contract that carries its values as plain strings plus a string list and a
 * string-to-string map, with every member marked for DataContract serialization. No value is
 * checked or converted here, so callers must supply each field already formatted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    [DataContract]
    public class Auxiliar
    {
        [DataMember]
        public string NumeroFabricacao { get; set; }
        [DataMember]
        public string GrandeTotal { get; set; }
        [DataMember]
        public string NomeAplicativo { get; set; }
        [DataMember]
        public string VersaoAplicativo { get; set; }
        [DataMember]
        public string NumeroLaudo { get; set; }
        [DataMember]
        public string DataEmissaoLaudo { get; set; }
        [DataMember]
        public string Md5 { get; set; }
        [DataMember]
        public IEnumerable<string> Ecfs { get; set; }
        [DataMember]
        public IDictionary<string, string> TanquesBombasBicos { get; set; }
    }
}
