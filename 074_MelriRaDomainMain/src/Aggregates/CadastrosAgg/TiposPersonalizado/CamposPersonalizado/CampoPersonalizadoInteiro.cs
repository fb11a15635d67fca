/*
 * Integer custom field. Both constructors forward to the generic base unchanged, and this class
 * adds only the printed form of the value.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    [ObjectTypeName("CampoPersonalizadoInteiro")]
    public class CampoPersonalizadoInteiro : CampoPersonalizado<int, Inteiro>
    {
        public CampoPersonalizadoInteiro(TipoPersonalizado tipoPersonalizado, int valor, bool exibirImpressao)
            : base(tipoPersonalizado, valor, exibirImpressao)
        { }

        public CampoPersonalizadoInteiro()
        { }

        public override string ValorParaImpressao
        {
            // Valor is cast to int and then formatted without a format string, so 42 prints as
            // "42".
            get { return ((int)Valor).ToString(); }
        }
    }
}
