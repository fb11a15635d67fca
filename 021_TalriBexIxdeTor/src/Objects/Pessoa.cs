/*
 * Merges a customer/supplier record and a carrier record into one person. The two public setters
 * share private setters that keep the first value written, so when both run the CliFor data wins
 * and Transpor only fills gaps. ValidarTipoPessoa and ValidarClassificacao must run afterwards
 * because they read Documento. Call order matters for the type list: the principal setter replaces
 * it, while the carrier setter appends Distribuidor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.IxdeTor.Types;

namespace TalriBex.IxdeTor.Objects
{
    public class Pessoa
    {
        #region Contrutor

        public Pessoa()
        {
            TiposCadastrosPessoas = new List<TipoCadastroPessoa>();
        }

        #endregion

        #region Métodos

        public void SetarPessoaPrincipal(CliFor cliFor)
        {
            if (cliFor.IsNull())
                return;

            SetarId(cliFor.Registro);
            // A null Ativo on the record counts as active.
            SetarAtivo(cliFor.Ativo ?? true);
            SetarTipoCadastroPessoa(cliFor);

            SetarNome(cliFor.Nome);
            // These three values are assigned without a first-write check, and only this method
            // sets them.
            LimiteCredito = cliFor.Credito.ToDecimal();
            DataNascimento = cliFor.DataNas;
            SetarEmail(cliFor.Email);
            SetarDocumento(cliFor.Cgc, cliFor.Ie);
            // The house number is always "s/n" here, and cliFor.Comple fills the bairro slot.
            SetarEndereco(cliFor.Cep, cliFor.Endere, "s/n", cliFor.Comple, cliFor.Cidade, cliFor.Estado);
            SetarTelefone(cliFor.Contato, cliFor.Fone, cliFor.Celular, cliFor.Fax);
            Observacao = cliFor.Obs;
        }

        public void SetarPessoaTransportadora(Transpor transpor)
        {
            if (transpor.IsNull())
                return;

            SetarId(transpor.Registro);
            SetarAtivo(true);
            SetarTipoCadastroPessoa();

            SetarNome(transpor.Nome);
            SetarEmail(transpor.Email);
            SetarDocumento(transpor.Cgc, transpor.Ie);
            // Carriers get the fixed CEP "99999999", number "s/n" and bairro "Não informado". This
            // Endereco is kept only if no earlier call created one.
            SetarEndereco("99999999", transpor.Endereco, "s/n", "Não informado", transpor.Municipio, transpor.Uf);
            SetarTelefone(string.Empty, transpor.Fone, string.Empty, string.Empty);
        }

        private void SetarTipoCadastroPessoa(CliFor cliFor)
        {
            // An empty CLIFOR gives both Cliente and Fornecedor. Otherwise each '/'-separated
            // piece becomes one entry: pieces containing "representante" or "revenda" map to
            // Cliente, and the rest are accent-stripped and parsed as the enum. For example,
            // "Cliente/Revenda" yields Cliente twice. Pieces are not trimmed.
            TiposCadastrosPessoas = cliFor.CLIFOR.IsNullOrEmpty()
                                ? new List<TipoCadastroPessoa>
                                {
                                    TipoCadastroPessoa.Cliente,
                                    TipoCadastroPessoa.Fornecedor,
                                }
                                : cliFor.CLIFOR.Split('/').Select(t => t.ToLower().Contains("representante") || t.ToLower().Contains("revenda")
                                                                            ? TipoCadastroPessoa.Cliente
                                                                            : t.RemoverAcentos().StringToEnum<TipoCadastroPessoa>()).ToList();
        }

        private void SetarTipoCadastroPessoa()
        {
            // The Contains check keeps Distribuidor from being listed twice.
            if (TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Distribuidor))
                return;
            TiposCadastrosPessoas.Add(TipoCadastroPessoa.Distribuidor);
        }

        private void SetarId(string registro)
        {
            // Keeps an Id that is already set; only a 0 or negative Id is replaced.
            if (Id > 0)
                return;
            Id = registro.ToInt();
        }

        private void SetarAtivo(bool ativo)
        {
            // Once Ativo is true it stays true; a false value can still be overwritten by true.
            if (Ativo == true)
                return;
            Ativo = ativo;
        }

        private void SetarNome(string nome)
        {
            // The first non-empty name wins; SetarEmail follows the same rule.
            if (Nome.IsNotNullOrEmpty())
                return;
            Nome = nome;
        }

        private void SetarEmail(string email)
        {
            if (Email.IsNotNullOrEmpty())
                return;
            Email = email;
        }

        private void SetarDocumento(string cgc, string ie)
        {
            // Documento, Endereco and Telefone are each built once; later calls keep the first
            // object even if it holds placeholders.
            Documento = Documento ?? new Documento(cgc, ie);
        }

        private void SetarEndereco(string cep, string endereco, string numero, string bairro, string cidade, string estado)
        {
            Endereco = Endereco ?? new Endereco(cep, endereco, numero, bairro, cidade, estado);
        }

        private void SetarTelefone(string contato, string telefone, string celular, string fax)
        {
            Telefone = Telefone ?? new Telefone(contato, telefone, celular, fax);
        }

        public void ValidarTipoPessoa()
        {
            // Documento must already be set, since it is read without a null check. Any Cnpj gives
            // PessoaJuridica; everything else, including a number valid as neither, gives
            // PessoaFisica.
            TipoPessoa = Documento.Cnpj.IsNotNullOrEmpty() ? TipoPessoa.PessoaJuridica : TipoPessoa.PessoaFisica;
        }

        public void ValidarClassificacao()
        {
            Classificacao = Documento.Ie.IsNotNullOrEmpty() ? TipoClassificacao.Contribuinte : TipoClassificacao.NaoContribuinte;
        }

        #endregion

        #region Propriedade :: Gerais

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public List<TipoCadastroPessoa> TiposCadastrosPessoas { get; private set; }
        public TipoPessoa TipoPessoa { get; set; }
        public TipoClassificacao Classificacao { get; set; }
        public string Nome { get; private set; }
        public decimal LimiteCredito { get; private set; }
        public DateTime DataNascimento { get; private set; }
        public string Email { get; private set; }
        public Documento Documento { get; private set; }
        public Endereco Endereco { get; private set; }
        public Telefone Telefone { get; private set; }
        public string Observacao { get; private set; }

        #endregion
    }
}
