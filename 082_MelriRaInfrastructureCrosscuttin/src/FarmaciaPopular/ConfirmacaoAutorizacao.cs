using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://service.datasus.org/", TypeName = "ConfirmacaoAutorizacaoDTO")]
    public class ConfirmacaoAutorizacao
    {
        public ConfirmacaoAutorizacao() { }
        public ConfirmacaoAutorizacao(Medicamento[] medicamentos, string solicitacaoFarmacia, string descricaoMensagemErro, string autorizacaoSolicitacao, string nomePessoa, string autorizacao, string cupomFiscal, string statusConfirmacao)
        {
            Medicamentos = medicamentos;
            SolicitacaoFarmacia = solicitacaoFarmacia;
            DescricaoMensagemErro = descricaoMensagemErro;
            AutorizacaoSolicitacao = autorizacaoSolicitacao;
            NomePessoa = nomePessoa;
            Autorizacao = autorizacao;
            CupomFiscal = cupomFiscal;
            StatusConfirmacao = statusConfirmacao;
        }
        [System.Xml.Serialization.SoapElementAttribute(ElementName = "arrMedicamentoDTO", IsNullable = true)]
        public Medicamento[] Medicamentos { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "coSolicitacaoFarmacia", IsNullable = true)]
        public string SolicitacaoFarmacia { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "descMensagemErro", IsNullable = true)]
        public string DescricaoMensagemErro { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "inAutorizacaoSolicitacao", IsNullable = true)]
        public string AutorizacaoSolicitacao { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "noPessoa", IsNullable = true)]
        public string NomePessoa { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuAutorizacao", IsNullable = true)]
        public string Autorizacao { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuCupomFiscal", IsNullable = true)]
        public string CupomFiscal { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "statusConfirmacao", IsNullable = true)]
        public string StatusConfirmacao { get; set; }

    }
}
