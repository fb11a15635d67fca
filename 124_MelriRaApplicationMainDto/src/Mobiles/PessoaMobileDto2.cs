/*
 * Holds one person record exchanged with mobile clients. It carries identity documents, contact
 * data, a main address and a separate delivery address, credit figures, string references to
 * related records, e-mail lists and vehicles. Every string backing field starts as string.Empty
 * and every collection as an empty sequence, so a freshly constructed instance returns no nulls
 * until a caller assigns one. The setters store whatever they receive, null included, with no
 * checks or trimming. The members marked DataMember are the serialized payload; IsCliente and the
 * computed CpfCnpj carry no such attribute.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using NClone;
using NullGuard;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    /// <summary>
    /// Extends EntityMobileDto and adds only plain data members plus one computed property; there
    /// are no constructors or methods, so the field initializers below are the only defaults an
    /// instance gets.
    /// </summary>
    public class PessoaMobileDto2 : EntityMobileDto
    {
        /// <summary>
        /// Value-type members such as this flag and the int and decimal fields below have no
        /// explicit initializer, so they start at false or 0.
        /// </summary>
        [DataMember]
        public bool ReservadoSistema { get; set; }

        /// <summary>
        /// Stored as a plain int with no range check in this class, so any value, including 0 or a
        /// negative number, is accepted as is.
        /// </summary>
        [DataMember]
        public int DiaAcerto { get; set; }

        [DataMember]
        public int CodigoClassificacao { get; set; }

        [DataMember]
        public int CodigoIbgeMunicipio { get; set; }

        /// <summary>
        /// This property and every string property after it follow one pattern: a private backing
        /// field initialized to string.Empty and a setter that assigns the incoming value directly.
        /// Assigning null therefore replaces the empty default with null.
        /// </summary>
        [DataMember]
        public string Nome
        {
            get
            {
                return _Nome;
            }
            set
            {
                _Nome = value;
            }
        }
        /// <summary>
        /// Initialized here rather than in a constructor, so the empty-string default applies to
        /// every instance created with new.
        /// </summary>
        private string _Nome = string.Empty;

        [DataMember]
        public string Fantasia
        {
            get
            {
                return _Fantasia;
            }
            set
            {
                _Fantasia = value;
            }
        }
        private string _Fantasia = string.Empty;

        /// <summary>
        /// Read by CpfCnpj as the first choice, so a non-empty value here hides whatever Cnpj
        /// holds.
        /// </summary>
        [DataMember]
        public string Cpf 
        {
            get
            {
                return _Cpf;
            }
            set
            {
                _Cpf = value;
            }
        }
        private string _Cpf = string.Empty;

        [DataMember]
        public string Rg
        {
            get
            {
                return _Rg;
            }
            set
            {
                _Rg = value;
            }
        }
        private string _Rg = string.Empty;

        /// <summary>
        /// Used by CpfCnpj only when the Cpf side yields null, so a record that fills both fields
        /// exposes only Cpf through the combined property.
        /// </summary>
        [DataMember]
        public string Cnpj
        {
            get
            {
                return _Cnpj;
            }
            set
            {
                _Cnpj = value;
            }
        }
        private string _Cnpj = string.Empty;

        [DataMember]
        public string Responsavel
        {
            get
            {
                return _Responsavel;
            }
            set
            {
                _Responsavel = value;
            }
        }
        private string _Responsavel = string.Empty;

        [DataMember]
        public string Ie
        {
            get
            {
                return _Ie;
            }
            set
            {
                _Ie = value;
            }
        }
        private string _Ie = string.Empty;

        [DataMember]
        public string Email 
        {
            get
            {
                return _Email;
            }
            set
            {
                _Email = value;
            }
        }
        private string _Email = string.Empty;

        [DataMember]
        public string Telefone 
        {
            get
            {
                return _Telefone;
            }
            set
            {
                _Telefone = value;
            }
        }
        private string _Telefone = string.Empty;

        [DataMember]
        public string TelefoneWhatsApp
        {
            get
            {
                return _TelefoneWhatsApp;
            }
            set
            {
                _TelefoneWhatsApp = value;
            }
        }
        private string _TelefoneWhatsApp = string.Empty;

        [DataMember]
        public string Celular
        {
            get
            {
                return _Celular;
            }
            set
            {
                _Celular = value;
            }
        }
        private string _Celular = string.Empty;

        /// <summary>
        /// The main address runs from Cep through Pais, alongside CodigoIbgeMunicipio above. It has
        /// a parallel delivery set further down, and nothing in this class copies values from one
        /// set to the other.
        /// </summary>
        [DataMember]
        public string Cep
        {
            get
            {
                return _Cep;
            }
            set
            {
                _Cep = value;
            }
        }
        private string _Cep = string.Empty;

        [DataMember]
        public string Logradouro
        {
            get
            {
                return _Logradouro;
            }
            set
            {
                _Logradouro = value;
            }
        }
        private string _Logradouro = string.Empty;

        [DataMember]
        public string Complemento
        {
            get
            {
                return _Complemento;
            }
            set
            {
                _Complemento = value;
            }
        }
        private string _Complemento = string.Empty;

        [DataMember]
        public string Numero
        {
            get
            {
                return _Numero;
            }
            set
            {
                _Numero = value;
            }
        }
        private string _Numero = string.Empty;

        [DataMember]
        public string Bairro
        {
            get
            {
                return _Bairro;
            }
            set
            {
                _Bairro = value;
            }
        }
        private string _Bairro = string.Empty;

        [DataMember]
        public string Municipio
        {
            get
            {
                return _Municipio;
            }
            set
            {
                _Municipio = value;
            }
        }
        private string _Municipio = string.Empty;

        [DataMember]
        public string Uf
        {
            get
            {
                return _Uf;
            }
            set
            {
                _Uf = value;
            }
        }
        private string _Uf = string.Empty;

        [DataMember]
        public string Pais
        {
            get
            {
                return _Pais;
            }
            set
            {
                _Pais = value;
            }
        }
        private string _Pais = string.Empty;

        /// <summary>
        /// Related records are referenced by strings here and in the other Referencia members, not
        /// by nested objects, so an empty string is the default when no reference is set.
        /// </summary>
        [DataMember]
        public string VendedorReferencia
        {
            get
            {
                return _VendedorReferencia;
            }
            set
            {
                _VendedorReferencia = value;
            }
        }
        private string _VendedorReferencia = string.Empty;

        [DataMember]
        public string TabelaPrecoReferencia
        {
            get
            {
                return _TabelaPrecoReferencia;
            }
            set
            {
                _TabelaPrecoReferencia = value;
            }
        }
        private string _TabelaPrecoReferencia = string.Empty;

        /// <summary>
        /// LimiteCredito, ValorAtraso, PercentualComissao and SaldoLimiteCredito are independent
        /// decimals; no relation between the limit and its balance is computed or enforced in this
        /// class.
        /// </summary>
        [DataMember]
        public decimal LimiteCredito { get; set; }

        [DataMember]
        public decimal ValorAtraso { get; set; }

        [DataMember]
        public decimal PercentualComissao { get; set; }

        /// <summary>
        /// Held as a string rather than a number like the other Codigo members, with the same
        /// empty-string default.
        /// </summary>
        [DataMember]
        public string CodigoFrentista
        {
            get
            {
                return _CodigoFrentista;
            }
            set
            {
                _CodigoFrentista = value;
            }
        }
        private string _CodigoFrentista = string.Empty;

        [DataMember]
        public decimal SaldoLimiteCredito { get; set; }

        [DataMember]
        public string FormaPagamentoReferencia
        {
            get
            {
                return _FormaPagamentoReferencia;
            }
            set
            {
                _FormaPagamentoReferencia = value;
            }
        }
        private string _FormaPagamentoReferencia = string.Empty;

        /// <summary>
        /// Delivery address members mirror the main address one for one (IBGE code, CEP, street,
        /// complement, number, district, municipality, UF, country) and start empty on their own.
        /// </summary>
        [DataMember]
        public int CodigoIbgeMunicipioEntrega { get; set; }

        [DataMember]
        public string CepEntrega
        {
            get
            {
                return _CepEntrega;
            }
            set
            {
                _CepEntrega = value;
            }
        }
        private string _CepEntrega = string.Empty;

        [DataMember]
        public string LogradouroEntrega
        {
            get
            {
                return _LogradouroEntrega;
            }
            set
            {
                _LogradouroEntrega = value;
            }
        }
        private string _LogradouroEntrega = string.Empty;

        [DataMember]
        public string ComplementoEntrega
        {
            get
            {
                return _ComplementoEntrega;
            }
            set
            {
                _ComplementoEntrega = value;
            }
        }
        private string _ComplementoEntrega = string.Empty;

        [DataMember]
        public string NumeroEntrega
        {
            get
            {
                return _NumeroEntrega;
            }
            set
            {
                _NumeroEntrega = value;
            }
        }
        private string _NumeroEntrega = string.Empty;

        [DataMember]
        public string BairroEntrega
        {
            get
            {
                return _BairroEntrega;
            }
            set
            {
                _BairroEntrega = value;
            }
        }
        private string _BairroEntrega = string.Empty;

        [DataMember]
        public string MunicipioEntrega
        {
            get
            {
                return _MunicipioEntrega;
            }
            set
            {
                _MunicipioEntrega = value;
            }
        }
        private string _MunicipioEntrega = string.Empty;

        [DataMember]
        public string UfEntrega
        {
            get
            {
                return _UfEntrega;
            }
            set
            {
                _UfEntrega = value;
            }
        }
        private string _UfEntrega = string.Empty;

        [DataMember]
        public string PaisEntrega
        {
            get
            {
                return _PaisEntrega;
            }
            set
            {
                _PaisEntrega = value;
            }
        }
        private string _PaisEntrega = string.Empty;

        /// <summary>
        /// The four e-mail list properties share one pattern: they default to Enumerable.Empty, so
        /// callers can enumerate them without a null check on a new instance. The setter keeps the
        /// reference it is given rather than a copy, so a lazy query assigned here is re-evaluated
        /// on each enumeration.
        /// </summary>
        [DataMember]
        public IEnumerable<string> EmailsNfe 
        { 
            get 
            { 
                return _EmailsNfe; 
            }
            set 
            { 
                _EmailsNfe = value; 
            } 
        }
        /// <summary>
        /// A shared empty sequence, so reading this default never allocates a new list per
        /// instance.
        /// </summary>
        private IEnumerable<string> _EmailsNfe = Enumerable.Empty<string>();

        [DataMember]
        public IEnumerable<string> EmailsOrcamento
        { 
            get 
            { 
                return _EmailsOrcamento; 
            }
            set 
            { 
                _EmailsOrcamento = value; 
            } 
        }
        private IEnumerable<string> _EmailsOrcamento = Enumerable.Empty<string>();

        [DataMember]
        public IEnumerable<string> EmailsPedidoVenda 
        { 
            get 
            { 
                return _EmailsPedidoVenda; 
            }
            set 
            { 
                _EmailsPedidoVenda = value; 
            } 
        }
        private IEnumerable<string> _EmailsPedidoVenda = Enumerable.Empty<string>();

        [DataMember]
        public IEnumerable<string> EmailsOrdemServico 
        { 
            get 
            { 
                return _EmailsOrdemServico;
            }
            set 
            { 
                _EmailsOrdemServico = value; 
            } 
        }
        private IEnumerable<string> _EmailsOrdemServico = Enumerable.Empty<string>();

        /// <summary>
        /// Holds the person's vehicles as PessoaVeiculoMobileDto items and, like the e-mail lists,
        /// stores the assigned sequence reference unchanged.
        /// </summary>
        [DataMember]
        public IEnumerable<PessoaVeiculoMobileDto> Veiculos
        {
            get
            {
                return _Veiculos;
            }
            set
            {
                _Veiculos = value;
            }
        }
        /// <summary>
        /// The default is an empty sequence of PessoaVeiculoMobileDtoNull assigned to an
        /// IEnumerable&lt;PessoaVeiculoMobileDto&gt; field. This compiles through
        /// IEnumerable&lt;out T&gt; covariance, which needs that type to be reference-convertible
        /// to PessoaVeiculoMobileDto. The value is still an empty sequence.
        /// </summary>
        private IEnumerable<PessoaVeiculoMobileDto> _Veiculos = Enumerable.Empty<PessoaVeiculoMobileDtoNull>();

        /// <summary>
        /// Defaults to false like the other bool member; nothing in this class links it to
        /// IsCliente.
        /// </summary>
        [DataMember]
        public bool IsEmitente { get; set; }

        [DataMember]
        public string ContaReferencia
        {
            get
            {
                return _ContaReferencia;
            }
            set
            {
                _ContaReferencia = value;
            }
        }
        private string _ContaReferencia = string.Empty;

        /// <summary>
        /// Plain int defaulting to 0, with no check against any list of allowed codes here.
        /// </summary>
        [DataMember]
        public int CodigoEspeciePagamento { get; set; }

        // Properties
        public bool IsCliente { get; set; }

        /// <summary>
        /// Get-only and not marked DataMember, so it is recomputed on every read from the current
        /// Cpf and Cnpj and is never stored separately.
        /// </summary>
        public string CpfCnpj
        {
            get
            {
                // Applies IsEmptyUseNull to Cpf. If that call yields null, the ?? operator falls
                // back to the same call on Cnpj, and if both yield null the property returns null.
                // For example, when the Cpf call returns null and Cnpj holds "X", the result is
                // whatever IsEmptyUseNull returns for "X".
                return Cpf.IsEmptyUseNull() ?? Cnpj.IsEmptyUseNull();
            }
        }
    }
}
