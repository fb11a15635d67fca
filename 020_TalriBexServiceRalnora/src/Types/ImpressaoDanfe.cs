/*
 * DANFE print layouts: portrait is 1 and landscape is 2, and no member has the value 0.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum ImpressaoDanfe
    {
        DanfeNormalRetrato = 1,
        DanfeNormalPaisagem = 2
    }
}
