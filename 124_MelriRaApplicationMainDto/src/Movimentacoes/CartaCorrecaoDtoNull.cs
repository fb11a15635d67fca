/*
 * Supplies a placeholder CartaCorrecaoDto whose overridden getters return fixed defaults
 * (string.Empty, 0, false, DateTime.MinValue, TimeSpan.Zero), so code reading it gets empty values
 * instead of a null reference.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Only getters are overridden, so where the base declares a setter, a write still reaches that
    /// setter while reads keep returning the constants below.
    /// </summary>
    public class CartaCorrecaoDtoNull : CartaCorrecaoDto
    {
        public override string ChaveAcessoDocumentoFiscal
        {
            get { return string.Empty; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override int Sequencia
        {
            get { return 0; }
        }

        public override string Situacao
        {
            get { return string.Empty; }
        }

        public override string MovimentacaoReferencia
        {
            get { return string.Empty; }
        }

        public override int CodigoStatus
        {
            get { return 0; }
        }

        public override string Motivo
        {
            get { return string.Empty; }
        }

        public override string Protocolo
        {
            get { return string.Empty; }
        }

        public override DateTime DataHora
        {
            get { return DateTime.MinValue; }
        }

        public override bool Efetivado
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }

        /// <summary>
        /// Unlike the other members, Historicos stays a settable auto-property: it starts as an
        /// empty list of the null history type, accepted as
        /// IEnumerable&lt;HistoricoCartaCorrecaoDto&gt; through covariance, and can be replaced.
        /// </summary>
        public override IEnumerable<HistoricoCartaCorrecaoDto> Historicos { get; set; } = new List<HistoricoCartaCorrecaoDtoNull>();
    }
}
