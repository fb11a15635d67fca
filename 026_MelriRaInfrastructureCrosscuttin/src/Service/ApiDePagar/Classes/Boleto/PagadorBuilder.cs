/*
 * Fills one Pagador field by field through chained calls and hands it to CreateBoleto.ComPagador.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// Builds the payer of a slip.
    /// </summary>
    public class PagadorBuilder
    {
        /// <summary>
        /// One Pagador per builder, created with the builder; every setter writes into it.
        /// </summary>
        private readonly Pagador _pagador = new Pagador();
        public PagadorBuilder ComCnpjCpf(string valor) { _pagador.cnpj_cpf = valor; return this; }
        public PagadorBuilder ComPessoa(string valor) { _pagador.pessoa = valor; return this; }
        public PagadorBuilder ComNome(string valor) { _pagador.nome = valor; return this; }
        public PagadorBuilder ComLogradouro(string valor) { _pagador.logradouro = valor; return this; }
        public PagadorBuilder ComNumero(string valor) { _pagador.numero = valor; return this; }
        public PagadorBuilder ComBairro(string valor) { _pagador.bairro = valor; return this; }
        public PagadorBuilder ComComplemento(string valor) { _pagador.complemento = valor; return this; }
        public PagadorBuilder ComCidade(string valor) { _pagador.cidade = valor; return this; }
        /// <summary>
        /// Returns the same instance on each call, so two calls give one shared payer.
        /// </summary>
        public Pagador Criar() => _pagador;
    }
}
