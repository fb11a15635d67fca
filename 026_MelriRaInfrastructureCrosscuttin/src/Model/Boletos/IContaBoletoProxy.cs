/*
 * Defines the read-only account contract that ContaBoletoProxy fills and IBoletoProxy.ContaBoleto
 * returns; the using supplies TipoArquivo.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    /// <summary>
    /// The collection account of a bank slip: bank, branch and account, wallet, agreement, the
    /// bank's codes for kind, registration, distribution, issue and transmission, charges and
    /// instructions, and the layout of its remittance files.
    /// </summary>
    public interface IContaBoletoProxy
    {
        /// <summary>
        /// Only getters are declared, so code holding this interface can read the account but not
        /// change it.
        /// </summary>
        int CodigoBanco { get; }
        /// <summary>
        /// The int? members, EspecieTitulo through TipoTransmissao and Solucao, allow null, so an
        /// account can omit those codes; CodigoBanco and Carteira cannot.
        /// </summary>
        int? EspecieTitulo { get; }
        int? FormaCadastramento { get; }
        int? TipoCobranca { get; }
        int? TipoDistribuicao { get; }
        int? TipoEmissao { get; }
        int? TipoTransmissao { get; }
        string IdContaDePagar { get; }
        int? Solucao { get; }
        string NumeroAgencia { get; }
        string DigitoAgencia { get; }
        string NumeroConta { get; }
        string DigitoConta { get; }
        string Operacao { get; }
        int Carteira { get; }
        string VariacaoCarteira { get; }
        string CodigoCedente { get; }
        string DigitoCodigoCedente { get; }
        string Convenio { get; }
        string Contrato { get; }
        int FinalidadeArquivoRemessaRetorno { get; }
        string Aceite { get; }
        string LocalPagamento { get; }
        /// <summary>
        /// Rates are decimal, so a value such as 2.5 stays exact where a double could round it.
        /// </summary>
        decimal PercentualJuro { get; }
        decimal PercentualMulta { get; }
        int PrimeiraInstrucao { get; }
        int DiasPrimeiraInstrucao { get; }
        int SegundaInstrucao { get; }
        int DiasSegundaInstrucao { get; }
        int DiasIniciarCobrancaDeJuros { get; }
        int DiasIniciarCobrancaDeMulta { get; }
        string OutrasInstrucoes { get; }
        string Beneficiario { get; }
        int DiasAntesVencimentoParaAplicarDesconto { get; }
        decimal PercentualDesconto { get; }
        bool MostrarComprovanteEntrega { get; }
        bool FormatoCarne { get; }
        TipoArquivo TipoArquivo { get; }
        /// <summary>
        /// A member added here must also be added to ContaBoletoProxy's constructor and properties,
        /// or that class stops compiling.
        /// </summary>
        string CodigoExclusivoBanese { get; }
    }
}
