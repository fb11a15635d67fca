/*
 * Takes a snapshot of a Pessoa's identification and address data so that a movement keeps the
 * values as they were. The short constructor copies only the id, name and classification. The long
 * one copies every field and also stores the two indicators, which it receives as integers.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceDfe.Objects.Pessoas;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class PessoaHistorico
    {
        /// <summary>
        /// No null check here, so a null pessoa throws NullReferenceException. The properties this
        /// constructor does not copy keep their defaults.
        /// </summary>
        public PessoaHistorico(Pessoa pessoa)
        {
            IdPessoa = pessoa.Id;
            Nome = pessoa.Nome;
            Classificacao = pessoa.TipoClassificacao;
        }

        public PessoaHistorico(Pessoa pessoa, int indicadorOperacaoConsumidorFinal, int indicadorIeDestinatario)
        {
            // A null pessoa leaves every property at its default (0, null, or the enum value 0),
            // indicators included.
            if (pessoa == null) return;

            IdPessoa = pessoa.Id;
            TipoPessoa = pessoa.TipoPessoa;
            Nome = pessoa.Nome;
            // CNPJ is preferred; CPF is used only when CNPJ is null or empty.
            Documento = pessoa.Cnpj.IsNotNullOrEmpty() ? pessoa.Cnpj : pessoa.Cpf;
            Ie = pessoa.Ie;
            Suframa = pessoa.Suframa;
            Telefone = pessoa.Telefone;
            Classificacao = pessoa.TipoClassificacao;
            // The casts do no range check, so a number with no named enum member is stored as is.
            IndicadorOperacaoConsumidorFinal = (TipoIndicadorOperacaoConsumidorFinal) indicadorOperacaoConsumidorFinal;
            IndicadorIeDestinatario = (TipoIndicadorIeDestinatario)indicadorIeDestinatario;
            EmailPrincipal = pessoa.Email;
            Numero = pessoa.Numero;
            Logradouro = pessoa.Logradouro;
            Bairro = pessoa.Bairro;
            Cep = pessoa.Cep;
            Complemento = pessoa.Complemento;
            SiglaUf = pessoa.SiglaUf;
            CodigoIbgeMunicipio = pessoa.CodigoIbgeMunicipio;
            CodigoBacenPais = pessoa.CodigoBacenPais;
        }

        public int IdPessoa { get; private set; }
        public TipoPessoa TipoPessoa { get; private set; }
        public string Nome { get; private set; }
        public string Documento { get; private set; }
        public string Ie { get; private set; }
        public string Suframa { get; private set; }
        public string Telefone { get; private set; }
        public TipoClassificacao Classificacao { get; private set; }
        public TipoIndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; private set; }
        public TipoIndicadorIeDestinatario IndicadorIeDestinatario { get; private set; }
        public string EmailPrincipal { get; private set; }
        public string Numero { get; private set; }
        public string Logradouro { get; private set; }
        public string Bairro { get; private set; }
        public string Cep { get; private set; }
        public string Complemento { get; private set; }
        public string SiglaUf { get; private set; }
        public int CodigoIbgeMunicipio { get; private set; }
        public int CodigoBacenPais { get; private set; }
    }
}
