/*
 * Postal address model with null-object variants for the whole address, the municipality and the
 * country. The constructor normalises the strings, drops the CEP for foreign addresses, and
 * creates Municipio or Pais only for positive codes, otherwise keeping the MunicipioNull and
 * PaisNull defaults. ValidarEndereco requires all the main fields and can withdraw
 * address-dependent roles from a shared TipoCadastroPessoaConversao. EnderecoNull withdraws them
 * on every call.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Endereco
    {
        public bool Exterior { get; protected set; }
        public string CodigoPostal { get; protected set; }
        public string Cep { get; protected set; }
        public string Logradouro { get; protected set; }
        public string Numero { get; protected set; }
        public string Complemento { get; protected set; }
        public string Bairro { get; protected set; }
        /// <summary>
        /// These initialisers keep Municipio and Pais non-null when the constructor skips them or
        /// when the parameterless constructor is used.
        /// </summary>
        public Municipio Municipio { get; protected set; } = new MunicipioNull();
        public Pais Pais { get; protected set; } = new PaisNull();
        
        /// <summary>
        /// Leaves the string properties null; EnderecoNull fills them with empty strings.
        /// </summary>
        public Endereco()
        {
            
        }

        public Endereco(bool exterior, string codigoPostal, string cep, string logradouro, string numero, string complemento, string bairro,
                        int municipioCodigoIbge, int paisCodBacen)
        {
            Exterior = exterior;
            CodigoPostal = codigoPostal.ToStringEmpty();
            // For an exterior address any given CEP is discarded; for example, exterior true with
            // a CEP supplied still yields an empty Cep.
            Cep = exterior == false ? cep.ToStringEmpty() : string.Empty;
            Logradouro = logradouro.ToStringEmpty();
            Numero = numero.ToStringEmpty();
            Complemento = complemento.ToStringEmpty();
            Bairro = bairro.ToStringEmpty();
            SetarMunicipio(municipioCodigoIbge, exterior);
            SetarPais(paisCodBacen);
        }

        private void SetarMunicipio(int municipioCodigoIbge, bool exterior)
        {
            // A foreign address keeps MunicipioNull even with a positive code; for example, code 5
            // with exterior true creates nothing.
            if (municipioCodigoIbge > 0 && exterior == false) Municipio = new Municipio(municipioCodigoIbge);
        }

        private void SetarPais(int paisCodigoBacen)
        {
            if (paisCodigoBacen > 0) Pais = new Pais(paisCodigoBacen);
        }

        public virtual bool ValidarEndereco(ref TipoCadastroPessoaConversao tipoCadastro,
            bool validarTipoCadastro = false)
        {
            var cepValido = Cep.IsNotNullOrEmpty() && Exterior == false;
            var logradouroValido = Logradouro.IsNotNullOrEmpty();
            var numeroValido = Numero.IsNotNullOrEmpty();
            var bairroValido = Bairro.IsNotNullOrEmpty();
            var municipioValido = Municipio.Is() && Exterior == false;
            var paisValido = Pais.Is();
            if (cepValido && logradouroValido && numeroValido && bairroValido && municipioValido && paisValido)
                return true;

            // Without validarTipoCadastro the method only reports the result. With it, a failed
            // check also clears the customer, supplier, carrier, accountant and pharmacist roles.
            if (validarTipoCadastro == false) return false;

            tipoCadastro.SetarCliente(false);
            tipoCadastro.SetarFornecedor(false);
            tipoCadastro.SetarTransportadora(false);
            tipoCadastro.SetarContabilista(false);
            tipoCadastro.SetarFamaceutico(false);
            return false;
        }
    }

    public class EnderecoNull : Endereco
    {
        public EnderecoNull()
        {
            Exterior = false;
            CodigoPostal = string.Empty;
            Cep = string.Empty;
            Logradouro = string.Empty;
            Numero = string.Empty;
            Complemento = string.Empty;
            Bairro = string.Empty;
            Municipio = new MunicipioNull();
            Pais = new PaisNull();
        }

        /// <summary>
        /// Ignores validarTipoCadastro: on every call the five roles are cleared and false is
        /// returned.
        /// </summary>
        public override bool ValidarEndereco(ref TipoCadastroPessoaConversao tipoCadastro, bool validarTipoCadastro = false)
        {
            tipoCadastro.SetarCliente(false);
            tipoCadastro.SetarFornecedor(false);
            tipoCadastro.SetarTransportadora(false);
            tipoCadastro.SetarContabilista(false);
            tipoCadastro.SetarFamaceutico(false);
            return false;
        }
    }

    /// <summary>
    /// Municipality identified by its IBGE code; MunicipioNull uses code 0.
    /// </summary>
    public class Municipio
    {
        public int CodigoIbge { get; protected set; }

        public Municipio(int codigoIbge)
        {
            CodigoIbge = codigoIbge;
        }
    }

    public class MunicipioNull : Municipio
    {
        public MunicipioNull() : base(0)
        {
        }
    }

    /// <summary>
    /// Country identified by its BACEN code; PaisNull uses code 0.
    /// </summary>
    public class Pais
    {
        public int CodigoBacen { get; protected set; }

        public Pais(int codigoBacen)
        {
            CodigoBacen = codigoBacen;
        }
    }

    public class PaisNull : Pais
    {
        public PaisNull() : base(0)
        {
        }
    }
}
