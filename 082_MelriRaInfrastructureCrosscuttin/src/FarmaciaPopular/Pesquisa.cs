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
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="PesquisaDTO")]
    public class Pesquisa {
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dataFim", IsNullable=true)]
        public Nullable <DateTime> DataFim { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dataInicio", IsNullable=true)]
        public Nullable <DateTime> DataInicio { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCnpj", IsNullable=true)]
        public string Cnpj { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCnpjMatriz", IsNullable=true)]
        public string CnpjMatriz { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="numeroPagina")]
        public int NumeroPagina { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="statusTransacao", IsNullable=true)]
        public string StatusTransacao { get; set; }

        public Pesquisa() { }
        public Pesquisa(Nullable<DateTime> dataFim, Nullable<DateTime> dataInicio, string cnpj, string cnpjMatriz, int numeroPagina, string statusTransacao)
        {
            DataFim = dataFim;
            DataInicio = dataInicio;
            Cnpj = cnpj;
            CnpjMatriz = cnpjMatriz;
            NumeroPagina = numeroPagina;
            StatusTransacao = statusTransacao;
        }
    }
}
