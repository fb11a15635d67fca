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
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="ItemPesquisaDTO")]
    public class ItemPesquisa {
        
        /// <remarks />
        [SoapElementAttribute(ElementName="arrMedicamentoDTO", IsNullable=true)]
        public Medicamento[] Medicamentos { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="coSolicitacaoFarmacia", IsNullable=true)]
        public string SolicitacaoFarmacia { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dtAutorizacao", IsNullable=true)]
        public Nullable <DateTime> DataAutorizacao { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dtRecebimento", IsNullable=true)]
        public Nullable <DateTime> DataRecebimento { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dtSolicitacao", IsNullable=true)]
        public Nullable <DateTime> DataSolicitacao { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuAutorizacao", IsNullable=true)]
        public string Autorizacao { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCpf", IsNullable=true)]
        public string Cpf { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCrm", IsNullable=true)]
        public string Crm { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCupomFiscal", IsNullable=true)]
        public string CupomFiscal { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="sgUfCrm", IsNullable=true)]
        public string UfCrm { get; set; }

        public ItemPesquisa() { }
        public ItemPesquisa(Medicamento[] medicamentos, string solicitacaoFarmacia, Nullable<DateTime> dataAutorizacao, Nullable<DateTime> dataRecebimento, Nullable<DateTime> dataSolicitacao, string autorizacao, string cpf, string crm, string cupomFiscal, string ufCrm)
        {
            Medicamentos = medicamentos;
            SolicitacaoFarmacia = solicitacaoFarmacia;
            DataAutorizacao = dataAutorizacao;
            DataRecebimento = dataRecebimento;
            DataSolicitacao = dataSolicitacao;
            Autorizacao = autorizacao;
            Cpf = cpf;
            Crm = crm;
            CupomFiscal = cupomFiscal;
            UfCrm = ufCrm;
        }
    }
}
