namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// Who pays a slip: document (CPF/CNPJ), kind of person (1 natural, 2 legal), name and address.
    /// </summary>
    public class Pagador
    {
        public string cnpj_cpf { get; set; }

        public string pessoa { get; set; }

        public string nome { get; set; }

        public string logradouro { get; set; }

        public string numero { get; set; }

        public string bairro { get; set; }

        public string complemento { get; set; }

        public string cidade { get; set; }
    }
}
