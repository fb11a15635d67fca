/*
 * Declares seven delegate types for TEF events. Each one takes the sender and the matching
 * Tef…EventArgs object from the Events namespace, so a handler must use that two-argument
 * signature. Nothing in these lines raises the events or decides when they fire.
 */
using MelriRa.Infrastructure.Crosscutting.Tef.Events;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public delegate void AguardarRespEventHandler(object sender, TefAguardarRespEventArgs eventArgs);

    public delegate void AntesCancelarTransacoesEventHandler(object sender, TefAntesCancelarTransacaoEventArgs eventArgs);

    public delegate void AntesFinalizarRequisicaoEventHandler(object sender, TefAntesFinalizarRequisicaoEventArgs eventArgs);

    public delegate void BloquearMouseTecladoEventHandler(object sender, TefBloquearMouseTecladoEventArgs eventArgs);

    public delegate void ComandarEcfAbrirVinculadoEventHandler(object sender, TefComandarEcfAbrirVinculadoEventArgs eventArgs);

    public delegate void ComandarEcfEventHandler(object sender, TefComandarEcfEventArgs eventArgs);

    public delegate void ComandarEcfImprimirViaEventHandler(object sender, TefComandarEcfImprimirViaEventArgs eventArgs);
}
