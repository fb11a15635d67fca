/*
 * VidaLink authorization kinds: cash PBM (0) or receivable through VidaLink or convênio, open or
 * closed.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public enum TipoAutorizacao
    {
        AVistaPbm = 0,
        AReceberVidalinkAberto = 1,
        AReceberConvenioFechado = 2,
        AReceberConvenioAberto =3,
        AReceberVidalinkFechado = 4
    }
}
