using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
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
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="MedicamentoDTO")]
    public class Medicamento {

        /// <remarks />
        [SoapElementAttribute(ElementName="coCodigoBarra", IsNullable=true)]
        public string CodigoBarra { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="dsUnidApresentacao", IsNullable=true)]
        public string UnidadeApresentacao { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="inAutorizacaoEstorno", IsNullable=true)]
        public string AutorizacaoEstorno { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="inAutorizacaoMedicamento", IsNullable=true)]
        public string AutorizacaoMedicamento { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="qtAutorizada")]
        public double DoubleQuantidadeAutorizada
        {
            get { return Convert.ToDouble(QuantidadeAutorizada); }
            set { QuantidadeAutorizada = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal QuantidadeAutorizada { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="qtDevolvida")]
        public double DoubleQuantidadeDevolvida
        {
            get { return Convert.ToDouble(QuantidadeDevolvida); }
            set { QuantidadeDevolvida = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal QuantidadeDevolvida { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="qtEstornada")]
        public double DoubleQuantidadeEstornada
        {
            get { return Convert.ToDouble(QuantidadeEstornada); }
            set { QuantidadeEstornada = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal QuantidadeEstornada { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="qtPrescrita")]
        public double DoubleQuantidadePrescrita
        {
            get { return Convert.ToDouble(QuantidadePrescrita); }
            set { QuantidadePrescrita = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal QuantidadePrescrita { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="qtSolicitada")]
        public double DoubleQuantidadeSolicitada
        {
            get { return Convert.ToDouble(QuantidadeSolicitada); }
            set { QuantidadeSolicitada = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal QuantidadeSolicitada { get; set; }

        /// <remarks />
        [SoapElementAttribute(ElementName="statusTransacao", IsNullable=true)]
        public string StatusTransacao { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="vlPrecoSubsidiadoMS")]
        public double DoubleValorPrecoSubsidiadoMs
        {
            get { return Convert.ToDouble(ValorPrecoSubsidiadoMs); }
            set { ValorPrecoSubsidiadoMs = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal ValorPrecoSubsidiadoMs { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="vlPrecoSubsidiadoPaciente")]
        public double DoubleValorPrecoSubsidiadoPaciente
        {
            get { return Convert.ToDouble(ValorPrecoSubsidiadoPaciente); }
            set { ValorPrecoSubsidiadoPaciente = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal ValorPrecoSubsidiadoPaciente { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="vlPrecoSubsidiadoPacientePosEstorno")]
        public double DoubleValorPrecoSubsidiadoPacientePosEstorno
        {
            get { return Convert.ToDouble(ValorPrecoSubsidiadoPacientePosEstorno); }
            set { ValorPrecoSubsidiadoPacientePosEstorno = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal ValorPrecoSubsidiadoPacientePosEstorno { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="vlPrecoVenda")]
        public double DoubleValorPrecoVenda
        {
            get { return Convert.ToDouble(ValorPrecoVenda); }
            set { ValorPrecoVenda = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal ValorPrecoVenda { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="vlrSubsidiadoMSPosEstorno")]
        public double DoubleValorSubsidiadoMsPosEstorno
        {
            get { return Convert.ToDouble(ValorSubsidiadoMsPosEstorno); }
            set { ValorSubsidiadoMsPosEstorno = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal ValorSubsidiadoMsPosEstorno { get; set; }

        [BsonIgnore]
        /// <remarks />
        [SoapElementAttribute(ElementName="vlrTotalVendaPosEstorno")]
        public double DoubleValorTotalVendaPosEstorno
        {
            get { return Convert.ToDouble(ValorTotalVendaPosEstorno); }
            set { ValorTotalVendaPosEstorno = Convert.ToDecimal(value); }
        }

        [SoapIgnore]
        /// <remarks />
        public decimal ValorTotalVendaPosEstorno { get; set; }

        [SoapIgnore]
        /// <remarks />
        public decimal QuantidadeInformada
        {
            get;
            protected set;
        }

        [SoapIgnore]
        /// <remarks />
        public ObjectId ProdutoServicoEmpresaReferencia
        {
            get;
            protected set;
        }

        [SoapIgnore]
        public string Descricao
        {
            get;
            protected set;
        }

        [SoapIgnore]
        public decimal TotalPrecoVendaApresentacao
        {
            get
            {
                return QuantidadeInformada * ValorPrecoVenda;
            }
        }

        public Medicamento() { }
        public Medicamento(string codigoBarra, string descricao, string autorizacaoEstorno, string autorizacaoMedicamento, decimal quantidadeAutorizada, decimal quantidadeDevolvida, decimal quantidadeEstornada, decimal quantidadePrescrita, decimal quantidadeSolicitada, decimal quantidadeInformada,
            string statusTransacao, decimal valorPrecoSubsidiadoMs, decimal valorPrecoSubsidiadoPaciente, decimal valorPrecoSubsidiadoPacientePosEstorno, decimal valorPrecoVenda, decimal valorSubsidiadoMsPosEstorno, decimal valorTotalVendaPosEstorno, string produtoServicoEmpresaReferencia)
        {
            CodigoBarra = codigoBarra;
            Descricao = descricao;
            AutorizacaoEstorno = autorizacaoEstorno;
            AutorizacaoMedicamento = autorizacaoMedicamento;
            QuantidadeAutorizada = quantidadeAutorizada;
            QuantidadeDevolvida = quantidadeDevolvida;
            QuantidadeEstornada = quantidadeEstornada;
            QuantidadePrescrita = quantidadePrescrita;
            QuantidadeSolicitada = quantidadeSolicitada;
            QuantidadeInformada  = quantidadeInformada;
            StatusTransacao = statusTransacao;
            ValorPrecoSubsidiadoMs = valorPrecoSubsidiadoMs;
            ValorPrecoSubsidiadoPaciente = valorPrecoSubsidiadoPaciente;
            ValorPrecoSubsidiadoPacientePosEstorno = valorPrecoSubsidiadoPacientePosEstorno;
            ValorPrecoVenda = valorPrecoVenda;
            ValorSubsidiadoMsPosEstorno = valorSubsidiadoMsPosEstorno;
            ValorTotalVendaPosEstorno = valorTotalVendaPosEstorno;
            ProdutoServicoEmpresaReferencia = ObjectId.Parse(produtoServicoEmpresaReferencia);
        }
    }
}
