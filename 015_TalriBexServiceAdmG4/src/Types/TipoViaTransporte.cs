/*
 * Ten transport routes numbered 1 to 10, each with a Description label;
 * TipoViaTransporteNaoDefinido, at 11, has none.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoViaTransporte
    {
        [Description("Marítima")]
        Maritima = 1,
        /// <summary>
        /// Members without an explicit value count on from Maritima, so Fluvial is 2 and
        /// EntradaSaidaFicta is 10.
        /// </summary>
        [Description("Fluvial")]
        Fluvial,
        [Description("Lacustre")]
        Lacustre,
        [Description("Aerea")]
        Aerea,
        [Description("Postal")]
        Postal,
        [Description("Ferroviária")]
        Ferroviaria,
        [Description("Rodoviária")]
        Rodoviaria,
        [Description("Conduto/Rede Transmissão")]
        CondutoRedeTransmissao,
        [Description("Meios Próprios")]
        MeiosProprios,
        [Description("Entrada/Saída Ficta")]
        EntradaSaidaFicta,
        TipoViaTransporteNaoDefinido = 11
    }
}
