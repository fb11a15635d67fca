/*
 * Builds a serializable custom-type definition. It stores the id and description and converts the
 * module and mask names into TipoModulo and TipoMascara through the StringToEnum helper.
 */
using System.Runtime.Serialization;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.CampoPersonalizado;

namespace TalriBex.Framework.Models.Cadastros.CamposPersonalizados
{
    [DataContract(Name = "tipopersonalizado")]
    public class TipoPersonalizadoConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; private set; }

        [DataMember(Name = "descricao", Order = 2)]
        public string Descricao { get; private set; }

        [DataMember(Name = "codigomodulo", Order = 3)]
        public TipoModulo TipoModulo { get; private set; }

        [DataMember(Name = "codigomascara", Order = 4)]
        public TipoMascara TipoMascara { get; private set; }

        public void SetarTipoPersonalizado(int id, string descricao, string tipoModulo, string tipoMascara)
        {
            Id = id;
            Descricao = descricao;
            // Both names are converted in the same call. The resulting enums serialize under the
            // codigomodulo and codigomascara keys, and how an unmatched name converts is up to
            // StringToEnum.
            TipoModulo = tipoModulo.StringToEnum<TipoModulo>();
            TipoMascara = tipoMascara.StringToEnum<TipoMascara>();
        }
    }
}
