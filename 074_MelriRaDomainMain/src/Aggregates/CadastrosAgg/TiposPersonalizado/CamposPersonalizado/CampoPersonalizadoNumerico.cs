/*
 * Decimal custom field. The constructors forward to the generic base, and the print value is fixed
 * at two decimal places.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    [ObjectTypeName("CampoPersonalizadoNumerico")]
    public class CampoPersonalizadoNumerico : CampoPersonalizado<decimal, Numerico>
    {
        public CampoPersonalizadoNumerico(TipoPersonalizado tipoPersonalizado, decimal valor, bool exibirImpressao)
            : base(tipoPersonalizado, valor, exibirImpressao)
        { }

        public CampoPersonalizadoNumerico()
        { }

        public override string ValorParaImpressao
        {
            // "N2" rounds to two decimals and adds group separators for the current culture, e.g.
            // 1234.5 gives "1,234.50" under en-US.
            get { return ((decimal)Valor).ToString("N2"); }
        }
    }
}
