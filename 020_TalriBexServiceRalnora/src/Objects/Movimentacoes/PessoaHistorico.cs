/*
 * Read-only snapshot of a Pessoa for a movement. It holds identity, documents, classification,
 * contact and main address, plus two indicators derived from TipoPessoa and Ie. The Pessoa
 * constructor reads from the given person. The parameterless one describes a generic consumer with
 * empty strings and zero codes. Properties are assigned once during construction and are not
 * refreshed from the source person afterwards.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Types;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class PessoaHistorico
    {
        public PessoaHistorico(Pessoa pessoa)
        {
            // A null person leaves every property at its default, meaning null strings, zero
            // numbers and zero-valued enums. The parameterless constructor uses empty strings
            // instead.
            if (pessoa.IsNull()) return;

            IdPessoa = pessoa.Id;
            TipoPessoa = pessoa.TipoPessoa;
            Nome = pessoa.Nome;
            // Contribuinte takes the Cnpj and any other classification takes the Cpf.
            // pessoa.Documento must be non-null here, since it is dereferenced without a check.
            Documento = pessoa.Classificacao == TipoClassificacao.Contribuinte ? pessoa.Documento.Cnpj : pessoa.Documento.Cpf;
            Ie = pessoa.Documento.Ie;
            Rg = pessoa.Documento.Rg;
            Classificacao = pessoa.Classificacao;

            SetarIndicadorOperacaoConsumidorFinal(pessoa);
            SetarIndicadorIeDestinatario(pessoa);

            TelefonePrincipal = pessoa.Telefone?.NumeroTelefone;
            EmailPrincipal = pessoa.Email?.Endereco;

            Numero = pessoa.EnderecoPrincipal?.Numero;
            Logradouro = pessoa.EnderecoPrincipal?.Logradouro;
            Bairro = pessoa.EnderecoPrincipal?.Bairro;
            Cep = pessoa.EnderecoPrincipal?.Cep;
            Complemento = pessoa.EnderecoPrincipal?.Complemento;

            // CodigoPostal is always empty, even when Cep has a value.
            CodigoPostal = string.Empty;
            SiglaUf = pessoa.EnderecoPrincipal?.SiglaUf;
            // A missing main address yields zero codes here, while the string fields above become
            // null.
            CodigoIbgeMunicipio = pessoa.EnderecoPrincipal?.MunicipioCodigoIbge ?? 0;
            CodigoBacenPais = pessoa.EnderecoPrincipal?.PaisCodigoBacen ?? 0;
        }

        public PessoaHistorico()
        {
            IdPessoa = 0;
            Nome = "Pessoa Consumidor";
            Documento = string.Empty;
            Ie = string.Empty;
            Rg = string.Empty;
            Classificacao = TipoClassificacao.ConsumidorFinal;
            IndicadorOperacaoConsumidorFinal = IndicadorOperacaoConsumidor.ConsumidorFinal;
            IndicadorIeDestinatario = IndicadorIeDestinatario.NaoContribuinte;
            TelefonePrincipal = string.Empty;
            EmailPrincipal = string.Empty;
            Numero = string.Empty;
            Logradouro = string.Empty;
            Bairro = string.Empty;
            Cep = string.Empty;
            Complemento = string.Empty;
            CodigoPostal = string.Empty;
            SiglaUf = string.Empty;
            CodigoIbgeMunicipio = 0;
            CodigoBacenPais = 0;
        }

        private void SetarIndicadorOperacaoConsumidorFinal(Pessoa pessoa)
        {
            // A Fisica person whose Ie is null gives 1, and every other case gives 0. An empty but
            // non-null Ie counts as present here, unlike in the check below.
            IndicadorOperacaoConsumidorFinal = (IndicadorOperacaoConsumidor)(pessoa.TipoPessoa == TipoPessoa.Fisica && pessoa.Documento.Ie.IsNull() ? 1 : 0);
        }

        private void SetarIndicadorIeDestinatario(Pessoa pessoa)
        {
            // A Fisica person with null or empty Ie gives 9, and a Juridica person with null or
            // empty Ie gives 2. Anything else gives 1, so a Juridica person with Ie "" yields 2
            // and one with an Ie yields 1.
            IndicadorIeDestinatario = (IndicadorIeDestinatario)(pessoa.TipoPessoa == TipoPessoa.Fisica && pessoa.Documento.Ie.IsNullOrEmpty() ? 9 : pessoa.TipoPessoa == TipoPessoa.Juridica && pessoa.Documento.Ie.IsNullOrEmpty() ? 2 : 1);
        }

        public int IdPessoa { get; }
        public TipoPessoa TipoPessoa { get; }
        public string Nome { get; }
        public string Documento { get; }
        public string Ie { get; }
        public string Rg { get; }
        public TipoClassificacao Classificacao { get; }
        public IndicadorOperacaoConsumidor IndicadorOperacaoConsumidorFinal { get; private set; }
        public IndicadorIeDestinatario IndicadorIeDestinatario { get; private set; }
        public string TelefonePrincipal { get; }
        public string EmailPrincipal { get; }
        public string Numero { get; }
        public string Logradouro { get; }
        public string Bairro { get; }
        public string Cep { get; }
        public string Complemento { get; }
        public string CodigoPostal { get; }
        public string SiglaUf { get; }
        public int CodigoIbgeMunicipio { get; }
        public int CodigoBacenPais { get; }
    }
}
