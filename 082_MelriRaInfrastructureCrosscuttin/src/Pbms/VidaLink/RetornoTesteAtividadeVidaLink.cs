/*
 * Reply to the VidaLink activity test; all of its parsing comes from the base RetornoArquivoPbm.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class RetornoTesteAtividadeVidaLink : RetornoArquivoPbm
    {
    }
}
