/*
 * Describes one point-of-sale network payment: person, description, operation code, amount,
 * authorization, NSU and fee. Pessoa and Taxa start as Null subclasses rather than null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(RedePosDtoNull))]
    public class RedePosDto
    {
        #region Propriedades

        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();

        public virtual string Descricao { get; set; } = string.Empty;

        /// <summary>
        /// Stored as a plain int with no range check.
        /// </summary>
        public virtual int OperacaoRedePos { get; set; }

        public virtual decimal Valor { get; set; }

        public virtual string CodigoAutorizacao { get; set; } = string.Empty;

        public virtual string CodigoPagamentoNsu { get; set; } = string.Empty;

        public virtual TaxaDto Taxa { get; set; } = new TaxaDtoNull();

        #endregion
    }
}
