/*
 * Merges the customer, supplier and carrier records that share one document into a single person.
 * The constructor takes a shared counter by reference, increments it, uses the new value as Id and
 * creates empty Documento, Telefone, Email, Veiculo and Endereco parts. Each SetarPessoa method
 * records its source code and registration type and then hands the record to those parts. The
 * private setters keep the first non-empty value, so the order in which callers apply the sources
 * decides which one wins. ValidarTipoPessoa and ValidarClassificacao read the merged Documento, so
 * they belong after all sources have been applied.
 */
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServicesNorronor.Types;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class Pessoa
    {
        /// <summary>
        /// With the caller's counter at 0, this person gets Id 1 and the caller's variable becomes
        /// 1, so the next person gets Id 2.
        /// </summary>
        public Pessoa(ref int id)
        {
            id += 1;
            this.Id = id;
            this.TiposCadastro = new List<TipoCadastroPessoa>();
            this.Documento = new Documento();
            this.Telefone = new Telefone();
            this.Email = new Email();
            this.Veiculo = new Veiculo();
            this.EnderecoPrincipal = new Endereco();
        }

        /// <summary>
        /// Legal entity when the merged document has a CNPJ, otherwise natural person.
        /// </summary>
        public void ValidarTipoPessoa()
        {
            this.TipoPessoa = this.Documento.Cnpj.IsNotNullOrEmpty() ? TipoPessoa.Juridica : TipoPessoa.Fisica;
        }

        public void ValidarClassificacao()
        {
            // A non-empty state registration (Ie) yields ConsumidorFinal; an empty one yields
            // NaoContribuinte.
            this.Classificacao = this.Documento.Ie.IsNotNullOrEmpty() ? TipoClassificacao.ConsumidorFinal : TipoClassificacao.NaoContribuinte;
        }

        public void SetarPessoaCliente(TCliente cliente)
        {
            // A null record is allowed and means this person has no customer registration; nothing
            // is changed.
            if (cliente.IsNull())
                return;

            this.CodigoCliente = cliente.controle;
            this.TiposCadastro.Add(TipoCadastroPessoa.Cliente);
            this.SetarAtivo(cliente.Ativo);
            this.SetarNome(cliente.cliente);
            this.SetarNomeFantasia(cliente.fantasia);
            // Credit limit, birth date, parents, spouse and sex come only from the customer
            // record.
            this.LimiteDeCredito = cliente.limitecredito;
            this.DataNascimento = cliente.datanascimento;
            this.NomePai = cliente.pai;
            this.NomeMae = cliente.mae;
            this.Conjuge = cliente.nomeconjuge;
            this.SetarSexo(cliente.sexo);
            this.Documento.SetarDocumentoCliente(cliente);
            this.Telefone.SetarTelefoneCliente(cliente);
            this.Email.SetarEmailCliente(cliente);
            this.EnderecoPrincipal.SetarEnderecoPrincipalCliente(cliente);
            this.SetarObservacao(cliente.obs);
            this.SetarSite(cliente.site);
        }

        public void SetarPessoaFornecedor(TFornecedor fornecedor)
        {
            if (fornecedor.IsNull())
                return;

            this.CodigoFornecedor = fornecedor.controle;
            this.TiposCadastro.Add(TipoCadastroPessoa.Fornecedor);
            this.SetarAtivo(fornecedor.Ativo);
            this.SetarNome(fornecedor.razaosocial);
            this.SetarNomeFantasia(fornecedor.nomefantasia);
            this.Documento.SetarDocumentoFornecedor(fornecedor);
            this.Telefone.SetarTelefoneFornecedor(fornecedor);
            this.Email.SetarEmailFornecedor(fornecedor);
            this.EnderecoPrincipal.SetarEnderecoPrincipalFornecedor(fornecedor);
            this.SetarObservacao(fornecedor.obs);
            this.SetarSite(fornecedor.site);
        }

        public void SetarPessoaTransportadora(TTransportadora transportadora)
        {
            if (transportadora.IsNull())
                return;

            this.CodigoTransportadora = transportadora.controle;
            this.TiposCadastro.Add(TipoCadastroPessoa.Transportadora);
            // Carriers have no active flag of their own, so applying a carrier always marks the
            // person active.
            this.Ativo = true;
            this.SetarNome(transportadora.nomerazaosocial);
            this.Documento.SetarDocumentoTransporte(transportadora);
            this.Telefone.SetarTelefoneTransporte(transportadora);
            this.Veiculo.SetarVeiculo(transportadora);
            this.Email.SetarEmailTransporte(transportadora);
            this.EnderecoPrincipal.SetarEnderecoPrincipalTransporte(transportadora);
        }

        private void SetarAtivo(bool ativo)
        {
            // Once any source marks the person active, a later inactive source cannot clear it.
            if (this.Ativo)
                return;

            this.Ativo = ativo;
        }

        private void SetarNome(string nome)
        {
            // The first non-empty name wins; when sources are applied as customer, supplier,
            // carrier, the customer name takes precedence.
            if (this.Nome.IsNotNullOrEmpty())
                return;

            this.Nome = nome;
        }

        private void SetarNomeFantasia(string nomeFantasia)
        {
            if (this.NomeFantasia.IsNotNullOrEmpty())
                return;

            this.NomeFantasia = nomeFantasia;
        }

        private void SetarObservacao(string observacao)
        {
            if (this.Observacao.IsNotNullOrEmpty())
                return;

            this.Observacao = observacao;
        }

        private void SetarSite(string site)
        {
            if (this.Site.IsNotNullOrEmpty())
                return;

            this.Site = site;
        }

        private void SetarSexo(string sexo)
        {
            // Only fills the value while no sex has been set yet.
            if (this.Sexo != Types.Sexo.Nenhum)
                return;

            if (sexo.IsNullOrEmpty())
            {
                this.Sexo = Types.Sexo.Nenhum;
                return;
            }

            // Matching is case-insensitive on the first letter; a value starting with anything
            // other than M or F leaves Sexo unchanged.
            if (sexo.ToUpper().StartsWith("M"))
            {
                this.Sexo = Types.Sexo.Masculino;
                return;
            }

            if (sexo.ToUpper().StartsWith("F"))
            {
                this.Sexo = Types.Sexo.Feminino;
                return;
            }
        }


        public int Id { get; set; }

        public int CodigoCliente { get; private set; }

        public int CodigoFornecedor { get; private set; }

        public int CodigoTransportadora { get; private set; }

        /// <summary>
        /// Holds one entry per applied source, so a person registered as both customer and supplier
        /// holds both types.
        /// </summary>
        public List<TipoCadastroPessoa> TiposCadastro { get; }

        public TipoPessoa TipoPessoa { get; private set; }

        public TipoClassificacao Classificacao { get; private set; }

        public bool Ativo { get; private set; }

        public string Nome { get; private set; }

        public string NomeFantasia { get; private set; }

        public decimal LimiteDeCredito { get; private set; }

        public DateTime DataNascimento { get; private set; }

        public string NomePai { get; private set; }

        public string NomeMae { get; private set; }

        public string Conjuge { get; private set; }

        public Sexo Sexo { get; private set; }

        public Documento Documento { get; }

        public Telefone Telefone { get; }

        public Email Email { get; }

        public Endereco EnderecoPrincipal { get; }

        public Veiculo Veiculo { get; }

        public string Observacao { get; private set; }

        public string Site { get; private set; }
    }
}
