/*
 * Holds a reduced senha view: a value, a situation and the last-change date kept as a string. Its
 * KnownType-registered null-object subtype reads every member as empty.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (SenhaMobileDtoNull))]
    public class SenhaMobileDto : EntityBaseDto
    {
        public virtual string Valor
        {
            get;
            set;
        } = string.Empty;

        public virtual SituacaoSenhaDto Situacao
        {
            get;
            set;
        } = new SituacaoSenhaDtoNull();

        public virtual string DataUltimaAlteracao
        {
            get;
            set;
        } = string.Empty;
    }

    public class SenhaMobileDtoNull : SenhaMobileDto
    {
        /// <summary>
        /// Only the getters are overridden, so the inherited setters still write the base backing
        /// fields and reads ignore them; assignments have no visible effect.
        /// </summary>
        public override string Valor => string.Empty;

        public override SituacaoSenhaDto Situacao => new SituacaoSenhaDtoNull();

        public override string DataUltimaAlteracao => string.Empty;


        public override string Id => string.Empty;

        public override string ToText => string.Empty;

        public override System.DateTime DataInclusao => System.DateTime.MinValue;
    }
}
