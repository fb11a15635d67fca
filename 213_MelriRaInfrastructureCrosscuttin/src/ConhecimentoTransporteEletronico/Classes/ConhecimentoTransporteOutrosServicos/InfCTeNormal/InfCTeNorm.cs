/*
 * Assembles the normal CT-e block from separately built parts: service, referenced documents,
 * insurance, modal, substitution and billing. Each part is attached through a chained Com method,
 * which stores the reference as given. XmlSerializer does not write a part left null, so a section
 * is skipped by not calling its method.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCteSubs;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class InfCTeNorm
    {
        [XmlElement(ElementName = "infServico")]
        public InfServico InformacaoServico { get; set; }

        /// <summary>
        /// Both lists are written as repeated infDocRef and seg elements directly under this block,
        /// one per item, with no wrapper. A null list writes none.
        /// </summary>
        [XmlElement(ElementName = "infDocRef")]
        public List<InfDocRef> InformacoesDocumentosReferenciados { get; set; }

        [XmlElement(ElementName = "seg")]
        public List<Seg> InformacoesSeguroCarga { get; set; }

        [XmlElement(ElementName = "infModal")]
        public InfModal InformacaoModal { get; set; }

        /// <summary>
        /// InfCteSub comes from the InfCteSubs namespace imported above.
        /// </summary>
        [XmlElement(ElementName = "infCteSub")]
        public InfCteSub InformacaoCteSubstituicao { get; set; }

        [XmlElement(ElementName = "cobr")]
        public Cobrancas.Cobr Cobranca { get; set; }

        public static InfCTeNorm Criar()
        {
            return new InfCTeNorm();
        }

        public InfCTeNorm ComInformacaoServico(InfServico informacaoServico)
        {
            this.InformacaoServico = informacaoServico;
            return this;
        }

        public InfCTeNorm ComInformacoesDocumentosReferenciados(List<InfDocRef> informacoesDocumentosReferenciados)
        {
            this.InformacoesDocumentosReferenciados = informacoesDocumentosReferenciados;
            return this;
        }

        public InfCTeNorm ComInformacoesSeguroCarga(List<Seg> informacoesSeguroCarga)
        {
            this.InformacoesSeguroCarga = informacoesSeguroCarga;
            return this;
        }

        public InfCTeNorm ComInformacaoModal(InfModal informacaoModal)
        {
            this.InformacaoModal = informacaoModal;
            return this;
        }

        public InfCTeNorm ComInformacaoCteSubstituicao(InfCteSub informacaoCteSubstituicao)
        {
            this.InformacaoCteSubstituicao = informacaoCteSubstituicao;
            return this;
        }

        public InfCTeNorm ComCobranca(Cobrancas.Cobr cobranca)
        {
            this.Cobranca = cobranca;
            return this;
        }
    }
}
