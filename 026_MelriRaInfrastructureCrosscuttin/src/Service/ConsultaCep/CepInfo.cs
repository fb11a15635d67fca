namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep
{
    /// <summary>
    /// Address found for a postal code (CEP): street, district and the IBGE code of the town.
    /// </summary>
    public class CepInfo
    {
        public CepInfo(string cep, string logradouro, string bairro, string codigoIbge)
        {
            Cep = cep;
            Logradouro = logradouro;
            Bairro = bairro;
            CodigoIbge = codigoIbge;
        }

        public string Cep { get; }

        public string Logradouro { get; }

        public string Bairro { get; }

        public string CodigoIbge { get; }
    }
}
