/*
 * Kinds of a notification message. Each has an explicit value from 0 to 35, with no aliases and no
 * gaps, so every name maps to exactly one number.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a notification message.
    /// </summary>
    public enum TipoMensagemNotificacao
    {
        /// <summary>
        /// Undefined is 0, the default value of an unassigned field of this type.
        /// </summary>
        Undefined = 0,
        Automacao = 1,
        Tarefa = 2,
        Aviso = 3,
        NovoPedido = 4,
        NotificacaoPorIdentificador = 5,
        Sistema_Geral = 6,
        AvisoGlobal = 7,
        NotaFnrh = 8,
        ListaCaixa = 9,
        Requisicao = 10,
        AbrirUrlNoNavegador = 11,
        MostrarMensagemPopup = 12,
        RegistrarEntrega = 13,
        GeracaoAutomaticaRelatorios = 14,
        Alerta = 15,
        CartaoCreditoCobranca = 16,
        MovimentacaoSaidaLista = 17,
        Manuais = 18,
        AlterarFormulario = 19,
        /// <summary>
        /// Sistema (20) is separate from Sistema_Geral (6), and Notificacao (32) is separate from
        /// NotificacaoPorIdentificador (5).
        /// </summary>
        Sistema = 20,
        MovimentacoesPendentes = 21,
        SaltoNumeracao = 22,
        ScanntechImportacaoMovimentacaoErro = 23,
        Agendamento = 24,
        EcommerceNovoPedido = 25,
        Vaga = 26,
        AvisoUnicoPorIdentificador = 27,
        ErroLeituraIntegracao = 28,
        StatusErroIntegracao = 29,
        InfoMesclagemProduto = 30,
        ASBAtualizado = 31,
        Notificacao = 32,
        AlertarCancelamento = 33,
        CancelarConsumo = 34,
        DbfRegistroModificado = 35
    }
}
