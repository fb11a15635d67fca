/*
 * Callback signatures for the completion of five asynchronous service operations, from the initial
 * request and its confirmations through reversal and authorization search. Each takes the sender
 * plus that operation's own CompletedEventArgs type, so a handler is tied to exactly one
 * operation.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    /// <summary>
    /// Any handler attached for executarSolicitacao completion must match this sender-and-args
    /// shape exactly, or it will not compile against the delegate.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void executarSolicitacaoCompletedEventHandler(object sender, executarSolicitacaoCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void confirmarAutorizacaoCompletedEventHandler(object sender, confirmarAutorizacaoCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void confirmarRecebimentoCompletedEventHandler(object sender, confirmarRecebimentoCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void executarEstornoCompletedEventHandler(object sender, executarEstornoCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void pesquisarAutorizacoesCompletedEventHandler(object sender, pesquisarAutorizacoesCompletedEventArgs e);
}
