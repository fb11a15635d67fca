/*
 * Extension methods that turn point-of-sale view models into the DTOs of a SAT electronic receipt:
 * payments into PgtoDto lines, promotional messages into one additional-info text, and items into
 * DetDto detail lines with their tax block. The methods read only their argument and static
 * emitter data, share no state, and can be called in any order.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.Projections
{
	public static class PainelTotalizacaoSatProjections
	{
		/// <summary>
		/// Checks ICartao, ICartaoPos, IValeDetalhado and ITerminalPos in that order, so the first
		/// matching interface wins, and yields one PgtoDto per sub-entry with that entry's own
		/// CodigoSat and Valor; any other payment yields a single line from its own code and value.
		/// Results are lazy, and an empty sub-collection yields no lines at all rather than falling
		/// back to the payment's value. Example: an ICartao payment with transactions of 30 and 20
		/// yields two lines, 30 and 20.
		/// </summary>
		public static IEnumerable<PgtoDto> ProjectedAsDto(this ItemPagamentoViewModel itemPagamento)
		{
			if (itemPagamento.Is<ICartao>())
			{
				var cartaoPagamento = itemPagamento.To<ICartao>();
				foreach (InformacaoTransacaoTef informacaoCartao in cartaoPagamento.Cartoes)
				{
					yield return new PgtoDto
					{
						Codigo = informacaoCartao.CodigoSat,
						Valor = informacaoCartao.Valor
					};
				}
			}
			else if (itemPagamento.Is<ICartaoPos>())
			{
				var cartaoPos = itemPagamento.To<ICartaoPos>();
				foreach (RedePosLocal redePosLocal in cartaoPos.Redes)
				{
					yield return new PgtoDto
					{
						Codigo = redePosLocal.CodigoSat,
						Valor = redePosLocal.Valor
					};
				}
			}
			else if (itemPagamento.Is<IValeDetalhado>())
			{
				var valeDetalhado = itemPagamento.To<IValeDetalhado>();
				foreach (var tipo in valeDetalhado.TiposDeVale)
				{
					yield return new PgtoDto
					{
						Codigo = tipo.CodigoSat,
						Valor = tipo.Valor
					};
				}
			}
			else if (itemPagamento.Is<ITerminalPos>())
			{
				var terminalPos = itemPagamento.To<ITerminalPos>();
				foreach (PagamentoTransacaoDto pagamentoTransacaoDto in terminalPos.PagamentosTransacoes)
				{
					yield return new PgtoDto
					{
						Codigo = pagamentoTransacaoDto.CodigoSat,
						Valor = pagamentoTransacaoDto.Valor
					};
				}
			}
			else
			{
				yield return new PgtoDto
				{
					Codigo = itemPagamento.CodigoSat,
					Valor = itemPagamento.Valor
				};
			}
		}

		/// <summary>
		/// Flattens the lines of every message, in order, into one text joined by
		/// Environment.NewLine; an empty sequence gives an empty string. Example: messages with
		/// lines A, B and C give those three on separate lines.
		/// </summary>
		public static InfAdicDto ProjectedAsDto(this IEnumerable<IMensagemPromocional> mensagensPromocionais)
		{
			return new InfAdicDto
			{
				Texto = string.Join(Environment.NewLine, mensagensPromocionais.SelectMany(x => x.Linhas))
			};
		}

		public static DetDto ProjectedAsDto(this ItemDocumentoFiscal itemDocumentoFiscal)
		{
			// Only a ProdutoLocal gets its real NCM code, any other product gets the fixed code
			// 99; Observacao falls back to an empty string when the item does not convert to
			// ItemDocumentoFiscalProduto, and Cest keeps only its digits.
			var detDto = new DetDto
			{
				NumeroItem = itemDocumentoFiscal.NumeroItem,
				Codigo = itemDocumentoFiscal.ProdutoServicoLocal.CodigoInterno,
				CodigoBarras = itemDocumentoFiscal.ProdutoServicoLocal.Barras,
				Descricao = itemDocumentoFiscal.Descricao,
				CodigoNcm = itemDocumentoFiscal.ProdutoServicoLocal.Is<ProdutoLocal>()
					? itemDocumentoFiscal.ProdutoServicoLocal.Ncm.Codigo
					: "99",
				Cfop = itemDocumentoFiscal.ProdutoServicoLocal.OperacaoFiscal.Cfop.Codigo,
				UnidadeMedida = itemDocumentoFiscal.UnidadeMedida,
				Quantidade = itemDocumentoFiscal.Quantidade,
				PrecoUnitario = itemDocumentoFiscal.PrecoUnitario,
				ValorDesconto = itemDocumentoFiscal.Desconto,
				ValorAcrescimo = itemDocumentoFiscal.Acrescimo,
				Imposto = ObterImposto(itemDocumentoFiscal),
				Observacao = itemDocumentoFiscal.To<ItemDocumentoFiscalProduto>()?.Estoque.InformacaoEstoqueVendido ?? string.Empty,
				Cest = itemDocumentoFiscal.ProdutoServicoLocal.Cest.ApenasNumeros().ToStringEmptyWhenNull()
			};

			// The ANP observation is added for ItemDocumentoFiscalCombustivel items and for
			// products whose historic type is Combustivel or Secos; every other item leaves
			// ObsFiscoDet unset.
			if (itemDocumentoFiscal is ItemDocumentoFiscalCombustivel
				|| itemDocumentoFiscal.ProdutoServicoLocal.ProdutoServicoHistorico.Tipo == TipoProdutoServico.Combustivel
				|| itemDocumentoFiscal.ProdutoServicoLocal.ProdutoServicoHistorico.Tipo == TipoProdutoServico.Secos)
			{
				detDto.ObsFiscoDet = new List<ObsFiscoDetDto>
				{
					new ObsFiscoDetDto
					{
						// The text is the product's CodigoAnp only when it is positive and the
						// type is not Secos; otherwise the fixed value 999999999 is written.
						// Example: a Secos product with CodigoAnp 123 still gets 999999999.
						xCampoDet = "Cod. Produto ANP",
						xTextoDet = (itemDocumentoFiscal.ProdutoServicoLocal.To<ProdutoLocal>()?.CodigoAnp ?? 0) > 0 && itemDocumentoFiscal.ProdutoServicoLocal.ProdutoServicoHistorico.Tipo != TipoProdutoServico.Secos
							? itemDocumentoFiscal.ProdutoServicoLocal.To<ProdutoLocal>()?.CodigoAnp.ToStringOrEmpty()
							: 999999999.ToString()
					}
				};
			}

			return detDto;
		}

		/// <summary>
		/// ICMS is computed first because its percentage feeds both PIS and COFINS, which also use
		/// the item total and quantity. ISSQN uses the emitter's municipality code and takes rate
		/// and activity code from ServicoLocal, receiving a null rate and an empty code when the
		/// product does not convert to it. The ST blocks are always empty DTOs.
		/// </summary>
		private static ImpostoDto ObterImposto(ItemDocumentoFiscal item)
		{
			var icms = ImpostoProjection.ObterIcms(item.ProdutoServicoLocal.To<ProdutoLocal>()?.Percentual);
			return new ImpostoDto
			{
				ValorImpostoAproximado = item.TotalAproximadoImpostos,
				PIS = ImpostoProjection.ObterPisCofins(item.ProdutoServicoLocal.Pis, item.Total, icms.Percentual, item.Quantidade),
				COFINS = ImpostoProjection.ObterPisCofins(item.ProdutoServicoLocal.Cofins, item.Total, icms.Percentual, item.Quantidade),
				ICMS = icms,
				ISSQN = ImpostoProjection.ObterIssqn(item.ProdutoServicoLocal.To<ServicoLocal>()?.Iss, item.ProdutoServicoLocal.To<ServicoLocal>()?.CodigoAtividade.Codigo.ToString() ?? "", DadosSistema.CodigoIbgeMunicipioEmitente, item.Total),
				COFINSST = new PisCofinsStDto(),
				PISST = new PisCofinsStDto()
			};
		}
	}
}
