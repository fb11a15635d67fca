/*
 * Wraps a custom-type database record for serialization, copying its module and value-type codes.
 * With a null record, the constructor still passes null to ModelRead and then returns early,
 * leaving both codes at 0.
 */
using System.Runtime.Serialization;
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.CamposPersonalizados.Objects
{
    [DataContract(Name = "tipopersonalizado")]
    public class TipoPesonalizado : ModelRead
    {
        [DataMember(Name = "codigomodulo")]
        public int CodigoModulo { get; }

        [DataMember(Name = "codigotipovalor")]
        public int CodigoTipoValor { get; }

        public TipoPesonalizado(TipoPersonalizadoDb entityRead)
            : base(entityRead)
        {
            if (entityRead == null)
            {
                return;
            }

            CodigoModulo = entityRead.CodigoModulo;
            CodigoTipoValor = entityRead.CodigoTipoValor;
        }
    }
}
