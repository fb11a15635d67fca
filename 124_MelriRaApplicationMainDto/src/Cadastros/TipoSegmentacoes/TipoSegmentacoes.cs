/*
 * Segmentation types plus a companion record of amounts for one type: received, receivable,
 * corrected receivable, overdue, paid, payable and overdue payable. TipoSegmentacaoDto follows the
 * empty-default, reject-null pattern, with a null subclass that also blanks EntityDto's Id, Ativo,
 * DataInclusao and Versao.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes
{
    public class TipoSegmentacaoOutrasInformacoesDto
    {
        private TipoSegmentacaoDto _tipo = new TipoSegmentacaoDtoNull();
        public decimal ValorRecebido { get; set; }
        public decimal ValorReceberCorrigido { get; set; }
        public decimal ValorReceber { get; set; }
        public decimal ValorAtrasado { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorPagar { get; set; }
        public decimal ValorPagarAtrasado { get; set; }

        /// <summary>
        /// Starts as a TipoSegmentacaoDtoNull and throws on null; the amounts above default to zero
        /// and take any value.
        /// </summary>
        public TipoSegmentacaoDto TipoSegmentacao { get => _tipo; set => _tipo = value ?? throw new ArgumentNullException(nameof(value)); }
    }

    [KnownType(typeof(TipoSegmentacaoDtoNull))]
    public class TipoSegmentacaoDto : EntityDto
    {
        private string _descricao = string.Empty;

        public virtual string Descricao { get => _descricao; set => _descricao = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// The null subclass does not override ToText, but because ToText reads the virtual
        /// Descricao it yields an empty string there.
        /// </summary>
        public override string ToText => Descricao;
    }

    public class TipoSegmentacaoDtoNull : TipoSegmentacaoDto
    {
        public override string Descricao => string.Empty;
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
