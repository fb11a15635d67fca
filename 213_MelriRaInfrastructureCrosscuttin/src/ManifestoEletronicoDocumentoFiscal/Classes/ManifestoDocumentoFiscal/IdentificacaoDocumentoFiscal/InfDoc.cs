/*
 * Wraps the list of unloading-municipality entries, serialized as repeated infMunDescarga elements
 * and set through Criar and ComInfMunDescarga.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    public class InfDoc
    {
        private InfDoc(List<InfMunDescarga> infmundescarga)
        {
            InfMunDescarga = infmundescarga;
        }

        protected InfDoc Build()
            => new InfDoc(InfMunDescarga);

        [XmlElement(ElementName = "infMunDescarga")] public List<InfMunDescarga> InfMunDescarga { get; set; }

        private InfDoc()
        {
        }
        public static InfDoc Criar()
            => new InfDoc();

        /// <summary>
        /// Stores the list by reference and returns a Build copy that shares the same list object
        /// with this instance.
        /// </summary>
        public InfDoc ComInfMunDescarga(List<InfMunDescarga> infmundescarga)
        {
            InfMunDescarga = infmundescarga;
            return Build();
        }
    }
}
