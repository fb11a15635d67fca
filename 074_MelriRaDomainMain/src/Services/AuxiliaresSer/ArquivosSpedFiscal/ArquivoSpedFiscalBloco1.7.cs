/*
 * Fills the 1600 section of block 1 with 1601 totals built from manually received digital-wallet
 * and bank-slip installments. Installments already linked to a movement are dropped, and the
 * quitted histories of the rest are grouped by wallet person or by account. Each group becomes a
 * DadosVendasCartao, and these are regrouped by administrator reference. Each final group writes a
 * 0150 participant record and then adds one 1601 register to the spedFiscal file.
 * CriarRegistro1600 runs first, before any 1601 is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using Zenrizo.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Repositories;
using MelriRa.Domain.Repositories.EFiscais;
using MelriRa.Infrastructure.Crosscutting.Comum.Extensions;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.DateTimeConfig;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
	public partial class ArquivoSpedFiscalBloco1
	{
		private void CriarRegistro1600(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal,
			DadosSpedFiscalRetorno dadosSpedFiscalRetorno)
		{
			spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1600();

			// Ids of every installment inside a movement. An installment found here is left out
			// below, so it adds nothing to the manual totals.
			var idsParcelasMovimentacoes = new HashSet<ObjectId>(dadosSpedFiscalRetorno.MovimentacoesPagamentosRecebimento
				.SelectMany(x => x.PagamentoRecebimento.Parcelas.Select(y => y.Id)));

			var recebimentosCarteiraDigitalManuais = dadosSpedFiscalRetorno.RecebimentoCarteiraDigitalManuais
				.Where(x => !idsParcelasMovimentacoes.Contains(x.Id)).ToList();
			// The anonymous-type key compares by value, so all histories paid through the same
			// wallet person land in one group.
			var grupoRecebimentosCarteiraDigitalManuais = recebimentosCarteiraDigitalManuais
				.SelectMany(x => x.HistoricosQuitados)
				.GroupBy(x => new {Id = x.EspeciePagamento.To<EspeciePagamentoCarteiraDigital>().Pessoa.Id}).ToList();

			var recebimentosBoletoManual = dadosSpedFiscalRetorno.RecebimentoBoletoManual
				.Where(x => !idsParcelasMovimentacoes.Contains(x.Id)).ToList();

			// OfType keeps only bank-slip installments and groups them by their ContaReferencia.
			// The history grouping below instead keys on each history's own Conta.Id.
			var grupoRecebimentosBoletoManual = recebimentosBoletoManual.OfType<ParcelaRecebimentoBoleto>()
				.GroupBy(x => new {ContaReferencia = x.ContaReferencia}).ToList();
			var grupoHistoricosBoletoManual = recebimentosBoletoManual
				.SelectMany(x => x.HistoricosQuitados)
				.GroupBy(x => new {ContaReferencia = x.Conta.Id}).ToList();

			// Accounts of the company are read once here, then looked up by id when the bank-slip
			// entries are built.
			var contas = _repositorioContasLeitura.GetAllBy(spedFiscal.Arquivo.Empresa.Id).ToList();

			if (grupoRecebimentosCarteiraDigitalManuais.Count > 0)
			{
				// The person comes from the group's first matching history, which is any member
				// because the group key is that person's id. ComValorOutros sums Valores of the
				// histories whose Id is in the group, e.g. 30 and 20 give 50.
				var dadosVendasCartoes = grupoRecebimentosCarteiraDigitalManuais.Select(x => DadosVendasCartao.Criar()
						.ComPessoa(x.FirstOrDefault(y => y.EspeciePagamento.To<EspeciePagamentoCarteiraDigital>().Pessoa.Id.Equals(x.Key.Id))?.EspeciePagamento.To<EspeciePagamentoCarteiraDigital>().Pessoa.ObterPessoaHistorico())
						.ComAdministradoraReferencia(x.Key.Id)
						.ComValorIss(0)
						.ComValorIcms(0)
						.ComValorOutros(recebimentosCarteiraDigitalManuais.SelectMany(y => y.HistoricosQuitados)
							.Where(z => x.Any(w => w.Id == z.Id)).Sum(z => z.Valores)))
					.ToList();

				// Wallet groups already have distinct keys, so each regrouped set here holds one
				// entry and yields one 0150 and one 1601.
				foreach (var grupoDadosVendasCartao in dadosVendasCartoes.GroupBy(x => new {AdministradoraReferencia = x.AdministradoraReferencia}))
				{
					ArquivoSpedFiscalBloco0.CriarRegistro0150(grupoDadosVendasCartao
						.FirstOrDefault(y => y.AdministradoraReferencia.Equals(grupoDadosVendasCartao.Key.AdministradoraReferencia)).Pessoa,
						spedFiscal, default(DateTime));

					var registro1601 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1601();

					// Both participant codes take the same administrator reference.
					registro1601.COD_PART_IP = grupoDadosVendasCartao.Key.AdministradoraReferencia.ToStringEmptyWhenDefault();
					registro1601.COD_PART_IT = grupoDadosVendasCartao.Key.AdministradoraReferencia.ToStringEmptyWhenDefault();
					// TOT_VS sums Valores, which no builder call in this method sets. For wallet
					// entries TOT_ISS is the 0 set above.
					registro1601.TOT_VS = grupoDadosVendasCartao.Sum(x => x.Valores);
					registro1601.TOT_ISS = grupoDadosVendasCartao.Sum(x => x.ValorIss);
					registro1601.TOT_OUTROS = grupoDadosVendasCartao.Sum(x => x.ValorOutros);

					spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1601(registro1601);
				}
			}

			if (grupoRecebimentosBoletoManual.Count > 0)
			{
				// Keeps only movements that do not contain the reference bank-slip installment,
				// MovimentoRecebimentoBoletoReferenciaUtilizada.
				var outrasMovimentacaoPagamentos = dadosSpedFiscalRetorno.MovimentacoesPagamentosRecebimento
					.Where(x =>
						x.PagamentoRecebimento.Parcelas.Any(
							y => y.Id.Equals(dadosSpedFiscalRetorno.MovimentoRecebimentoBoletoReferenciaUtilizada.Id)) ==
						false).ToList();

				// For each account, ISS and ICMS are summed over the output items of those
				// movements whose installments name the account as PessoaReferencia. Outros is 0.
				var dadosVendasCartoes = grupoRecebimentosBoletoManual.Select(x => DadosVendasCartao.Criar()
					.ComAdministradoraReferencia(x.Key.ContaReferencia)
					.ComConta(contas.FirstOrDefault(y => y.Id.Equals(x.Key.ContaReferencia)))
					.ComValorIss(outrasMovimentacaoPagamentos
						.Where(y => y.PagamentoRecebimento.Parcelas.Any(z => z.PessoaReferencia.Equals(x.Key.ContaReferencia)))
						.SelectMany(y => y.ItensSaida).Sum(y => y.ValorIss))
					.ComValorIcms(outrasMovimentacaoPagamentos
						.Where(y => y.PagamentoRecebimento.Parcelas.Any(z => z.PessoaReferencia.Equals(x.Key.ContaReferencia)))
						.SelectMany(y => y.ItensSaida).Sum(y => y.ValorIcms))
					.ComValorOutros(0)).ToList();

				// History entries are appended only when bank-slip installment groups exist. They
				// carry the Outros value and zero ISS and ICMS.
				dadosVendasCartoes.AddRange(grupoHistoricosBoletoManual.Select(x => DadosVendasCartao.Criar()
					.ComAdministradoraReferencia(x.Key.ContaReferencia)
					.ComConta(x.FirstOrDefault(y => y.Conta.Id.Equals(x.Key.ContaReferencia)).Conta)
					.ComValorIss(0)
					.ComValorIcms(0)
					.ComValorOutros(recebimentosBoletoManual.SelectMany(y => y.HistoricosQuitados)
						.Where(z => x.Any(w => w.Id == z.Id)).Sum(z => z.Valores))));

				// Entries from both lists share the account as key, so they merge here. For
				// example, ISS 5 from an installment entry and Outros 100 from a history entry
				// give TOT_ISS 5 and TOT_OUTROS 100 in one 1601.
				foreach (var grupoDadosVendasCartao in dadosVendasCartoes.GroupBy(x => new {AdministradoraReferencia = x.AdministradoraReferencia}))
				{
					// The participant record is written from the account of the group's first
					// entry.
					ArquivoSpedFiscalBloco0.CriarRegistro0150(grupoDadosVendasCartao
						.FirstOrDefault(y => y.AdministradoraReferencia.Equals(grupoDadosVendasCartao.Key.AdministradoraReferencia)).Conta,
						spedFiscal, default(DateTime));

					var registro1601 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1601();

					registro1601.COD_PART_IP = grupoDadosVendasCartao.Key.AdministradoraReferencia.ToStringEmptyWhenDefault();
					registro1601.COD_PART_IT = grupoDadosVendasCartao.Key.AdministradoraReferencia.ToStringEmptyWhenDefault();
					registro1601.TOT_VS = grupoDadosVendasCartao.Sum(x => x.Valores);
					registro1601.TOT_ISS = grupoDadosVendasCartao.Sum(x => x.ValorIss);
					registro1601.TOT_OUTROS = grupoDadosVendasCartao.Sum(x => x.ValorOutros);

					spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1601(registro1601);
				}
			}
		}
	}
}
