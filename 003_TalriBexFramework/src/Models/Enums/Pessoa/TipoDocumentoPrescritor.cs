/*
 * Prescriber document kinds 1 to 4, each labelled with the regional professional council it refers
 * to; zero is unnamed.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoDocumentoPrescritor
    {
        [Description("Conselho Regional de Medicina")]
        Crm = 1,
        [Description("Conselho Regional de Enfermagem")]
        Coren = 2,
        [Description("Conselho Regional de Medicina Veterinária")]
        Crmv = 3,
        [Description("Conselho Regional de Odontologia")]
        Cro = 4,
    }
}
