namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.CodigoMovimento
{
    /// <summary>
    /// Codes 1 and 35 to 41 apply only to SIGCB slip emission, per their notes; the rest overlap
    /// the SICOB enum.
    /// </summary>
    public enum EnumCodigoMovimentoCaixaSigcb
    {
        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        SolicitacaoImpressaoTitulosConfirmada = 01,

        EntradaConfirmada = 02,

        EntradaRejeitada = 03,

        TransferenciaCarteiraEntrada = 04,

        TransferenciaCarteiraBaixa = 05,

        Liquidacao = 06,

        /// <summary>
        /// Discount codes 7 and 8 exist here but not in the SICOB enum.
        /// </summary>
        ConfirmacaoRecebimentoInstrucaoDesconto = 07,

        ConfirmacaoRecebimentoCancelamentoDesconto = 08,

        Baixa = 09,

        ConfirmacaoRecebimentoInstrucaoAbatimento = 12,

        ConfirmacaoRecebimentoInstrucaoCancelamentoAbatimento = 13,

        ConfirmacaoRecebimentoInstrucaoAlteracaoVencimento = 14,

        ConfirmacaoRecebimentoInstrucaoProtesto = 19,

        ConfirmacaoRecebimentoInstrucaoSustacaoProtesto = 20,

        RemessaCartorio = 23,

        RetiradaCartorio = 24,

        ProtestadoBaixado = 25,

        InstrucaoRejeitada = 26,

        ConfirmacaoPedidoAlteracaoOutrosDados = 27,

        DebitoTarifas = 28,

        /// <summary>
        /// Codes 35 to 41 reuse numbers SICOB gives other meanings, such as 36 for email
        /// confirmation there.
        /// </summary>
        AlteracaoDadosRejeitada = 30,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        ConfirmacaoInclusaoBancoSacado = 35,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        ConfirmacaoAlteracaoBancoSacado = 36,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        ConfirmacaoExclusaoBancoSacado = 37,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        EmissaoBloquetosBancoSacado = 38,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        ManutencaoSacadoRejeitada = 39,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        EntradaTituloViaBancoSacadoRejeitada = 40,

        /// <summary>
        /// Apenas para emissão de títulos via SIGCB (Bloqueto Pronto)
        /// </summary>
        ManutencaoBancoSacadoRejeitada = 41,

        /// <summary>
        /// 43 has no member here; casting it gives an unnamed value.
        /// </summary>
        EstornoBaixaLiquidacao = 44,

        AlteracaoDados = 45
    }
}
