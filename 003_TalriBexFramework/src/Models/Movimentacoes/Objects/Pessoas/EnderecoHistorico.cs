namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas
{
    /// <summary>
    /// The address of a movement's party as it stood at the movement; the town and the country go
    /// by their IBGE and BACEN codes.
    /// </summary>
    public class EnderecoHistorico
    {
        public EnderecoHistorico(string numero, string logradouro, string bairro, string cep, string complemento, string codigoPostal,
            int codigoIbgeMunicipio, int codigoBacenPais)
        {
            Numero = numero;
            Logradouro = logradouro;
            Bairro = bairro;
            Cep = cep;
            Complemento = complemento;
            CodigoPostal = codigoPostal;
            CodigoIbgeMunicipio = codigoIbgeMunicipio;
            CodigoBacenPais = codigoBacenPais;
        }

        public string Numero { get; }
        public string Logradouro { get; }
        public string Bairro { get; }
        public string Cep { get; }
        public string Complemento { get; }
        public string CodigoPostal { get; }
        public int CodigoIbgeMunicipio { get; }
        public int CodigoBacenPais { get; }
    }

    /// <summary>
    /// No address given.
    /// </summary>
    public class EnderecoHistoricoNull : EnderecoHistorico
    {
        public EnderecoHistoricoNull() : base(null, null, null, null, null, null, 0, 0)
        {
        }
    }
}
