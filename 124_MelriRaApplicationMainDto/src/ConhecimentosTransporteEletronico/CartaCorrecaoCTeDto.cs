/*
 * Carries one correction letter of an electronic transport document: its sequence, status text,
 * protocol, reason, effective flag, the corrected fields and a history. String and collection
 * members sit on fields that start empty, so a new instance returns no nulls unless a caller
 * assigns one. CartaCorrecaoCTeDtoNull is a blank variant whose getters return fixed empty values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept the blank subclass wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(CartaCorrecaoCTeDtoNull))]
    public class CartaCorrecaoCTeDto : EntityDto
    {
        public virtual bool IsCteOs { get; set; }
        public virtual int Sequencia { get; set; } 

        public virtual string Situacao { get { return crx; } set { crx = value; } }
        private string crx = string.Empty;

        public virtual string CTeReferencia { get { return cry; } set { cry = value; } }
        private string cry = string.Empty;

        /// <summary>
        /// Defaults to the local clock at construction time, not to DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.Now;
        public virtual int CodigoStatus { get; set; }

        public virtual string Protocolo { get { return crz; } set { crz = value; } }
        private string crz = string.Empty;

        public virtual string Motivo { get { return csa; } set { csa = value; } }
        private string csa = string.Empty;
        public virtual bool Efetivado { get; set; }

        public virtual IEnumerable<CorrecaoCTeDto> Correcoes { get { return csb; } set { csb = value; } }
        private IEnumerable<CorrecaoCTeDto> csb = Enumerable.Empty<CorrecaoCTeDto>();

        public virtual IEnumerable<HistoricoCartaCorrecaoDto> Historicos { get { return csc; } set { csc = value; } }
        /// <summary>
        /// IEnumerable covariance lets an empty sequence of the derived Null history type fill this
        /// base-typed field.
        /// </summary>
        private IEnumerable<HistoricoCartaCorrecaoDto> csc = Enumerable.Empty<HistoricoCartaCorrecaoDtoNull>();

        /// <summary>
        /// Joins one phrase per correction with a bare comma; for example, fields A=1 and B=2 give
        /// "Campo 'A' correção: 1,Campo 'B' correção: 2". No corrections gives "". Correcoes is
        /// enumerated twice, once by Any and once by Select.
        /// </summary>
        public override string ToText => Correcoes.Any() ? string.Join(",", Correcoes.Select(x => string.Format("Campo '{0}' correção: {1}", x.CampoAlterado, x.ValorAlterado))) : string.Empty;
    }

    public class CartaCorrecaoCTeDtoNull : CartaCorrecaoCTeDto
    {
        /// <summary>
        /// Each override supplies only a getter, so the setters inherited from the base still write
        /// its fields, but reads here ignore those fields and return these constants.
        /// </summary>
        public override bool IsCteOs => false;
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.MinValue;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override int Sequencia => 0;
        public override string Situacao => string.Empty;
        public override string CTeReferencia => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        public override int CodigoStatus => 0;
        public override string Protocolo => string.Empty;
        public override string Motivo => string.Empty;
        public override bool Efetivado => false;
        public override IEnumerable<CorrecaoCTeDto> Correcoes => Enumerable.Empty<CorrecaoCTeDto>();
        public override IEnumerable<HistoricoCartaCorrecaoDto> Historicos => Enumerable.Empty<HistoricoCartaCorrecaoDtoNull>();
    }
}
