using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://service.datasus.org/", TypeName = "ConfirmacaoDTO")]
    public class Confirmacao
    {
        public Confirmacao() { }

        public Confirmacao(string solicitacaoFarmacia, string autorizacao, string cupomFiscal)
        {
            SolicitacaoFarmacia = solicitacaoFarmacia;
            Autorizacao = autorizacao;
            CupomFiscal = cupomFiscal;
        }
        [System.Xml.Serialization.SoapElementAttribute(ElementName = "coSolicitacaoFarmacia", IsNullable = true)]
        public string SolicitacaoFarmacia { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "descMensagem", IsNullable = true)]
        public string DescricaoMensagem { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuAutorizacao", IsNullable = true)]
        public string Autorizacao { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuCupomFiscal", IsNullable = true)]
        public string CupomFiscal { get; set; }
    }
}
