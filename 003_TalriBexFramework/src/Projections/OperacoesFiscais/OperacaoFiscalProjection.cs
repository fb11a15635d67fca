/*
 * Converts fiscal-operation data for the domain. A framework OperacaoFiscal reference becomes an
 * ObjectId, and an OperacaoFiscalConversao becomes a domain OperacaoFiscal carrying the CFOP code
 * and the total-composition, PIS/COFINS credit and stock-movement flags.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System;

namespace TalriBex.Framework.Projections.OperacoesFiscais
{
	public static class OperacaoFiscalProjection
	{
		public static ObjectId Morfar(this TalriBex.Framework.Models.Cadastros.OperacoesFiscais.Objects.OperacaoFiscal operacaoFiscal)
		{
			// OperacaoFiscalNull maps to ObjectId.Empty; any other value needs an Id that
			// ObjectId.Parse accepts.
			return operacaoFiscal.Is<OperacaoFiscalNull>() ? ObjectId.Empty : ObjectId.Parse(operacaoFiscal.Id);
		}

		public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal RetornaObjetoOperacaoFiscal(this OperacaoFiscalConversao operacaoFiscalConversao)
		{
			try
			{
				var operacaoFiscal = FluentFactory<OperacaoFiscalFactory>
					.Init()
					.SetarCodigoCFOP(operacaoFiscalConversao.Cfop)
					.SetarCompoeTotalNota(operacaoFiscalConversao.CompoeTotalDaNota)
					.SetarGeraCreditoPisCofins(operacaoFiscalConversao.GerarCreditoPisCofins)
					.SetarMovimentaEstoque(operacaoFiscalConversao.MovimentaEstoque)
					.Criar();

				return operacaoFiscal;
			}
			catch (Exception ex)
			{
				// Unlike the other conversions here, this path makes no ErrorInfo.GerarLog call.
				// It names the record by its Cfop rather than an Id and gives the new exception no
				// inner exception.
				throw new Exception(string.Format("Erro convertendo operação fiscal {0}: {1}", operacaoFiscalConversao.Cfop, ex.Message));
			}
		}
	}
}
