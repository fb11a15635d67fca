using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    /// <remarks />
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="EstornoDTO")]
    public class Estorno {
        /// <remarks />
        [SoapElementAttribute(ElementName="arrMedicamentoDTO", IsNullable=true)]
        public Medicamento[] Medicamentos { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="nuAutorizacao", IsNullable=true)]
        public string Autorizacao { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="nuCnpj", IsNullable=true)]
        public string Cnpj { get; set; }

        public Estorno() { }
        public Estorno(Medicamento[] medicamentos, string autorizacao, string cnpj)
        {
            Medicamentos = medicamentos.Select(x => { x.QuantidadeDevolvida = x.QuantidadeAutorizada; return x; }).ToArray();
            Autorizacao = autorizacao;
            Cnpj = cnpj;
        }
    }
}
