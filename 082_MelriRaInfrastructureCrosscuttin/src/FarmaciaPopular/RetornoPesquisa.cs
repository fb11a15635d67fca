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
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="RetornoPesquisaDTO")]
    public class RetornoPesquisa {
        
        /// <remarks />
        [SoapElementAttribute(ElementName="arrItemPesquisaDTO", IsNullable=true)]
        public ItemPesquisa[] ItensPesquisa { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="codigoRetorno", IsNullable=true)]
        public string CodigoRetorno { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dataFim", IsNullable=true)]
        public Nullable <DateTime> DataFim { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="dataInicio", IsNullable=true)]
        public Nullable <DateTime> DataInicio { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="mensagemRetorno", IsNullable=true)]
        public string MensagemRetorno { get; set; }
        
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
        [SoapElementAttribute(ElementName="quantidadePaginas")]
        public int QuantidadePaginas { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="statusTransacao", IsNullable=true)]
        public string StatusTransacao { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="totalTransacoes")]
        public int TotalTransacoes { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="totalTransacoesPagina")]
        public int TotalTransacoesPagina { get; set; }

        public RetornoPesquisa() { }
        public RetornoPesquisa(ItemPesquisa[] itensPesquisa, string codigoRetorno, Nullable<DateTime> dataFim, Nullable<DateTime> dataInicio, string mensagemRetorno, string cnpj, string cnpjMatriz, int numeroPagina, int quantidadePaginas, string statusTransacao, int totalTransacoes, int totalTransacoesPagina)
        {
            ItensPesquisa = itensPesquisa;
            CodigoRetorno = codigoRetorno;
            DataFim = dataFim;
            DataInicio = dataInicio;
            MensagemRetorno = mensagemRetorno;
            Cnpj = cnpj;
            CnpjMatriz = cnpjMatriz;
            NumeroPagina = numeroPagina;
            QuantidadePaginas = quantidadePaginas;
            StatusTransacao = statusTransacao;
            TotalTransacoes = totalTransacoes;
            TotalTransacoesPagina = totalTransacoesPagina;
        }
    }
}
