using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://service.datasus.org/", TypeName = "ConfirmacaoRecebimentoDTO")]
    public class ConfirmacaoRecebimento
    {
        public ConfirmacaoRecebimento() { }

        public ConfirmacaoRecebimento(Medicamento[] medicamentos, string codigoRetorno, string cupomVinculado, string mensagemRetorno, string autorizacao, string statusRecebimento)
        {
            Medicamentos = medicamentos;
            CodigoRetorno = codigoRetorno;
            CupomVinculado = cupomVinculado;
            MensagemRetorno = mensagemRetorno;
            Autorizacao = autorizacao;
            StatusRecebimento = statusRecebimento;
        }
        [System.Xml.Serialization.SoapElementAttribute(ElementName = "arrMedicamentoDTO", IsNullable = true)]
        public Medicamento[] Medicamentos { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "codigoRetorno", IsNullable = true)]
        public string CodigoRetorno { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "cupomVinculado", IsNullable = true)]
        public string CupomVinculado { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "mensagemRetorno", IsNullable = true)]
        public string MensagemRetorno { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuAutorizacao", IsNullable = true)]
        public string Autorizacao { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "statusRecebimento", IsNullable = true)]
        public string StatusRecebimento { get; set; }

    }
}
