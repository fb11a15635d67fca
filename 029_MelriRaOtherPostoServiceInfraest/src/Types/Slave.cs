/*
 * Serializable slave holding its number, operating mode and pump list. Numero carries change
 * notification for binding, but it has no DataMember and is marked XmlIgnore, so only NumeroSlave
 * is persisted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    [DataContract]
    public class Slave:BindableBase
    {
        [DataMember]
          public List<Bomba> Bombas { get; set; } = new List<Bomba>();


        public Slave(int numeroSlave, ModoOperacaoBomba modoOperacaoBomba)
        {
            ModoOperacao = modoOperacaoBomba;
            NumeroSlave = numeroSlave;
            // Both numbers come from the same argument, and a later change to one does not update
            // the other.
            Numero = numeroSlave;
        }

        [DataMember]
        public ModoOperacaoBomba ModoOperacao { get; set; }
        [XmlIgnore]
        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }
        [DataMember]
        public int NumeroSlave { get; set; }
    }
}
