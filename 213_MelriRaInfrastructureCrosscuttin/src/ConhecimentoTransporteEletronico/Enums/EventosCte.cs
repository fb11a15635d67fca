namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums
{
    /// <summary>
    /// Event types (tpEvento) of a CT-e that the taker sends: the service rendered in disagreement and its cancellation.
    /// </summary>
    public enum EventosCte
    {
        DesacordoDataHoraEntregaEfetiva = 610110,
        CancelamentoDesacordoDataHoraEntregaEfetiva = 610111
    }
}
