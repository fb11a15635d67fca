/*
 * Takes a read-only snapshot of a Pessoa's identity, document, indicators, main contact and
 * address, or builds a fixed consumer placeholder when constructed without arguments. The Pessoa
 * constructor reads the nested objects once and then calls two private methods that derive the
 * indicators from TipoPessoa and Ie. Those two indicators are the only properties with a private
 * setter, because they are assigned from helper methods rather than directly in a constructor.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Types;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class PessoaHistorico
    {
        public PessoaHistorico(Pessoa pessoa)
        {
            // If IsNull reports pessoa as null, every property keeps its type default (null text,
            // zero codes, enum defaults). This differs from the placeholder values set by the
            // parameterless constructor.
            if (pessoa.IsNull()) return;

            CodigoPessoa = pessoa.Codigo.ToInt();
            TipoPessoa = pessoa.TipoPessoa;
            Nome = pessoa.Nome;
            // TipoPessoa is tested first, then Classificacao. An Estrangeiro gets
            // Cliente.Id_Estrangeiro, a Contribuinte gets the Cnpj, and anyone else gets the Cpf.
            // pessoa.Documento must be non-null, since it is dereferenced without a check.
            Documento = pessoa.TipoPessoa == TipoPessoa.Estrangeiro ? pessoa.Cliente.Id_Estrangeiro :
                        pessoa.Classificacao == Classificacao.Contribuinte ? pessoa.Documento.Cnpj : pessoa.Documento.Cpf;
            Ie = pessoa.Documento.Ie;
            Rg = pessoa.Documento.Rg;
            Suframa = pessoa.Documento.Suframa;
            Classificacao = pessoa.Classificacao;
            // Both indicator helpers read pessoa directly, so their position among these
            // assignments does not change the result.
            SetarIndicadorOperacaoConsumidorFinal(pessoa);
            SetarIndicadorIeDestinatario(pessoa);
            TelefonePrincipal = pessoa.Telefone?.Telefone;
            EmailPrincipal = pessoa.EnderecoEletronico?.Email;
            Numero = pessoa.EnderecoPrincipal?.Numero;
            Logradouro = pessoa.EnderecoPrincipal?.Endereco;
            Bairro = pessoa.EnderecoPrincipal?.Bairro;
            Cep = pessoa.EnderecoPrincipal?.Cep;
            Complemento = pessoa.EnderecoPrincipal?.Complemento;
            // CodigoPostal is set to empty here even when an address exists.
            CodigoPostal = string.Empty;
            SiglaUf = pessoa.EnderecoPrincipal?.SiglaUf;
            // A missing main address yields 0 for both numeric codes instead of throwing.
            CodigoIbgeMunicipio = pessoa.EnderecoPrincipal?.CidadeCodigoIbge ?? 0;
            CodigoBacenPais = pessoa.EnderecoPrincipal?.PaisCodigoBacen ?? 0;
        }

        /// <summary>
        /// Builds the consumer placeholder with CodigoPessoa 0, empty texts, NaoContribuinte and
        /// ConsumidorFinal. TipoPessoa is not assigned and keeps its enum default.
        /// </summary>
        public PessoaHistorico()
        {
            CodigoPessoa = 0;
            Nome = "Pessoa Consumidor";
            Documento = string.Empty;
            Ie = string.Empty;
            Rg = string.Empty;
            Suframa = string.Empty;
            Classificacao = Classificacao.NaoContribuinte;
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

        public int CodigoPessoa { get; }
        public TipoPessoa TipoPessoa { get; }
        public string Nome { get; }
        public string Documento { get; }
        public string Ie { get; }
        public string Rg { get; }
        public string Suframa { get; }
        public Classificacao Classificacao { get; }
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


        /// <summary>
        /// Only a Fisica whose Ie passes IsNull is ConsumidorFinal; every other case is
        /// NaoConsumidorFinal. This check uses IsNull, whereas the Ie check below uses
        /// IsNullOrEmpty.
        /// </summary>
        private void SetarIndicadorOperacaoConsumidorFinal(Pessoa pessoa)
        {
            IndicadorOperacaoConsumidorFinal = pessoa.TipoPessoa == TipoPessoa.Fisica && pessoa.Documento.Ie.IsNull() ? IndicadorOperacaoConsumidor.ConsumidorFinal : IndicadorOperacaoConsumidor.NaoConsumidorFinal;
        }

        /// <summary>
        /// A Fisica without Ie gives NaoContribuinte, and a Juridica without Ie gives Isento.
        /// Everything else gives Contribuinte, including any Estrangeiro and anyone with an Ie; for
        /// example, a Juridica with Ie "" becomes Isento.
        /// </summary>
        private void SetarIndicadorIeDestinatario(Pessoa pessoa)
        {
            IndicadorIeDestinatario = 
                pessoa.TipoPessoa == TipoPessoa.Fisica && pessoa.Documento.Ie.IsNullOrEmpty() ? IndicadorIeDestinatario.NaoContribuinte 
                    : pessoa.TipoPessoa == TipoPessoa.Juridica && pessoa.Documento.Ie.IsNullOrEmpty() ? IndicadorIeDestinatario.Isento 
                    : IndicadorIeDestinatario.Contribuinte;
        }
    }
}
