/*
 * Builds accounting records of type 5400, each carrying a nested 5410 and 5420, from fiscal
 * coupons and adds them to the shared file object returned by ArquivoDominioBuilder.GetInstance().
 * For each coupon, it loads the installment receipts by their ids and matches an R02 record to it.
 * It then emits one 5400 per settled receipt. Set both CuponsFiscais and RegistrosR02 through the
 * Com methods before calling CriarRegistros5400, because that path enumerates both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
	public class Registro5400Builder
	{
		public virtual IEnumerable<CupomFiscal> CuponsFiscais { get; protected set; }
		public virtual IEnumerable<IRegistroR02> RegistrosR02 { get; protected set; }

		private Registro5400Builder() { }
		private Registro5400Builder(IEnumerable<CupomFiscal> cuponsFiscais, IEnumerable<IRegistroR02> registroR02)
		{
			this.CuponsFiscais = cuponsFiscais;
			this.RegistrosR02 = registroR02;
		}

		public static Registro5400Builder Criar()
		{
			return new Registro5400Builder();
		}

		/// <summary>
		/// Copies the current coupons and R02 records into a new instance. Each Com call therefore
		/// mutates this builder and also returns a fresh builder holding the values set so far.
		/// </summary>
		protected virtual Registro5400Builder Build()
		{
			return new Registro5400Builder(this.CuponsFiscais, this.RegistrosR02);
		}

		public virtual Registro5400Builder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsFiscais)
		{
			this.CuponsFiscais = cuponsFiscais;
			return this.Build();
		}

		public virtual Registro5400Builder ComRegistrosR02(IEnumerable<IRegistroR02> registrosR02)
		{
			this.RegistrosR02 = registrosR02;
			return this.Build();
		}

		public virtual void CriarRegistros5400()
		{
			ArquivoDominioSistemas arquivo = ArquivoDominioBuilder.GetInstance().GetArquivo();
		    // Each coupon adds its own batch of records to the one file object fetched above.
		    foreach (CupomFiscal cupomFiscal in this.CuponsFiscais)
		    {
                arquivo.AdicionarRegistro5400(this.ObterRegistros5400(cupomFiscal));
            }
		}

		private IEnumerable<Registro5400> ObterRegistros5400(CupomFiscal cupomFiscal)
		{
            // Receipts are looked up by the ids of the coupon's payment installments, so only
            // installments the lookup returns produce records.
            IEnumerable<ObjectId> parcelasIds = cupomFiscal.PagamentoRecebimento.Parcelas.Select(x => x.Id);
			IEnumerable<ParcelaRecebimento> recebimentos = ArquivoDominioBuilder.GetInstance().ActionObterRecebimentosPorId(parcelasIds);
			// The match uses the fabrication number plus the movement date, ignoring time of day.
			// With no match, CRO and CRZ below fall back to 0.
			var registroR02 = this.RegistrosR02.FirstOrDefault(x => x.NumeroDeFabricacao.Equals(cupomFiscal.NumeroFabricacao) && x.DataDoMovimento.Date.Equals(cupomFiscal.DataMovimento.Date));

			// The Where and Select are deferred, so filtering and record creation run only when
			// the result is enumerated. The conceded discount is always written as 0.
			return recebimentos
				.Where(x => x.Situacao.Is<Quitada>())
				.Select(recebimento => Registro5400.Criar()
					.ComNumeroSerieEcf(cupomFiscal.NumeroFabricacao)
					.ComContadorReinicio(registroR02 != null ? registroR02.CRO : 0)
					.ComContadorReducaoZ(registroR02 != null ? registroR02.CRZ : 0)
					.ComNumeroCupomFiscal(cupomFiscal.Ccf)
					.ComDataVencimentoParcela(recebimento.Vencimento)
					.ComDataPagamento(recebimento.DataQuitacao)
					.ComValorRecebido(recebimento.ValorQuitacao)
					.ComDescontoConcebido(0)
					.ComJuros(recebimento.ValorJuroQuitado)
					.ComMulta(recebimento.ValorMulta)
					.ComValorDesconto(recebimento.Desconto)
					.ComValorOutras(recebimento.Acrescimo)
					.ComRegistro5410(this.ObterRegistro5410(recebimento)));
		}

		/// <summary>
		/// Credits the receipt's chart-of-accounts code with the full settled value.
		/// </summary>
		private Registro5410 ObterRegistro5410(ParcelaRecebimento recebimento)
		{
			return Registro5410.Criar()
				.ComDataLancamento(recebimento.DataQuitacao)
				.ComContaContabilCredito(recebimento.PlanoConta.CodigoContabil)
				.ComValorLancamento(recebimento.ValorQuitacao)
				.ComDescricaoHistoricoContabil(recebimento.Descricao)
				.ComRegistro5420(this.ObterRegistro5420(recebimento));
		}

		/// <summary>
		/// Allocates the entire settled value to the receipt's single cost center.
		/// </summary>
		private Registro5420 ObterRegistro5420(ParcelaRecebimento recebimento)
		{
			return Registro5420.Criar()
				.ComCodigoCentroCustoCredito(recebimento.CentroCusto.CodigoUnico)
				.ComValorRateio(recebimento.ValorQuitacao);
		}
	}
}
