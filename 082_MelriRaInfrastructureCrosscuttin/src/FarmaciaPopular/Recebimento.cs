using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    /// <remarks />
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="RecebimentoDTO")]
    public class Recebimento {
        
        /// <remarks />
        [SoapElementAttribute(ElementName="arrMedicamentoDTO", IsNullable=true)]
        public Medicamento[] Medicamentos { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuAutorizacao", IsNullable=true)]
        public string Autorizacao { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCupomFiscal", IsNullable=true)]
        public string CupomFiscal { get; set; }

        public Recebimento() { }
        public Recebimento(Medicamento[] medicamentos, string autorizacao, string cupomFiscal)
        {
            Medicamentos = medicamentos;
            Autorizacao = autorizacao;
            CupomFiscal = cupomFiscal;
        }
    }
}
