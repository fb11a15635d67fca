/*
 * Declares the delegate types for the TEF events; each one pairs an object sender with its own
 * event-args class from the Events namespace, so a subscriber gets a typed payload rather than a
 * general EventArgs.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    using MelriRa.Infrastructure.Crosscutting.Tef.Events;

    /// <summary>
    /// Like every delegate in this block, it returns void, so a handler cannot hand a value back
    /// through its return; anything it passes back has to go through its event-args object.
    /// </summary>
    public delegate void ComandarEcfPagamentoEventHandler(
        object sender,
        TefComandarEcfPagamentoEventArgs eventArgs);

    public delegate void ComandarEcfSubtotalizaEventHandler(
        object sender,
        TefComandarEcfSubtotalizaEventArgs eventArgs);

    public delegate void ComandarNaoFiscalEventHandler(
        object sender,
        TefComandarNaoFiscalEventArgs eventArgs);

    public delegate void ComandarNaoFiscalImprimirViaEventHandler(
        object sender,
        TefComandarNaoFiscalImprimirViaEventArgs eventArgs);

    /// <summary>
    /// The cancel and confirm delegates have separate args types and are distinct delegate types,
    /// so an instance of one cannot be assigned to the other without a conversion.
    /// </summary>
    public delegate void DepoisCancelarTransacoesEventHandler(
        object sender,
        TefDepoisCancelarTransacoesEventArgs eventArgs);

    public delegate void DepoisConfirmarTransacoesEventHandler(
        object sender,
        TefDepoisConfirmarTransacoesEventArgs eventArgs);

    public delegate void ExibirMensagemEventHandler(object sender, TefExibirMensagemEventArgs eventArgs);

    public delegate void InfoEcfEventHandler(object sender, TefInfoEcfEventArgs eventArgs);

    public delegate void InfoNaoFiscalEventHandler(object sender, TefInfoNaoFiscalEventArgs eventArgs);

    public delegate void LimparTecladoMouseEventHandler(object sender, TefLimparTecladoMouseEventArgs eventArgs);

    public delegate void MudarEstadoReqEventHandler(object sender, TefMudarEstadoReqEventArgs eventArgs);

    public delegate void MudarEstadoRespEventHandler(object sender, TefMudarEstadoRespEventArgs eventArgs);

    public delegate void PagamentoEventHandler(object sender, TefPagamentoEventArgs eventArgs);

    public delegate void RestaurarFocoAplicacaoEventHandler(object sender, TefRestaurarFocoAplicacaoEventArgs eventArgs);
}
