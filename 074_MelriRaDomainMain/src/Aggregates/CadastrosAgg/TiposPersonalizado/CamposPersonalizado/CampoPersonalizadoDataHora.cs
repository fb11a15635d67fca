/*
 * Date-time custom field that stores a DateTime and renders it for printing with a fixed
 * day-first, 24-hour pattern.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    [ObjectTypeName("CampoPersonalizadoDataHora")]
    public class CampoPersonalizadoDataHora : CampoPersonalizado<DateTime, DataHora>
    {
        #region Constructors

        public CampoPersonalizadoDataHora()
        {
        }

        /// <summary>
        /// Forwards all arguments unchanged to the generic base.
        /// </summary>
        public CampoPersonalizadoDataHora(TipoPersonalizado tipoPersonalizado, DateTime valor, bool exibirImpressao)
            : base(tipoPersonalizado, valor, exibirImpressao)
        {
        }

        #endregion

        #region Properties

        public override string ValorParaImpressao
        {
            get
            {
                // Day and month are zero-padded and HH is 24-hour, so 2:07:09 PM prints as
                // 14:07:09. In .NET custom formats, '/' and ':' become the current culture's date
                // and time separators.
                return this.Valor.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }
        #endregion
    }
}
