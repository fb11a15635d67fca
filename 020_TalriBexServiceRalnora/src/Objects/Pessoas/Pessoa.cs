/*
 * Merges customer, supplier, carrier, seller and technician records for one person into a single
 * Pessoa. Each SetarPessoa call appends its register type and feeds the shared Documento, Email
 * and Endereco parts, which keep earlier valid values, so the first source with data mostly wins.
 * ValidarTipoPessoa and ValidarClassificacao read the filled Documento, so they must run after the
 * setters.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceRalnora.Types;
using Sexo = TalriBex.ServiceRalnora.Types.Sexo;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Pessoa
    {
        /// <summary>
        /// Increments the caller's counter and takes the new value, so one counter starting at 0
        /// and passed to successive constructions numbers them 1, 2, 3.
        /// </summary>
        public Pessoa(ref int id)
        {
            id = id + 1;
            Id = id;
            // All parts are created here, so the setters can delegate to them without checking for
            // null.
            TiposCadastro = new List<TipoCadastroPessoa>();
            Documento = new Documento();
            Telefone = new Telefone();
            Email = new Email();
            EnderecoPrincipal = new Endereco();
            EnderecoCobranca = new Endereco();
        }

        public int Id { get; set; }
        public int CodigoCliente { get; private set; }
        public int CodigoFornecedor { get; private set; }
        public int CodigoTransportadora { get; private set; }
        public List<TipoCadastroPessoa> TiposCadastro { get; }
        public TipoPessoa TipoPessoa { get; private set; }
        public TipoClassificacao Classificacao { get; private set; }
        public bool Ativo { get; private set; }
        public int DiaAcerto { get; private set; }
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
        public Endereco EnderecoCobranca { get; }
        public Comissao Comissao { get; private set; }
        public string Observacao { get; private set; }

        public void ValidarTipoPessoa()
        {
            // A non-empty Cnpj gives PessoaJuridica and anything else gives PessoaFisica, so this
            // must run after the setters.
            TipoPessoa = Documento.Cnpj.IsNotNullOrEmpty() ? TipoPessoa.PessoaJuridica : TipoPessoa.PessoaFisica;
        }

        public void ValidarClassificacao()
        {
            // In the same way, a non-empty Ie gives Contribuinte.
            Classificacao = Documento.Ie.IsNotNullOrEmpty() ? TipoClassificacao.Contribuinte : TipoClassificacao.NaoContribuinte;
        }

        /// <summary>
        /// A null customer is ignored. Name, fantasy name, observation, active flag, sex and the
        /// parts keep earlier values, but DiaAcerto, credit limit, birth date and family names are
        /// overwritten on every call.
        /// </summary>
        public void SetarPessoaCliente(Cliente cliente)
        {
            if (cliente.IsNull())
                return;

            CodigoCliente = cliente.Codigo.ToInt();
            // Calling a setter twice adds its type twice, because TiposCadastro is a plain list.
            TiposCadastro.Add(TipoCadastroPessoa.Cliente);
            DiaAcerto = cliente.Dia_De_Acerto;
            SetarAtivo(cliente.Situacao);
            SetarNome(cliente.Nome);
            SetarNomeFantasia(cliente.Fantasia);
            LimiteDeCredito = cliente.Limite_Credito;
            DataNascimento = cliente.Nascimento;
            NomePai = cliente.Pai;
            NomeMae = cliente.Mae;
            Conjuge = cliente.Conjuge;
            SetarSexo(cliente.Sexo);
            Documento.SetarDocumentoCliente(cliente);
            Telefone.SetarTelefoneCliente(cliente);
            Email.SetarEmailCliente(cliente);
            EnderecoPrincipal.SetarEnderecoPrincipalCliente(cliente);
            EnderecoCobranca.SetarEnderecoCobrancaCliente(cliente);
            SetarObservacao(cliente.Observacoes);
        }

        public void SetarPessoaFornecedor(Fornecedor fornecedor)
        {
            if (fornecedor.IsNull())
                return;

            CodigoFornecedor = fornecedor.Codigo.ToInt();
            TiposCadastro.Add(TipoCadastroPessoa.Fornecedor);
            SetarAtivo(fornecedor.Situacao);
            SetarNome(fornecedor.Nome);
            SetarNomeFantasia(fornecedor.Fantasia);
            Documento.SetarDocumentoFornecedor(fornecedor);
            Telefone.SetarTelefoneFornecedor(fornecedor);
            Email.SetarEmailFornecedor(fornecedor);
            EnderecoPrincipal.SetarEnderecoPrincipalFornecedor(fornecedor);
            SetarObservacao(fornecedor.Observacoes);
        }

        public void SetarPessoaTransportadora(Transporte transporte)
        {
            if (transporte.IsNull())
                return;

            CodigoTransportadora = transporte.Codigo.ToInt();
            TiposCadastro.Add(TipoCadastroPessoa.Transportadora);
            // The carrier path sets Ativo to true directly instead of reading a situation.
            Ativo = true;
            SetarNome(transporte.Razao_Social);
            Documento.SetarDocumentoTransporte(transporte);
            Telefone.SetarTelefoneTransporte(transporte);
            Email.SetarEmailTransporte(transporte);
            EnderecoPrincipal.SetarEnderecoPrincipalTransporte(transporte);
        }

        /// <summary>
        /// Unlike the other setters there is no null check, and Comissao is replaced, so when both
        /// seller and technician are applied, the later one's commission remains.
        /// </summary>
        public void SetarPessoaVendedor(Vendedor vendedor)
        {
            TiposCadastro.Add(TipoCadastroPessoa.Vendedor);
            Ativo = true;
            SetarNome(vendedor.Nome);
            Comissao = new Comissao(vendedor);
        }

        public void SetarPessoaTecnico(SerTecnico tecnico)
        {
            TiposCadastro.Add(TipoCadastroPessoa.Tecnico);
            Ativo = true;
            SetarNome(tecnico.Nome_Tecnico);
            Comissao = new Comissao(tecnico);
        }

        /// <summary>
        /// Once active, a person stays active. Otherwise a null situation counts as active, and
        /// text counts as active only if it starts with A. For example, "Inativo" gives false until
        /// a later "Ativo" source arrives.
        /// </summary>
        private void SetarAtivo(string situacao)
        {
            if (Ativo)
                return;

            Ativo = situacao?.ToUpper().StartsWith("A") ?? true;
        }

        /// <summary>
        /// The first non-empty name wins; a null or empty one lets the next source fill it.
        /// </summary>
        private void SetarNome(string nome)
        {
            if (Nome.IsNotNullOrEmpty())
                return;

            Nome = nome;
        }

        private void SetarNomeFantasia(string nomeFantasia)
        {
            if (NomeFantasia.IsNotNullOrEmpty())
                return;

            NomeFantasia = nomeFantasia;
        }

        private void SetarObservacao(string observacao)
        {
            if (Observacao.IsNotNullOrEmpty())
                return;

            Observacao = observacao;
        }

        /// <summary>
        /// This decides only while the value is still Nenhum. An M or F first letter, in any case,
        /// sets the value; anything else leaves Nenhum for a later source.
        /// </summary>
        private void SetarSexo(string sexo)
        {
            if (Sexo != Sexo.Nenhum)
                return;

            if (sexo.IsNullOrEmpty())
            {
                Sexo = Sexo.Nenhum;
                return;
            }

            if (sexo.ToUpper().StartsWith("M"))
            {
                Sexo = Sexo.Masculino;
                return;
            }

            if (sexo.ToUpper().StartsWith("F"))
            {
                Sexo = Sexo.Feminino;
            }
        }

        public override string ToString() => Nome;
    }
}
