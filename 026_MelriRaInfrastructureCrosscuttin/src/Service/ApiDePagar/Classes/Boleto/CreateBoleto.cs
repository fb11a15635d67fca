/*
 * Builds the body of a new slip through chained Com calls, each setting one field and returning
 * the same instance, then sent as JSON to v2/transacoes/boleto. The payer is filled separately
 * through PagadorBuilder and attached with ComPagador. The date is a string and the amount a
 * decimal, both sent as given.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// A slip (boleto) to issue: kind, issuing system, the company's CNPJ, value, the platform account, due date, reference, instalment, origin, whether a test, and the payer.
    /// </summary>
    public class CreateBoleto : IApiDePagar
    {
        public static CreateBoleto Criar()
        {
            return new CreateBoleto();
        }

        public string tipo { get; set; }

        public string sistema { get; set; }

        public string cnpj { get; set; }

        /// <summary>
        /// A decimal, so Newtonsoft writes it as a JSON number without float rounding.
        /// </summary>
        public decimal valor { get; set; }

        public string conta { get; set; }

        public string data_de_vencimento { get; set; }

        public string referencia { get; set; }

        public int parcela { get; set; }

        public string origem { get; set; }

        /// <summary>
        /// Serialized as a JSON boolean and sent with every slip, false unless ComTeste sets it.
        /// </summary>
        public bool teste { get; set; }

        public Pagador pagador { get; set; }

        public CreateBoleto ComTipo(string valor)
        {
            tipo = valor;
            return this;
        }

        public CreateBoleto ComSistema(string valor)
        {
            sistema = valor;
            return this;
        }

        public CreateBoleto ComCnpj(string valor)
        {
            cnpj = valor;
            return this;
        }

        public CreateBoleto ComValor(decimal valor)
        {
            this.valor = valor;
            return this;
        }

        public CreateBoleto ComConta(string valor)
        {
            conta = valor;
            return this;
        }

        public CreateBoleto ComDataVencimento(string valor)
        {
            data_de_vencimento = valor;
            return this;
        }

        public CreateBoleto ComReferencia(string valor)
        {
            referencia = valor;
            return this;
        }

        public CreateBoleto ComParcela(int valor)
        {
            parcela = valor;
            return this;
        }

        public CreateBoleto ComOrigem(string valor)
        {
            origem = valor;
            return this;
        }

        public CreateBoleto ComTeste(bool valor)
        {
            teste = valor;
            return this;
        }

        /// <summary>
        /// Excluded from serialization, so the path is not sent as a body field.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => "v2/transacoes/boleto";
        /// <summary>
        /// Takes the builder's own Pagador instance, not a copy, so later Com calls on the same
        /// builder also change this slip's payer.
        /// </summary>
        public CreateBoleto ComPagador(PagadorBuilder valor)
        {
            pagador = valor.Criar();
            return this;
        }
    }
}
