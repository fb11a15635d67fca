/*
 * A BaseImpresso whose Lista holds LinhaImpresso lines; it adds no members.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class ListaImpresso : BaseImpresso<LinhaImpresso>
    {
        
    }
}
