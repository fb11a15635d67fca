namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Who hires and pays the freight of a document, as the fiscal bookkeeping files write it. The
    /// NF-e codes (0 sender/CIF, 1 receiver/FOB, 2 third parties, 3 and 4 own transport of sender
    /// or receiver, 9 no transport) come first; the CT-e modes follow. Cif and Fob are written in
    /// both cases by the records.
    /// </summary>
    public enum ModalidadeFrete
    {
        ContratacaoPorContaERemetente = 0,
        Remetente = ContratacaoPorContaERemetente,
        Cif = ContratacaoPorContaERemetente,
        CIF = ContratacaoPorContaERemetente,

        ContratacaoPorContaEDestinatario = 1,
        Destinatario = ContratacaoPorContaEDestinatario,
        Fob = ContratacaoPorContaEDestinatario,
        FOB = ContratacaoPorContaEDestinatario,

        Terceiros = 2,
        PorContaTerceiros = Terceiros,

        TransporteProprioRemetente = 3,
        PorContaEmitenteProprio = TransporteProprioRemetente,

        TransporteProprioDestinatario = 4,

        SemFrete = 9,
        SemOcorrenciaTransporte = SemFrete,

        ContratacaoPorContaETomador = 10,
        PorContaDoEmissorDoCte = 11,
        ContratacaoPorContaERemetenteCteSimplificado = 12,

        Desconhecido = 99
    }
}
