using MelriRa.Infrastructure.Crosscutting.Function;
using MongoDB.Bson.Serialization.Attributes;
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
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="SolicitacaoDTO")]
    public class Solicitacao {
        
        /// <remarks />
        [SoapElementAttribute(ElementName="coSolicitacaoFarmacia", IsNullable=true)]
        public string Codigo { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCnpj", IsNullable=true)]
        public string EmpresaCnpj { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCrm", IsNullable=true)]
        public string PrescritorCrm { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="sgUfCrm", IsNullable=true)]
        public string PrescritorUf { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="nuCpf", IsNullable=true)]
        public string PacienteCpf { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dtEmissaoReceita", IsNullable=true)]
        public DateTime DataPrescricao { get; set; }

        [BsonIgnore]
        [SoapElementAttribute(ElementName="dnaEstacao", IsNullable=true)]
        public string DnaEstacao { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="arrMedicamentoDTO", IsNullable=true)]
        public Medicamento[] Medicamentos { get; set; }

        public Solicitacao() { }
        public Solicitacao(string codigo, string empresaCnpj, string prescritorCrm, string prescritorUf, string pacienteCpf, DateTime dataPrescricao, string dnaEstacao, Medicamento[] medicamentos)
        {
            Codigo = String.IsNullOrEmpty(codigo) ? Referencia.GerarSequencia(1).FirstOrDefault().ToString() : codigo;
            EmpresaCnpj = empresaCnpj;
            PrescritorCrm = prescritorCrm;
            PrescritorUf = prescritorUf;
            PacienteCpf = pacienteCpf;
            DataPrescricao = dataPrescricao;
            DnaEstacao = dnaEstacao;
            Medicamentos = medicamentos;
        }
    }
}
