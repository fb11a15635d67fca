/*
 * Serializable data contract that pairs a nozzle's number on the concentrator with its number in
 * the software. The parameterless constructor leaves both numbers at zero, and the two-argument
 * constructor takes the concentrator number first.
 */
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    [DataContract]
    public class Bico
    {
        public Bico()
        {

        }

        public Bico(int numeroNoConcentrador, int numeroNoSoftware)
        {
            NumeroNoSoftware = numeroNoSoftware;
            NumeroNoConcentrador = numeroNoConcentrador;
        }
        [DataMember]
        public int NumeroNoSoftware { get; set; }
        [DataMember]
        public int NumeroNoConcentrador { get; set; }
    }
}
