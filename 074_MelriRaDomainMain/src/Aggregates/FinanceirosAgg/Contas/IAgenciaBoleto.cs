/*
 * Bank-slip agency settings: identity and beneficiary, carteira and cedente codes, contract and
 * convenio, fine, interest and discount rules, instructions, file layout and purpose, the starting
 * nosso número, and the account proxy.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.Solucoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public interface IAgenciaBoleto
    {
        ObjectId Id { get; }
        string Beneficiario { get; }
        Carteira Carteira { get; }
        string CodigoCedente { get; }
        string Contrato { get; }
        string Convenio { get; }
        /// <summary>
        /// The day counts are ints and the contract sets no range on them, so zero or negative
        /// values pass through to callers as they are.
        /// </summary>
        int DiasIniciarCobrancaDaMulta { get; }
        int DiasIniciarCobrancaDeJuro { get; }
        int DiasPrimeiraInstrucao { get; }
        int DiasSegundaInstrucao { get; }
        string DigitoCodigoCedente { get; }
        EspecieTitulo EspecieTitulo { get; }
        FinalidadeArquivoRemessaRetorno FinalidadeArquivoRemessaRetorno { get; }
        FormaCadastramento FormaCadastramento { get; }
        IdentificacaoAceiteNaoAceite IdentificacaoAceiteNaoAceite { get; }
        LayoutArquivoRemessaRetorno LayoutArquivoRemessaRetorno { get; }
        string LocalPagamento { get; }
        string Operacao { get; }
        string OutrasInstrucoes { get; }
        /// <summary>
        /// PercentualJuroMensal is named as monthly; neither it nor PercentualMulta fixes whether a
        /// value of 2 means 2% or 0.02.
        /// </summary>
        decimal PercentualJuroMensal { get; }
        decimal PercentualMulta { get; }
        Instrucao PrimeiraInstrucao { get; }
        Instrucao SegundaInstrucao { get; }
        /// <summary>
        /// Long starting value for the NossoNumero sequence.
        /// </summary>
        long SequenciaInicialNossoNumero { get; }
        Solucao SolucaoCef { get; }
        TipoCobranca TipoCobranca { get; }
        TipoDistribuicao TipoDistribuicao { get; }
        TipoEmissao TipoEmissao { get; }
        IContaBoletoProxy ContaBoletoProxy { get; }
        /// <summary>
        /// Number of days before the due date, used together with PercentualDesconto.
        /// </summary>
        int DiasAntesVencimentoParaAplicarDesconto { get; }
        decimal PercentualDesconto { get; }
    }
}
