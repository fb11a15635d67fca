/*
 * Import transport modes numbered 1 to 10 with Portuguese labels. They run from sea and river
 * through postal, rail and road to pipeline, own means and fictitious entry/exit. Zero, the enum's
 * default, names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoTransporteImportacao
    {
        [Description("Marítima")]
        Maritima = 1,
        [Description("Fluvial")]
        Fluvial = 2,
        [Description("Lacustre")]
        Lacustre = 3,
        [Description("Aérea")]
        Aerea = 4,
        [Description("Postal")]
        Postal = 5,
        [Description("Ferroviária")]
        Ferroviaria = 6,
        [Description("Rodoviária")]
        Rodoviaria = 7,
        [Description("Conduto / Rede Transmissão")]
        CondutoRedeTransmissao = 8,
        [Description("Meios Próprios")]
        MeiosProprios = 9,
        [Description("Entrada / Saída ficta")]
        EntradaSaidaFicta = 10,
    }
}
