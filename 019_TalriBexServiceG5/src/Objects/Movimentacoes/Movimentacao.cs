/*
 * Holds one movement record as a plain data object: header fields, a set of one-to-one parts each
 * exposed both as an object and as a separate int id, and several lists of child records. No
 * member reads or sets another, so an object and its matching id can disagree, and every int id is
 * 0 when never assigned.
 */
using System;
using System.Collections.Generic;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class Movimentacao
	{
		/// <summary>
		/// Sets nothing, so every reference property and every list below stays null until a caller
		/// assigns it; code that walks MovimentacoesItem or the other lists on a new instance must
		/// check for null first.
		/// </summary>
		public Movimentacao()
		{
		}

		public int Id { get; set; }
		public int Numero { get; set; }
		public bool Ativo { get; set; }
		public OrigemMovimentacao Origem { get; set; }
		public DateTime DataHoraEmissao { get; set; }
		/// <summary>
		/// Nullable unlike DataHoraEmissao, so a movement can have an issue time and no effective
		/// time, with null meaning not yet set.
		/// </summary>
		public DateTime? DataHoraEfetivacao { get; set; }
		public ModalidadeFrete? ModalidadeFrete { get; set; }

		public MovimentacaoDocumentoFiscal MovimentacaoDocumentoFiscal { get; set; }
		public int MovimentacaoDocFiscalId { get; set; }

		public MovimentacaoTotalizacao MovimentacaoTotalizacao { get; set; }
		public int MovimentacaoTotalizacaoId { get; set; }

		public MovimentacaoUsuario MovimentacaoUsuario { get; set; }
		public int MovimentacaoUsuarioId { get; set; }

		public MovimentacaoTransportadora MovimentacaoTransportadora { get; set; }
		public int MovimentacaoTransportadoraId { get; set; }

		public MovimentacaoCliente MovimentacaoCliente { get; set; }
		public int MovimentacaoClienteId { get; set; }

		public MovimentacaoFornecedor MovimentacaoFornecedor { get; set; }
		public int MovimentacaoFornecedorId { get; set; }

		public MovimentacaoVendedor MovimentacaoVendedor { get; set; }
		public int MovimentacaoVendedorId { get; set; }

		public MovimentacaoTecnico MovimentacaoTecnico { get; set; }
		public int MovimentacaoTecnicoId { get; set; }

		public MovimentacaoDavOs MovimentacaoDavOs { get; set; }
		public int MovimentacaoDavOsId { get; set; }

		/// <summary>
		/// Only an id is kept for the payment form, with no object property beside it.
		/// </summary>
		public int FormaPagamentoId { get; set; }

		public MovimentacaoTabelaPreco MovimentacaoTabelaPreco { get; set; }
		public int MovimentacaoTabelaPrecoId { get; set; }

		public IList<MovimentacaoEspeciePagamento> MovimentacoesEspeciesPagamento { get; set; }

		public IList<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; set; }

		public IList<MovimentacaoVolume> MovimentacoesVolumes { get; set; }

		public IList<MovimentacaoObjeto> MovimentacoesObjetos { get; set; }

		public IList<MovimentacaoItem> MovimentacoesItem { get; set; }

		public IList<MovimentacaoSituacao> MovimentacoesSituacao { get; set; }

		public MovimentacaoConvenio MovimentacaoConvenio { get; set; }
		public int MovimentacaoConvenioId { get; set; }
	}
}
