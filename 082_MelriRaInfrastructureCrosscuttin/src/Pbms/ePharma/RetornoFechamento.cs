/*
 * Response type for the e-Pharma closing request; it adds nothing to RetornoArquivoPbm.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class RetornoFechamento : RetornoArquivoPbm
    {
    }
}
