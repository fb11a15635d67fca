/*
 * DANFE print layout codes: portrait is 1 and landscape is 2.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum ImpressaoDanfe
    {
        DanfeNormalRetrato = 1,
        DanfeNormalPaisagem
    }
}
