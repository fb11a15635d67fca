/*
 * Response type for the e-Pharma activity test; it adds nothing to its base.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class RetornoTesteAtividadeEPharma : RetornoArquivoPbm
    {
    }
}
