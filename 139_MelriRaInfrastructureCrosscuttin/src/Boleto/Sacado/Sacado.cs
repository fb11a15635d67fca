using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Sacado
{
    /// <summary>
    /// The payer of a slip: CPF or CNPJ, name, address, and whether the slip may go to protest.
    /// </summary>
    public class Sacado
    {
        /// <summary>
        /// A payer without a CPF (11 digits) or CNPJ (14 digits), or without a name, is refused:
        /// the bank registers no slip without them.
        /// </summary>
        public Sacado(string cpfCnpj, string nome, Endereco endereco, bool naoProtestar)
        {
            CpfCnpj = cpfCnpj.ApenasNumeros();
            if (CpfCnpj.Length != 11 && CpfCnpj.Length != 14)
                throw new System.Exception("CPF/CNPJ do sacado inválido: " + cpfCnpj);
            if (string.IsNullOrWhiteSpace(nome))
                throw new System.Exception("Nome do sacado não informado.");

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
