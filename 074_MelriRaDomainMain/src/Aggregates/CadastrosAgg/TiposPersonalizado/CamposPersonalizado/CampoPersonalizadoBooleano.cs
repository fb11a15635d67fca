/*
 * Boolean custom field: stores a bool, prints it as Portuguese yes/no text and contributes no
 * search text.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    [ObjectTypeName("CampoPersonalizadoBooleano")]
    public class CampoPersonalizadoBooleano : CampoPersonalizado<bool ,Booleano>
    {
        #region Constructors

        public CampoPersonalizadoBooleano()
        {
        }

        /// <summary>
        /// Forwards all arguments unchanged to the generic base.
        /// </summary>
        public CampoPersonalizadoBooleano(TipoPersonalizado tipoPersonalizado, bool valor, bool exibirImpressao): base(tipoPersonalizado, valor, exibirImpressao)
        {
        }

        #endregion

        #region Properties

        public override string ValorParaImpressao
        {
            get
            {
                // true prints "Sim" and false prints "Não". No other text is possible.
                return this.Valor ? "Sim" : "Não";
            }
        }

        /// <summary>
        /// Overrides the base search text with an empty string, so a yes/no value adds no words to
        /// search.
        /// </summary>
        public override string InformacaoPesquisa
        {
            get { return string.Empty ; }
        }

        #endregion

    }
}
