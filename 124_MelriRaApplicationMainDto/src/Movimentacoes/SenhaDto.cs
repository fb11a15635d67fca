/*
 * Carries a senha with its value, panel number, situation and history, plus a null-object subtype.
 * Unset members start as an empty string, a null-object situation and an empty history. KnownType
 * lets a DataContract serializer accept SenhaDtoNull wherever SenhaDto is declared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (SenhaDtoNull))]
    public class SenhaDto : EntityBaseDto
    {
        public virtual string Valor
        {
            get;
            set;
        } = string.Empty;

        public virtual int NumeroPainel { get; set; }

        public virtual SituacaoSenhaDto Situacao
        {
            get;
            set;
        } = new SituacaoSenhaDtoNull();

        public virtual IEnumerable<HistoricoSenhaDto> Historicos
        {
            get;
            set;
        } = Enumerable.Empty<HistoricoSenhaDtoNull>();

        /// <summary>
        /// Enumerates Historicos and returns its last element. An empty sequence, the default
        /// included, yields null here rather than a null-object history.
        /// </summary>
        public virtual HistoricoSenhaDto Historico => Historicos.LastOrDefault();
    }

    public class SenhaDtoNull : SenhaDto
    {
        public override string Valor => string.Empty;

        public override int NumeroPainel => 0;

        public override SituacaoSenhaDto Situacao => new SituacaoSenhaDtoNull();

        public override IEnumerable<HistoricoSenhaDto> Historicos => Enumerable.Empty<HistoricoSenhaDtoNull>();

        public override HistoricoSenhaDto Historico => new HistoricoSenhaDtoNull();

        public override string Id => string.Empty;

        public override string ToText => string.Empty;

        public override System.DateTime DataInclusao => System.DateTime.MinValue;
    }
}
