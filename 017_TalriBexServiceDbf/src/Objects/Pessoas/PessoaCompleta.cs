/*
 * Builds one flat person record, either by merging up to three registration records that share a
 * document or by copying a single record. The merging path takes each field from the first of
 * cliente, fornecedor and transportadora that is non-null and has a usable value, so cliente wins
 * over fornecedor, which wins over transportadora. The address can fall back to a CEP lookup when
 * the constructor flag allows it. Person type and tax classification are derived last, from the
 * Documento chosen earlier. Ids come from a counter that the caller owns and passes by reference.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Enums;
using TalriBex.ServiceDbf.Objects.Pessoas;
using TalriBex.ServiceDbf.Services;
using System;
using System.Collections.Generic;
using TalriBex.Framework.Models.Enums.Pessoa;
namespace TalriBex.ServiceDbf.Objects.Pessoas {
    /// <summary>
    /// All properties have private setters, so once the object is constructed only the two
    /// SetarPessoa overloads fill them.
    /// </summary>
    public class PessoaCompleta {

        /// <summary>
        /// Fixed per instance; when true, a record without a valid address gets its Endereco from
        /// CepService instead of leaving it null.
        /// </summary>
        private readonly bool _preencherEnderecoAtravesDaPesquisaDoCep;
        /// <summary>
        /// The caller's counter is incremented before it is stored, so a counter starting at 0
        /// gives Ids 1, 2, 3 to successive instances, and afterwards the caller's variable holds
        /// the last Id issued.
        /// </summary>
        public PessoaCompleta(ref int id, bool preencherEnderecoAtravesDaPesquisaDoCep) {
            _preencherEnderecoAtravesDaPesquisaDoCep = preencherEnderecoAtravesDaPesquisaDoCep;
            Id = id += 1;
        }

        /// <summary>
        /// Merges the records found for one document, any of which may be null. ValidarTipoPessoa
        /// and ValidarClassificacao must stay after SetarDocumento because they read the Documento
        /// it sets.
        /// </summary>
        public void SetarPessoa(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            SetarTiposCadastro(cliente, fornecedor, transportadora);
            SetarAtivo(cliente, fornecedor, transportadora);
            SetarNome(cliente, fornecedor, transportadora);
            SetarNomeFantasia(cliente, fornecedor, transportadora);
            SetarNomeResponsavel(cliente, fornecedor, transportadora);
            SetarDataNascimento(cliente, fornecedor, transportadora);
            SetarNomePai(cliente, fornecedor, transportadora);
            SetarNomeMae(cliente, fornecedor, transportadora);
            SetarSexo(cliente, fornecedor, transportadora);
            SetarConjuge(cliente, fornecedor, transportadora);
            SetarApelido(cliente, fornecedor, transportadora);
            SetarEndereco(cliente, fornecedor, transportadora);
            SetarDocumento(cliente, fornecedor, transportadora);
            SetarEmail(cliente, fornecedor, transportadora);
            SetarTelefone(cliente, fornecedor, transportadora);
            SetarObservacao(cliente, fornecedor, transportadora);
            // Credit limit and last sale date come only from the cliente record, and last purchase
            // date only from fornecedor; when that record is absent they become zero or
            // DateTime.MinValue, with no fallback to the other records.
            LimiteDeCredito = cliente?.LimiteDeCredito ?? decimal.Zero;
            DataUltimaVenda = cliente?.DataUltimaVenda ?? DateTime.MinValue;
            DataUltimaCompra = fornecedor?.DataUltimaCompra ?? DateTime.MinValue;
            ValidarTipoPessoa();
            ValidarClassificacao();
        }

        /// <summary>
        /// Copies one record field by field with no precedence or emptiness checks, so null strings
        /// are stored as they come; pessoa itself must be non-null because its members are read
        /// directly.
        /// </summary>
        public void SetarPessoa(Pessoa pessoa) {
            TiposCadastro = new List<TipoCadastroPessoa> {pessoa.TipoPessoa};
            Ativo = pessoa.Ativo;
            Nome = pessoa.Nome;
            NomeFantasia = pessoa.NomeFantasia;
            NomeResponsavel = pessoa.NomeResponsavel;
            DataNascimento = pessoa.DataNascimento;
            NomePai = pessoa.NomePai;
            NomeMae = pessoa.NomeMae;
            Conjuge = pessoa.Conjuge;
            Apelido = pessoa.Apelido;
            LimiteDeCredito = pessoa.LimiteDeCredito;
            DataUltimaCompra = pessoa.DataUltimaCompra;
            DataUltimaVenda = pessoa.DataUltimaVenda;
            SetarSexo(pessoa.Sexo);
            SetarEndereco(pessoa);
            SetarDocumento(pessoa);
            SetarEmail(pessoa);
            SetarTelefone(pessoa);
            ValidarTipoPessoa();
            ValidarClassificacao();
        }

        /// <summary>
        /// Adds one entry per non-null record in cliente, fornecedor, transportadora order; for
        /// example, a document found only as a supplier yields a one-element list holding that
        /// record's TipoPessoa.
        /// </summary>
        private void SetarTiposCadastro(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            var lista = new List<TipoCadastroPessoa>();
            if (cliente.IsNotNull())
                lista.Add(cliente.TipoPessoa);
            if (fornecedor.IsNotNull())
                lista.Add(fornecedor.TipoPessoa);
            if (transportadora.IsNotNull())
                lista.Add(transportadora.TipoPessoa);
            TiposCadastro = lista;
        }

        /// <summary>
        /// Ativo becomes true if any present record is active; when none is, the property is not
        /// assigned and keeps its previous value, which is false on a new instance.
        /// </summary>
        private void SetarAtivo(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Ativo) {
                Ativo = cliente.Ativo;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Ativo) {
                Ativo = fornecedor.Ativo;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Ativo) {
                Ativo = transportadora.Ativo;
                return;
            }
        }

        /// <summary>
        /// The first non-null record with a non-empty Nome wins; if none has one, Nome is not
        /// assigned (null on a new instance). The other string setters below follow this same
        /// pattern.
        /// </summary>
        private void SetarNome(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Nome.IsNotNullOrEmpty()) {
                Nome = cliente.Nome;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Nome.IsNotNullOrEmpty()) {
                Nome = fornecedor.Nome;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Nome.IsNotNullOrEmpty()) {
                Nome = transportadora.Nome;
                return;
            }
        }

        private void SetarNomeFantasia(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.NomeFantasia.IsNotNullOrEmpty()) {
                NomeFantasia = cliente.NomeFantasia;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.NomeFantasia.IsNotNullOrEmpty()) {
                NomeFantasia = fornecedor.NomeFantasia;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.NomeFantasia.IsNotNullOrEmpty()) {
                NomeFantasia = transportadora.NomeFantasia;
                return;
            }
        }

        private void SetarNomeResponsavel(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.NomeResponsavel.IsNotNullOrEmpty()) {
                NomeResponsavel = cliente.NomeResponsavel;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.NomeResponsavel.IsNotNullOrEmpty()) {
                NomeResponsavel = fornecedor.NomeResponsavel;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.NomeResponsavel.IsNotNullOrEmpty()) {
                NomeResponsavel = transportadora.NomeResponsavel;
                return;
            }
        }

        /// <summary>
        /// A date counts as filled only when it is later than DateTime.MinValue, the default of an
        /// unset DateTime, so an unset date on cliente lets fornecedor's date through.
        /// </summary>
        private void SetarDataNascimento(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.DataNascimento > DateTime.MinValue) {
                DataNascimento = cliente.DataNascimento;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.DataNascimento > DateTime.MinValue) {
                DataNascimento = fornecedor.DataNascimento;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.DataNascimento > DateTime.MinValue) {
                DataNascimento = transportadora.DataNascimento;
                return;
            }
        }

        private void SetarNomePai(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.NomePai.IsNotNullOrEmpty()) {
                NomePai = cliente.NomePai;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.NomePai.IsNotNullOrEmpty()) {
                NomePai = fornecedor.NomePai;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.NomePai.IsNotNullOrEmpty()) {
                NomePai = transportadora.NomePai;
                return;
            }
        }

        private void SetarNomeMae(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.NomeMae.IsNotNullOrEmpty()) {
                NomeMae = cliente.NomeMae;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.NomeMae.IsNotNullOrEmpty()) {
                NomeMae = fornecedor.NomeMae;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.NomeMae.IsNotNullOrEmpty()) {
                NomeMae = transportadora.NomeMae;
                return;
            }
        }

        private void SetarConjuge(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Conjuge.IsNotNullOrEmpty()) {
                Conjuge = cliente.Conjuge;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Conjuge.IsNotNullOrEmpty()) {
                Conjuge = fornecedor.Conjuge;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Conjuge.IsNotNullOrEmpty()) {
                Conjuge = transportadora.Conjuge;
                return;
            }
        }

        private void SetarApelido(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Apelido.IsNotNullOrEmpty()) {
                Apelido = cliente.Apelido;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Apelido.IsNotNullOrEmpty()) {
                Apelido = fornecedor.Apelido;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Apelido.IsNotNullOrEmpty()) {
                Apelido = transportadora.Apelido;
                return;
            }
        }

        /// <summary>
        /// Pessoa.Sexo is a string: the first non-empty one is parsed by SetarSexo(string), and
        /// with none the enum stays at its default Nenhum.
        /// </summary>
        private void SetarSexo(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Sexo.IsNotNullOrEmpty()) {
                SetarSexo(cliente.Sexo);
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Sexo.IsNotNullOrEmpty()) {
                SetarSexo(fornecedor.Sexo);
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Sexo.IsNotNullOrEmpty()) {
                SetarSexo(transportadora.Sexo);
                return;
            }
        }

        /// <summary>
        /// A record's address is used only when its EnderecoValido flag is set, even if an earlier
        /// record has address text.
        /// </summary>
        private void SetarEndereco(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.EnderecoValido) {
                Endereco = new Endereco(cliente);
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.EnderecoValido) {
                Endereco = new Endereco(fornecedor);
                return;
            }
            if (transportadora.IsNotNull() && transportadora.EnderecoValido) {
                Endereco = new Endereco(transportadora);
                return;
            }
            // No record had a valid address, so the three CEPs go to a single CepService lookup,
            // with null for absent records. The call blocks on Result, so an exception from the
            // lookup reaches SetarPessoa's caller. With the flag off, Endereco stays null.
            if (_preencherEnderecoAtravesDaPesquisaDoCep) {
                Endereco = CepService.ConsultarCep(new[] {cliente?.Cep, fornecedor?.Cep, transportadora?.Cep}).Result;
            }
        }

        /// <summary>
        /// The choice is made on the document string, but Documento is constructed from the whole
        /// chosen Pessoa.
        /// </summary>
        private void SetarDocumento(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Documento.IsNotNullOrEmpty()) {
                Documento = new Documento(cliente);
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Documento.IsNotNullOrEmpty()) {
                Documento = new Documento(fornecedor);
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Documento.IsNotNullOrEmpty()) {
                Documento = new Documento(transportadora);
                return;
            }
        }

        private void SetarEmail(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Email.IsNotNullOrEmpty()) {
                Email = new Email(cliente);
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Email.IsNotNullOrEmpty()) {
                Email = new Email(fornecedor);
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Email.IsNotNullOrEmpty()) {
                Email = new Email(transportadora);
                return;
            }
        }

        /// <summary>
        /// A new Telefone replaces any earlier one on every call.
        /// </summary>
        private void SetarTelefone(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            Telefone = new Telefone();
            // Principal, Celular and Fax are each chosen independently. A cliente with only a
            // landline and a fornecedor with only a mobile give Principal from cliente and Celular
            // from fornecedor.
            if (cliente.IsNotNull() && cliente.Telefone.IsNotNullOrEmpty()) {
                Telefone.SetarTelefonePrincipal(cliente.Telefone);
            }
            else if (fornecedor.IsNotNull() && fornecedor.Telefone.IsNotNullOrEmpty()) {
                Telefone.SetarTelefonePrincipal(fornecedor.Telefone);
            }
            else if (transportadora.IsNotNull() && transportadora.Telefone.IsNotNullOrEmpty()) {
                Telefone.SetarTelefonePrincipal(transportadora.Telefone);
            }
            if (cliente.IsNotNull() && cliente.Celular.IsNotNullOrEmpty()) {
                Telefone.SetarCelular(cliente.Celular);
            }
            else if (fornecedor.IsNotNull() && fornecedor.Celular.IsNotNullOrEmpty()) {
                Telefone.SetarCelular(fornecedor.Celular);
            }
            else if (transportadora.IsNotNull() && transportadora.Celular.IsNotNullOrEmpty()) {
                Telefone.SetarCelular(transportadora.Celular);
            }
            if (cliente.IsNotNull() && cliente.Fax.IsNotNullOrEmpty()) {
                Telefone.SetarFax(cliente.Fax);
            }
            else if (fornecedor.IsNotNull() && fornecedor.Fax.IsNotNullOrEmpty()) {
                Telefone.SetarFax(fornecedor.Fax);
            }
            else if (transportadora.IsNotNull() && transportadora.Fax.IsNotNullOrEmpty()) {
                Telefone.SetarFax(transportadora.Fax);
            }
            // The early returns end the whole method because Contato is its last step; a step
            // added below them would be skipped whenever a contact is found.
            if (cliente.IsNotNull() && cliente.Contato.IsNotNullOrEmpty()) {
                Telefone.SetarContato(cliente.Contato);
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Contato.IsNotNullOrEmpty()) {
                Telefone.SetarContato(fornecedor.Contato);
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Contato.IsNotNullOrEmpty()) {
                Telefone.SetarContato(transportadora.Contato);
                return;
            }
        }

        private void SetarObservacao(Pessoa cliente, Pessoa fornecedor, Pessoa transportadora) {
            if (cliente.IsNotNull() && cliente.Observacao.IsNotNullOrEmpty()) {
                Observacao = cliente.Observacao;
                return;
            }
            if (fornecedor.IsNotNull() && fornecedor.Observacao.IsNotNullOrEmpty()) {
                Observacao = fornecedor.Observacao;
                return;
            }
            if (transportadora.IsNotNull() && transportadora.Observacao.IsNotNullOrEmpty()) {
                Observacao = transportadora.Observacao;
                return;
            }
        }

        /// <summary>
        /// Only the first letter counts, case-insensitively: "m" or "Masculino" give Masculino, "F"
        /// gives Feminino, and anything else, including null or empty, gives Nenhum.
        /// </summary>
        private void SetarSexo(string sexo) {
            if (sexo.IsNullOrEmpty()) {
                Sexo = Sexo.Nenhum;
                return;
            }
            if (sexo.ToUpper().StartsWith("M")) {
                Sexo = Sexo.Masculino;
                return;
            }
            if (sexo.ToUpper().StartsWith("F")) {
                Sexo = Sexo.Feminino;
                return;
            }
            Sexo = Sexo.Nenhum;
        }

        /// <summary>
        /// Same rule as the merge path for one record: a valid address is copied; otherwise, and
        /// only if the flag is set, this record's CEP is looked up, blocking on Result.
        /// </summary>
        private void SetarEndereco(Pessoa pessoa) {
            if (pessoa.EnderecoValido) {
                Endereco = new Endereco(pessoa);
                return;
            }
            if (_preencherEnderecoAtravesDaPesquisaDoCep) {
                Endereco = CepService.ConsultarCep(new[] {pessoa.Cep}).Result;
                return;
            }
        }

        /// <summary>
        /// An empty document leaves Documento null, which later makes ValidarTipoPessoa choose
        /// PessoaFisica and ValidarClassificacao choose NaoContribuinte.
        /// </summary>
        private void SetarDocumento(Pessoa pessoa) {
            if (pessoa.Documento.IsNullOrEmpty()) {
                return;
            }
            Documento = new Documento(pessoa);
        }

        private void SetarEmail(Pessoa pessoa) {
            if (pessoa.Email.IsNullOrEmpty()) {
                return;
            }
            Email = new Email(pessoa);
        }

        /// <summary>
        /// Unlike the merge path, all four values are copied even when null or empty.
        /// </summary>
        private void SetarTelefone(Pessoa pessoa) {
            Telefone = new Telefone();
            Telefone.SetarTelefonePrincipal(pessoa.Telefone);
            Telefone.SetarCelular(pessoa.Celular);
            Telefone.SetarFax(pessoa.Fax);
            Telefone.SetarContato(pessoa.Contato);
        }

        /// <summary>
        /// Empresa only when a Documento exists and its Cnpj is non-empty. A null Documento makes
        /// the whole expression null, which is not equal to true, so the result is PessoaFisica.
        /// </summary>
        private void ValidarTipoPessoa() {
            TipoPessoa = Documento?.Cnpj.IsNotNullOrEmpty() == true
                ? TipoPessoa.Empresa
                : TipoPessoa.PessoaFisica;
        }

        /// <summary>
        /// ContribuinteICMS only when Documento has a non-empty Ie; a null Documento or an empty Ie
        /// gives NaoContribuinte.
        /// </summary>
        private void ValidarClassificacao() {
            Classificacao = !string.IsNullOrEmpty(Documento?.Ie)
                ? TipoClassificacao.ContribuinteICMS
                : TipoClassificacao.NaoContribuinte;
        }
        /// <summary>
        /// Set once in the constructor from the caller's counter.
        /// </summary>
        public int Id { get; }
        /// <summary>
        /// Replaced by a new list on each SetarPessoa call rather than appended to.
        /// </summary>
        public List<TipoCadastroPessoa> TiposCadastro { get; private set; }
        public TipoPessoa TipoPessoa { get; private set; }
        public TipoClassificacao Classificacao { get; private set; }
        public bool Ativo { get; private set; }
        public string Nome { get; private set; }
        public string NomeFantasia { get; private set; }
        public string NomeResponsavel { get; private set; }
        public DateTime DataNascimento { get; private set; }
        public string NomePai { get; private set; }
        public string NomeMae { get; private set; }
        public Sexo Sexo { get; private set; }
        public string Conjuge { get; private set; }
        public string Apelido { get; private set; }
        public decimal LimiteDeCredito { get; private set; }
        public DateTime DataUltimaVenda { get; private set; }
        public DateTime DataUltimaCompra { get; private set; }
        public string Observacao { get; private set; }
        /// <summary>
        /// Null when no record had a valid address and no CEP lookup was allowed.
        /// </summary>
        public Endereco Endereco { get; private set; }
        public Documento Documento { get; private set; }
        public Email Email { get; private set; }
        public Telefone Telefone { get; private set; }
    }
}
