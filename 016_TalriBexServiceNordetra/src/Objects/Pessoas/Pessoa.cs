/*
 * Merges one person's client, supplier and employee rows into a single record. A caller builds a
 * Pessoa with a shared counter, then calls SetarPessoaCliente, SetarPessoaFornecedor and
 * SetarPessoaFuncionario with whichever rows match, and finally ValidarTipoPessoa and
 * ValidarClassificacao, which read the Documento filled by those calls. Once a guarded field holds
 * a non-empty value, later calls leave it alone, so the order of the Setar calls decides which
 * source wins for name, trade name, notes, birth date and parents' names. Each Setar call also
 * adds its registration kinds to TiposCadastro, so one person can carry several.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceNordetra.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Pessoa
    {
        /// <summary>
        /// Increments the caller's counter before using it, so a counter starting at 0 gives Ids 1,
        /// 2, 3 across successive instances, and the caller's variable always holds the last Id
        /// handed out. Nested parts start empty so the Setar methods can fill them without null
        /// checks.
        /// </summary>
        public Pessoa(ref int id)
        {
            id = id + 1;

            Id = id;
            TiposCadastro = new List<TipoCadastroPessoa>();
            Documento = new Documento();
            Telefone = new Telefone();
            Email = new Email();
            EnderecoPrincipal = new Endereco();
            EnderecoCobranca = new Endereco();
            EnderecoEntrega = new Endereco();
        }

        public int Id { get; set; }
        public int IdCliente { get; private set; }
        public int IdFornecedor { get; private set; }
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
        /// <summary>
        /// Expression-bodied and always Nenhum; none of the Setar methods change it.
        /// </summary>
        public Sexo Sexo => Sexo.Nenhum;
        public Documento Documento { get; }
        public Telefone Telefone { get; }
        public Email Email { get; }
        public Endereco EnderecoPrincipal { get; }
        public Endereco EnderecoCobranca { get; }
        public Endereco EnderecoEntrega { get; }
        public Comissao Comissao { get; private set; }
        /// <summary>
        /// Stays null unless SetarPessoaCliente sees card administrators.
        /// </summary>
        public IEnumerable<Bandeira> Bandeiras { get; private set; }
        public string Observacao { get; private set; }

        /// <summary>
        /// The foreign id wins: a non-empty Documento.IdEstrangeiro gives Estrangeiro even when a
        /// CNPJ is present. Otherwise a non-empty Cnpj gives Juridica, and anything else, including
        /// no document at all, gives Fisica. Must run after the Setar calls that fill Documento.
        /// </summary>
        public void ValidarTipoPessoa()
        {
            if (Documento.IdEstrangeiro.IsNotNullOrEmpty())
            {
                TipoPessoa = TipoPessoa.Estrangeiro;
                return;
            }

            TipoPessoa = Documento.Cnpj.IsNotNullOrEmpty() ? TipoPessoa.Juridica : TipoPessoa.Fisica;
        }

        public void ValidarClassificacao()
        {
            // Contribuinte exactly when Documento.Ie is non-empty.
            Classificacao = Documento.Ie.IsNotNullOrEmpty() ? TipoClassificacao.Contribuinte : TipoClassificacao.NaoContribuinte;
        }

        public void SetarPessoaCliente(Tb_Cliente cliente)
        {
            // A null row is ignored, so callers may pass FirstOrDefault results straight in.
            if (cliente.IsNull()) { return; }

            IdCliente = cliente.Id_Cliente;

            // A client with at least one card administrator is recorded as AdministradoraCartao
            // instead of Cliente, never both.
            if (cliente.AdmsCartao.IsNotNull() && cliente.AdmsCartao.Any())
            {
                TiposCadastro.Add(TipoCadastroPessoa.AdministradoraCartao);
            }
            else
            {
                TiposCadastro.Add(TipoCadastroPessoa.Cliente);
            }

            SetarAtivo(cliente.Status);
            SetarNome(cliente.Nome);
            SetarNomeFantasia(cliente.Juridica?.Nome_Fanta);
            // Assigned directly, unlike the guarded setters, so a later client call would
            // overwrite it.
            LimiteDeCredito = cliente.Limite.ToDecimal();
            // With no Fisica row DateTime.MinValue is passed, which leaves DataNascimento open for
            // an employee's date later.
            SetarDataNascimento(cliente.Fisica?.Dt_Nascto ?? DateTime.MinValue);
            SetarNomePai(cliente.Fisica?.Nome_Pai);
            SetarNomeMae(cliente.Fisica?.Nome_Mae);
            Documento.SetarDocumentoCliente(cliente);
            Telefone.SetarTelefoneCliente(cliente);
            Email.SetarEmailCliente(cliente);
            EnderecoPrincipal.SetarEnderecoPrincipalCliente(cliente);
            // Address type 1 feeds billing and type 2 delivery; with no match FirstOrDefault hands
            // null to the Endereco method.
            EnderecoCobranca.SetarEnderecoCobrancaCliente(cliente.EnderecosComplemento.FirstOrDefault(f => f.Id_TipoEnd == 1));
            EnderecoEntrega.SetarEnderecoEntregaCliente(cliente.EnderecosComplemento.FirstOrDefault(f => f.Id_TipoEnd == 2));
            SetarObservacao(cliente.Observacao);

            if (cliente.AdmsCartao.IsNull() || !cliente.AdmsCartao.Any())
            {
                return;
            }

            // One Bandeira per administrator row, built only when administrators exist.
            Bandeiras = cliente.AdmsCartao.Select(c => new Bandeira(c)).ToList();
        }

        /// <summary>
        /// Adds Fornecedor and fills only what a supplier row has: no birth date, parents or credit
        /// limit.
        /// </summary>
        public void SetarPessoaFornecedor(Tb_Fornecedor fornecedor)
        {
            if (fornecedor.IsNull()) { return; }
            IdFornecedor = fornecedor.Id_Fornec;
            TiposCadastro.Add(TipoCadastroPessoa.Fornecedor);
            SetarAtivo(fornecedor.Status);
            SetarNome(fornecedor.Nome);
            SetarNomeFantasia(fornecedor.Nome_Fanta);
            Documento.SetarDocumentoFornecedor(fornecedor);
            Telefone.SetarTelefoneFornecedor(fornecedor);
            Email.SetarEmailFornecedor(fornecedor);
            EnderecoPrincipal.SetarEnderecoPrincipalFornecedor(fornecedor);
            SetarObservacao(fornecedor.Observacao);
        }

        public void SetarPessoaFuncionario(Tb_Funcionario funcionario)
        {
            if (funcionario.IsNull()) { return; }

            // Role descriptions are matched case-insensitively on their first letter: V adds
            // Vendedor, T adds Tecnico. An employee can get both, or neither, in which case this
            // row adds no type.
            if (funcionario.Papeis.Any(p => p.Papel.Descricao.ToUpper().StartsWith("V")))
            {
                TiposCadastro.Add(TipoCadastroPessoa.Vendedor);
            }

            if (funcionario.Papeis.Any(p => p.Papel.Descricao.ToUpper().StartsWith("T")))
            {
                TiposCadastro.Add(TipoCadastroPessoa.Tecnico);
            }

            SetarAtivo(funcionario.Status);
            SetarNome(funcionario.Nome);
            SetarDataNascimento(funcionario.Data_Nasct);
            Documento.SetarDocumentoFuncionario(funcionario);
            Telefone.SetarTelefoneFuncionario(funcionario);
            Email.SetarEmailFuncionario(funcionario);
            EnderecoPrincipal.SetarEnderecoPrincipalFuncionario(funcionario);
            SetarObservacao(funcionario.Observacao);
            // Assigned unconditionally, replacing any earlier Comissao.
            Comissao = new Comissao(funcionario);
        }

        /// <summary>
        /// Once Ativo is true it stays true, so the person is active if any source row is. A status
        /// starting with A in any case counts as active, and so does a null status; status "a"
        /// gives true, while "I" gives false and leaves room for a later row.
        /// </summary>
        private void SetarAtivo(string status)
        {
            if (Ativo) { return; }
            Ativo = status?.ToUpper().StartsWith("A") ?? true;
        }

        /// <summary>
        /// An empty current value is replaced even by null, so a later row can still fill it; the
        /// other string setters below follow the same rule.
        /// </summary>
        private void SetarNome(string nome)
        {
            if (Nome.IsNotNullOrEmpty()) { return; }
            Nome = nome;
        }

        private void SetarNomeFantasia(string nomeFantasia)
        {
            if (NomeFantasia.IsNotNullOrEmpty()) { return; }
            NomeFantasia = nomeFantasia;
        }

        private void SetarObservacao(string observacao)
        {
            if (Observacao.IsNotNullOrEmpty()) { return; }
            Observacao = observacao;
        }

        private void SetarDataNascimento(DateTime dataNascimento)
        {
            // MinValue means not yet set; any later date is kept.
            if (DataNascimento > DateTime.MinValue) { return; }
            DataNascimento = dataNascimento;
        }

        private void SetarNomePai(string nomePai)
        {
            if (NomePai.IsNotNullOrEmpty()) { return; }
            NomePai = nomePai;
        }

        private void SetarNomeMae(string nomeMae)
        {
            if (NomeMae.IsNotNullOrEmpty()) { return; }
            NomeMae = nomeMae;
        }
    }
}
