/*
 * Holds one registered person built from fiscal-document party data, with a sequential id taken
 * from a shared counter. The constructor stores the raw fields and then derives the person kind
 * and classification from them. Roles such as client, supplier or carrier are added afterwards
 * through a TipoCadastroPessoa instance that the person owns, so one person can carry several
 * roles.
 */
#region Usings

using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using System;

#endregion

namespace TalriBex.ServiceDfe.Objects.Pessoas
{
    public class Pessoa
    {
        /// <summary>
        /// The caller's counter is pre-incremented and its new value becomes Id, so a counter
        /// starting at 0 makes the first person 1.
        /// </summary>
        public Pessoa(ref int id, String nome, String nomeFantasia, String cnpj, String cpf, String idEstrangeiro, String suframa,
            String logradouro, String numero, String complemento, String bairro, String cep, String siglaUf, int codigoIbgeMunicipio,
            int codigoBacenPais, String ie, String im, String email, String telefone)
        {
            
            id += 1; Id = id;
            Nome = nome;
            NomeFantasia = nomeFantasia;
            Cnpj = cnpj;
            Cpf = cpf;
            IdEstrangeiro = idEstrangeiro;
            Suframa = suframa;
            Logradouro = logradouro;
            Numero = numero;
            Complemento = complemento;
            Bairro = bairro;
            Cep = cep;
            SiglaUf = siglaUf;
            CodigoIbgeMunicipio = codigoIbgeMunicipio;
            CodigoBacenPais = codigoBacenPais;
            Ie = ie;
            Im = im;
            Email = email;
            Telefone = telefone;
            // Both Setar calls read Cnpj, IdEstrangeiro and Ie, so they must stay after those
            // assignments; moved earlier, they would see null.
            SetarTipoPessoa();
            SetarTipoClassificacao();
            TipoCadastro = new TipoCadastroPessoa();
        }
        
        /// <summary>
        /// Checks in priority order: a CNPJ makes the person Juridica even when IdEstrangeiro is
        /// also filled, then a foreign id makes it Estrangeira, and anything else falls back to
        /// Fisica.
        /// </summary>
        private void SetarTipoPessoa()
        {
            if (Cnpj.IsNotNullOrEmpty())
                TipoPessoa = TipoPessoa.Juridica;
            else if (IdEstrangeiro.IsNotNullOrEmpty())
                TipoPessoa = TipoPessoa.Estrangeira;
            else
                TipoPessoa = TipoPessoa.Fisica;
        }

        /// <summary>
        /// Only the presence of an IE decides the classification; an empty or null IE yields
        /// Outros.
        /// </summary>
        private void SetarTipoClassificacao()
        {
            TipoClassificacao = Ie.IsNotNullOrEmpty() ? TipoClassificacao.ClienteFornecedor : TipoClassificacao.Outros;
        }

        /// <summary>
        /// Role setters only turn a flag on and never clear one, so calling several of them
        /// accumulates roles.
        /// </summary>
        public void SetarCliente()
        {
            TipoCadastro.SetarCliente();
        }

        public void SetarFornecedor()
        {
            TipoCadastro.SetarFornecedor();
        }

        public void SetarTransportadora()
        {
            TipoCadastro.SetarTransportadora();
        }

        public int Id { get; private set; }
        /// <summary>
        /// Computed on each read and fixed at true; there is no setter to deactivate a person.
        /// </summary>
        public bool Ativo => true;
        public TipoPessoa TipoPessoa { get; private set; }
        
        /// <summary>
        /// Created once in the constructor and read-only, so role changes go through this shared
        /// instance.
        /// </summary>
        public TipoCadastroPessoa TipoCadastro { get; }
        
        public TipoClassificacao TipoClassificacao { get; private set; }
        public String Nome { get; private set; }
        public String NomeFantasia { get; private set; }
        public String Cnpj { get; }
        public String Cpf { get; private set; }
        public String IdEstrangeiro { get; }
        public String Suframa { get; private set; }
        public String Logradouro { get; private set; }
        public String Numero { get; private set; }
        public String Complemento { get; private set; }
        public String Bairro { get; private set; }
        public String Cep { get; private set; }
        public String SiglaUf { get; private set; }
        public int CodigoIbgeMunicipio { get; private set; }
        public int CodigoBacenPais { get; private set; }
        public String Ie { get; }
        public String Im { get; private set; }
        public String Email { get; private set; }
        public String Telefone { get; private set; }
    }
}
