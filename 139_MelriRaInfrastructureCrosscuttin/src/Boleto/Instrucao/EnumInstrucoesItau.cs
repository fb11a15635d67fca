/*
 * Gives each boleto instruction an integer value and a Portuguese description through
 * DescricaoAttribute. Values run from 2 to 92 with gaps, then jump to 997, 998 and 999 for fine,
 * interest and discount, the same names and values EnumInstrucoesSafra and EnumInstrucoesDaycoval
 * end with. No two members share a value, so an integer maps back to at most one name. An integer
 * in a gap, such as 1, 4 or 36, casts to a value with no name and no description.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public enum EnumInstrucoesItau
    {
        /// <summary>
        /// Numbering starts at 2. The 5-day and 30-day Devolver members take 2 and 3, while 10, 15
        /// and 20 days continue at 6, 7 and 8, so the day count cannot be worked out from the
        /// value.
        /// </summary>
        [DescricaoAttribute("Devolver após 5 dias do vencimento.")]
        DevolverApos05DiasDoVencimento = 2,
        [DescricaoAttribute("Devolver após 30 dias do vencimento.")]
        DevolverApos30DiasDoVencimento = 3,
        [DescricaoAttribute("Receber conforme instrução do próprio título.")]
        ReceberConformeInstrucaoDoProprioTitulo = 5,
        [DescricaoAttribute("Devolver após 10 dias do vencimento.")]
        DevolverApos10DiasDoVencimento = 6,
        [DescricaoAttribute("Devolver após 15 dias do vencimento.")]
        DevolverApos15DiasDoVencimento = 7,
        [DescricaoAttribute("Devolver após 20 dias do vencimento.")]
        DevolverApos20DiasDoVencimento = 8,
        /// <summary>
        /// Despite its generic name, the description fixes the delay at 5 business days, unlike the
        /// XX-day protest members at 34, 35, 81 and 82.
        /// </summary>
        [DescricaoAttribute("Protestar após 5 dias úteis.")]
        Protestar = 9,
        [DescricaoAttribute("Não protestar.")]
        NaoProtestar = 10,
        [DescricaoAttribute("Devolver após 25 dias do vencimento.")]
        DevolverApos25DiasDoVencimento = 11,
        [DescricaoAttribute("Devolver após 35 dias do vencimento.")]
        DevolverApos35DiasDoVencimento = 12,
        [DescricaoAttribute("Devolver após 40 dias do vencimento.")]
        DevolverApos40DiasDoVencimento = 13,
        [DescricaoAttribute("Devolver após 45 dias do vencimento.")]
        DevolverApos45DiasDoVencimento = 14,
        [DescricaoAttribute("Devolver após 50 dias do vencimento.")]
        DevolverApos50DiasDoVencimento = 15,
        [DescricaoAttribute("Devolver após 55 dias do vencimento.")]
        DevolverApos55DiasDoVencimento = 16,
        [DescricaoAttribute("Devolver após 60 dias do vencimento.")]
        DevolverApos60DiasDoVencimento = 17,
        [DescricaoAttribute("Devolver após 90 dias do vencimento.")]
        DevolverApos90DiasDoVencimento = 18,
        [DescricaoAttribute("Não receber após 5 dias do vencimento.")]
        NaoReceberApos05DiasDoVencimento = 19,
        [DescricaoAttribute("Não receber após 10 dias do vencimento.")]
        NaoReceberApos10DiasDoVencimento = 20,
        [DescricaoAttribute("Não receber após 15 dias do vencimento.")]
        NaoReceberApos15DiasDoVencimento = 21,
        [DescricaoAttribute("Não receber após 20 dias do vencimento.")]
        NaoReceberApos20DiasDoVencimento = 22,
        [DescricaoAttribute("Não receber após 25 dias do vencimento.")]
        NaoReceberApos25DiasDoVencimento = 23,
        [DescricaoAttribute("Não receber após 30 dias do vencimento.")]
        NaoReceberApos30DiasDoVencimento = 24,
        [DescricaoAttribute("Não receber após 35 dias do vencimento.")]
        NaoReceberApos35DiasDoVencimento = 25,
        [DescricaoAttribute("Não receber após 40 dias do vencimento.")]
        NaoReceberApos40DiasDoVencimento = 26,
        [DescricaoAttribute("Não receber após 45 dias do vencimento.")]
        NaoReceberApos45DiasDoVencimento = 27,
        [DescricaoAttribute("Não receber após 50 dias do vencimento.")]
        NaoReceberApos50DiasDoVencimento = 28,
        [DescricaoAttribute("Não receber após 55 dias do vencimento.")]
        NaoReceberApos55DiasDoVencimento = 29,
        /// <summary>
        /// Value 30 breaks the run of "Não receber após N dias" members. That run goes from 19 to
        /// 29 for 5 to 55 days and resumes at 31 for 60 days. This description has no placeholder
        /// for the amount.
        /// </summary>
        [DescricaoAttribute("Importância de desconto por dia")]
        ImportanciaDeDescontoPorDia = 30, 
        [DescricaoAttribute("Não receber após 60 dias do vencimento.")]
        NaoReceberApos60DiasDoVencimento = 31,
        [DescricaoAttribute("Não receber após 90 dias do vencimento.")]
        NaoReceberApos90DiasDoVencimento = 32,
        [DescricaoAttribute("Conceder abatimento ref. à PIS-PASEP/COFIN/CSSL, mesmo após vencimento.")]
        ConcederAbatimentoRefaPisPasepCofinCsslMesmoAposVencimento = 33,
        /// <summary>
        /// The XX in this description and the next is a placeholder. The enum stores no day count,
        /// so the number of days is not held by this type.
        /// </summary>
        [DescricaoAttribute("Protestar após XX dias corridos do vencimento.")]
        ProtestarAposXXDiasCorridosDoVencimento = 34,
        [DescricaoAttribute("Protestar após XX dias úteis do vencimento.")]
        ProtestarAposXXDiasUteisDoVencimento = 35,    
        /// <summary>
        /// Value 36 is skipped between 35 and 37, as are 41, 44, 46 and several later numbers.
        /// </summary>
        [DescricaoAttribute("Receber até o último dia do mês de vencimento.")]
        ReceberAteoUltimoDiaDoMêsDeVencimento = 37,
        [DescricaoAttribute("Conceder desconto mesmo após vencimento.")]
        ConcederDescontoMesmoAposVencimento = 38,
        [DescricaoAttribute("Não receber após o vencimento.")]
        NaoReceberAposOVencimento = 39,
        [DescricaoAttribute("Conceder desconto conforme nota de crédito.")]
        ConcederDescontoConformeNotaDeCredito = 40,
        [DescricaoAttribute("Protesto para fins falimentares.")]
        ProtestoParaFinsFalimentares = 42,
        [DescricaoAttribute("Sujeito a protesto se não for pago no vencimento.")]
        SujeitoAProtestoSeNaoForPagoNoVencimento = 43,
        [DescricaoAttribute("Tem dia da graça.")]
        TemDiaDaGraca = 45,
        [DescricaoAttribute("Dispensar juros/comissão de permanência.")]
        DispensarJurosComissaoDePermanencia = 47,
        [DescricaoAttribute("Receber somente com a parcela anterior quitada.")]
        ReceberSomenteComAParcelaAnteriorQuitada = 51,
        [DescricaoAttribute("Efetuar o pagamento somente através deste boleto e na rede bancária.")]
        EfetuarOPagamentoSomenteAtravesDesteBoletoENaRedeBancaria = 52,
        [DescricaoAttribute("Após vencimento pagável somente na empresa.")]
        AposVencimentoPagavelSomenteNaEmpresa = 54,
        /// <summary>
        /// The text speaks of adding the title value to the mora/multa field, but the member only
        /// names the instruction and carries no amount.
        /// </summary>
        [DescricaoAttribute("Somar valor do título ao valor do campo mora/multa caso exista.")]
        SomarValorDoTituloAoValorDoCampoMoraMultaCasoExista = 57,
        [DescricaoAttribute("Devolver após 365 dias de vencido.")]
        DevolverApos365DiasDeVencido = 58,
        [DescricaoAttribute("Cobrança negociada. Pagável somente por este boleto na rede bancária.")]
        CobrancaNegociadaPagavelSomentePorEsteBoletoNaRedeBancaria = 59,
        [DescricaoAttribute("Título entregue em penhor em favor do cedente acima.")]
        TituloEntregueEmPenhorEmFavorDoCedenteAcima = 61,
        [DescricaoAttribute("Título transferido a favor do cedente.")]
        TituloTransferidoAFavorDoCedente = 62,
        [DescricaoAttribute("Sujeito a negativação após o vencimento.")]
        SujeitoNegativacaoAposVencimento = 66,
        [DescricaoAttribute("Valor da ida engloba multa de 10% pro rata.")]
        ValorDaIdaEnglobaMultaDe10ProRata = 78,
        /// <summary>
        /// Per its description, this member applies only to titles due on sight.
        /// </summary>
        [DescricaoAttribute("Cobrar juros após 15 dias da emissão (para títulos com vencimento à vista).")]
        CobrarJurosApos15DiasDaEmissao = 79,
        [DescricaoAttribute("Pagamento em cheque: somente receber com cheque de emissão do sacado.")]
        PagamentoEmChequeSomenteReceberComChequeDeEmissaoDoSacado = 80,
        /// <summary>
        /// Values 81 and 82 repeat the wording of 34 and 35. They differ only by the leading code
        /// in the text and the suffix in the name, so a lookup by description text still tells them
        /// apart.
        /// </summary>
        [DescricaoAttribute("81 Protestar após XX dias corridos do vencimento.")]
        ProtestarAposXXDiasCorridosDoVencimento81 = 81,
        [DescricaoAttribute("82 Protestar após XX dias úteis do vencimento.")]
        ProtestarAposXXDiasUteisDoVencimento82 = 82,
        [DescricaoAttribute("Operação Red a vendor.")]
        OperacaoRedAVendor = 83,
        [DescricaoAttribute("Após vencimento consultar a agência cedente.")]
        AposVencimentoConsultarAAgenciaCedente = 84,
        [DescricaoAttribute("Antes do vencimento ou após 15 dias, pagável somente em nossa sede.")]
        AntesDoVencimentoOuApos15DiasPagavelSomenteEmNossaSede = 86,
        [DescricaoAttribute("Não receber antes do vencimento.")]
        NaoReceberAntesDoVencimento = 88,
        [DescricaoAttribute("No vencimento pagável em qualquer agência bancária.")]
        NoVencimentoPagavelEmQualquerAgenciaBancaria = 89,
        /// <summary>
        /// Values 91 and 92 are open-ended XX-day forms of the fixed-day Não receber and Devolver
        /// members above.
        /// </summary>
        [DescricaoAttribute("Não receber após XX dias do vencimento.")]
        NaoReceberAposXXDiasDoVencimento = 91,
        [DescricaoAttribute("Devolver após XX dias do vencimento.")]
        DevolverAposXXDiasDoVencimento = 92,
        /// <summary>
        /// The texts for 997 to 999 hold DDMMAA and R$ placeholders for a date and an amount, which
        /// this enum does not store.
        /// </summary>
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
