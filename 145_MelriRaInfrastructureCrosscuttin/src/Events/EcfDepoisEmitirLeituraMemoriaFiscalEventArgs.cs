namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisEmitirLeituraMemoriaFiscalEventArgs : EcfDepoisEmitirDocumentoBaseEventArgs
    {
        /// <summary>
        /// Private setter with no constructor or method assigning it in this class, so it keeps its
        /// default of null unless set from inside the class.
        /// </summary>
        public string Arquivo { get; private set; }
    }
}
