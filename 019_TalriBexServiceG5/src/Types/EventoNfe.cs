namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// All members except RetornoLoteNfe carry explicit six-digit event codes. RetornoLoteNfe takes
    /// the implicit value 0, because the first member without an initializer is 0.
    /// </summary>
    public enum EventoNfe
    {
        /// <summary>
        /// Evento que simboliza o retorno de um Lote de envio da NFE.
        /// </summary>
        RetornoLoteNfe,
        /// <summary>
        /// Evento que simboliza uma NFe denegada.
        /// </summary>
        UsoDenegado = 110101,
        /// <summary>
        /// Evento que simboliza uma autorização de uso da NFe. Usado quando a NFe não recebeu os eventos permitidos que simbolizam uma autorização de uso.
        /// </summary>
        AutorizacaoDeUsoNfe = 110100,
        /// <summary>
        /// Evento que simboliza o cancelamento de uma NFe.
        /// </summary>
        EventoCancelamentoNfe = 110111,
        /// <summary>
        /// Evento de registro de CCe.
        /// </summary>
        EventoCce = 110110,
        /// <summary>
        /// Evento para simbolizar que a transportadora confirmou a operação de transporte de uma operação.
        /// </summary>
        ConfirmacaoDaOperacao = 210200,
        /// <summary>
        /// Evento para simbolizar que a empresa com o CNPJ do destinatário tomou ciência da NFe.
        /// </summary>
        CienciaDaOperacao = 210210,
        /// <summary>
        /// Evento para simbolizar que a empresa com o CNPJ do destinatário tomou ciência e NÃO realizou a operação de NFe.
        /// </summary>
        DesconhecimentoDaOperacao = 210220,
        /// <summary>
        /// Evento para simbolizar que a transportadora NÃO confirmou a operação da NFe.
        /// </summary>
        OperacaoNaoRealizada = 210240
    }
}
