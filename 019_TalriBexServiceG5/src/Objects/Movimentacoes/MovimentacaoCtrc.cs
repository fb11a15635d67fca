/*
 * Describes one CTRC record as a fiscal document: numbering, model, series, emission and use
 * dates, access key, type, situation and freight data, plus a single tax block and a list of links
 * to inbound movements. All members are virtual. DataEmissao and DataUtilizacao are not nullable,
 * so an unset value is DateTime.MinValue rather than null.
 */
using System;
using System.Collections.Generic;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoCtrc
	{
		public virtual int Id { get; set; }
		public virtual bool Ativo { get; set; }
		public virtual DateTime DataInclusao { get; set; }
		public virtual int EmpresaId { get; set; }
		public virtual int Numero { get; set; }
		public virtual string Modelo { get; set; }
		public virtual string Serie { get; set; }
		public virtual string SubSerie { get; set; }
		public virtual DateTime DataEmissao { get; set; }
		public virtual DateTime DataUtilizacao { get; set; }
		public virtual string ChaveAcesso { get; set; }
		public virtual TipoDoCTe TipoDoCTe { get; set; }
		/// <summary>
		/// A second access key kept beside ChaveAcesso; nothing here checks its format or relates
		/// it to TipoDoCTe.
		/// </summary>
		public virtual string ChaveAcessoReferenciada { get; set; }
		public virtual SituacaoDoDocumentoFiscal Situacao { get; set; }
		public virtual NaturezaDoFrete NaturezaDoFrete { get; set; }
		public virtual ModalidadeFrete ModalidadeDoFrete { get; set; }
		public virtual int PessoaId { get; set; }
		/// <summary>
		/// Named in the plural but holds a single MovimentacaoCtrcTributacao object, not a list.
		/// </summary>
		public virtual MovimentacaoCtrcTributacao MovimentacoesCtrcTributacao { get; set; }
		public virtual IList<MovimentacaoCtrcMovimentacao> MovimentacoesCtrcMovimentacoes { get; set; }
	}
}
