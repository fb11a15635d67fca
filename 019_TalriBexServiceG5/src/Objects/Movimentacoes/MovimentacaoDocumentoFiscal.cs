/*
 * Holds the fiscal document data of a movement: model, series, access key, purpose and movement
 * type, plus one-to-one parts for nature of operation, NF-e identification, export data, ECF data
 * and the Ecf, Sat and Mfe devices, each as an object and an int id. Two lists carry observations
 * and person history snapshots.
 */
using System;
using System.Collections.Generic;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoDocumentoFiscal
	{
		public int Id { get; set; }
		public string Modelo { get; set; }
		public string Serie { get; set; }
		public string Subserie { get; set; }
		/// <summary>
		/// Nullable, like Nsu and FinalidadeNota, so these three can be null while TipoMovimento
		/// always holds an enum value.
		/// </summary>
		public DateTime? DataHoraSaidaEntrada { get; set; }
		public int? Nsu { get; set; }
		public string ChaveAcesso { get; set; }
		public FinalidadeNota? FinalidadeNota { get; set; }
		public TipoMovimento TipoMovimento { get; set; }

		public Objects.NaturezasOperacao.NaturezaOperacao NaturezaOperacao { get; set; }
		public int NaturezaOperacaoId { get; set; }

		public MovimentacaoIdentificacaoNfe MovimentacaoIdentificacaoNfe { get; set; }
		public int MovimentacaoIdentificacaoNfeId { get; set; }

		public MovimentacaoExportacao MovimentacaoExportacao { get; set; }
		public int MovimentacaoExportacaoId { get; set; }

		public MovimentacaoDocumentoFiscalEcf MovimentacaoDocumentoFiscalEcf { get; set; }
		public int MovimentacaoDocFiscalEcfId { get; set; }

		public IList<MovimentacaoObservacao> MovimentacoesObservacao { get; set; }

		public IList<MovimentacaoPessoaHistorico> MovimentacoesPessoaHistorico { get; set; }
		
		/// <summary>
		/// Ecf, Sat and Mfe each have their own object and id, and nothing here limits how many of
		/// them are set.
		/// </summary>
		public Objects.Ecfs.Ecf Ecf { get; set; }
		public int EcfId { get; set; }

		public Objects.Sats.Sat Sat { get; set; }
		public int SatId { get; set; }

		public Objects.Mfes.Mfe Mfe { get; set; }
		public int MfeId { get; set; }
	}
}
