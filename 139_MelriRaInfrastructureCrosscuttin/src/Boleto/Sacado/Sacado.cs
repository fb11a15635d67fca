using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Sacado
{
    /// <summary>
    /// The payer of a slip: CPF or CNPJ, name, address, and whether the slip may go to protest.
    /// </summary>
    public class Sacado
    {
        public Sacado(string cpfCnpj, string nome, Endereco endereco, bool naoProtestar)
        {
            CpfCnpj = cpfCnpj.ApenasNumeros();
            Nome = nome;
            Endereco = endereco;
            NaoProtestar = naoProtestar;
            InformacoesSacado = new InformacoesSacado();
        }

        public string CpfCnpj { get; }
        public string Nome { get; }
        public Endereco Endereco { get; }
        public bool NaoProtestar { get; }
        public InformacoesSacado InformacoesSacado { get; }

        /// <summary>
        /// 1 for a person (CPF, 11 digits), 2 for a company (CNPJ).
        /// </summary>
        public int TipoInscricao => CpfCnpj.Length == 11 ? 1 : 2;
    }
}
