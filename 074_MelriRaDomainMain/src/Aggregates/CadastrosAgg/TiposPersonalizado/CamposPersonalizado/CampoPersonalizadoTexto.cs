/*
 * Text custom field. The constructors forward to the generic base, and printing shows the stored
 * string as it is.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    [ObjectTypeName("CampoPersonalizadoTexto")]
    public class CampoPersonalizadoTexto : CampoPersonalizado<string, Texto>
    {
        public CampoPersonalizadoTexto(TipoPersonalizado tipoPersonalizado, string valor, bool exibirImpressao)
            : base(tipoPersonalizado, valor, exibirImpressao)
        { }

        public CampoPersonalizadoTexto()
        { }

        public override string ValorParaImpressao
        {
            // Returned without any change, so a null or empty value prints exactly as stored.
            get { return Valor; }
        }
    }
}
