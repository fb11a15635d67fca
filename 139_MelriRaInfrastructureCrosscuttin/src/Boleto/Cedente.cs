using MelriRa.Infrastructure.Crosscutting.Boleto.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto
{
    /// <summary>
    /// The payee (beneficiário) of a slip: name, CNPJ, its code and agreement at the bank, the
    /// wallet, the account and the address.
    /// </summary>
    public class Cedente
    {
        private string _cpfCnpj;

        public string Nome { get; set; }
        public string CpfCnpj { get => _cpfCnpj; set => _cpfCnpj = value.ApenasNumeros(); }
        public string Codigo { get; set; }
        public int DigitoCedente { get; set; }
        public string Convenio { get; set; }
        public string Contrato { get; set; }
        public string Carteira { get; set; }
        public string VariacaoCarteira { get; set; }
        public string Beneficiario { get; set; }
        public FinalidadeArquivoRemessaRetorno FinalidadeArquivoRemessaRetorno { get; set; }
        public TipoSolucao? TipoSolucao { get; set; }
        public ContaBancaria ContaBancaria { get; set; }
        public Endereco Endereco { get; set; }

        public int TipoInscricao => (CpfCnpj ?? string.Empty).Length == 11 ? 1 : 2;
    }
}
