/*
 * Response data types with no logic of their own. BicoAkka gathers the per-bico values passed to
 * its constructor, including its IAbastecimento items. ConnectPontoDeVendaPostoServiceResponse
 * groups IAbastecimento items, BicoStatus entries and notification responses. All values come from
 * the constructors and none are validated.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
	/// <summary>
	/// IdBico and CasasDecimaisEnviarConcentrador have public setters and can be reassigned after
	/// construction. Every other property is get-only and fixed once the constructor runs.
	/// </summary>
	public class BicoAkka
	{
		/// <summary>
		/// Preco is the sixth parameter but is assigned near the end. Callers must pass arguments
		/// in the declared parameter order, not the order of the assignments below.
		/// </summary>
		public BicoAkka(string idBico, int bico, string bicoConcentrador, int posicaoRetorno, string produtoEmpresaReferencia, decimal preco, string descricaoProduto, IEnumerable<IAbastecimento> abastecimentos, decimal capacidadeDoTanque, DateTime dataHoraPerda, bool falhaTotal, int casasDecimaisEnviarConcentrador)
		{
			IdBico = idBico;
			Bico = bico;
			BicoConcentrador = bicoConcentrador;
			PosicaoRetorno = posicaoRetorno;
			ProdutoEmpresaReferencia = produtoEmpresaReferencia;
			DescricaoProduto = descricaoProduto;
			Abastecimentos = abastecimentos;
			CapacidadeDoTanque = capacidadeDoTanque;
			DataHoraPerda = dataHoraPerda;
			FalhaTotal = falhaTotal;
			Preco = preco;
			CasasDecimaisEnviarConcentrador = casasDecimaisEnviarConcentrador;
		}

		public string IdBico { get; set; }
		public int Bico { get; }
		public string BicoConcentrador { get; }
		public int PosicaoRetorno { get; }
		public string ProdutoEmpresaReferencia { get; }
		public string DescricaoProduto { get; }
		public decimal Preco { get; }
		public decimal CapacidadeDoTanque { get; }
		public IEnumerable<IAbastecimento> Abastecimentos { get; }
		public DateTime DataHoraPerda { get; }
		public bool FalhaTotal { get; }
		public int CasasDecimaisEnviarConcentrador { get; set; }
	}

	public class ConnectPontoDeVendaPostoServiceResponse
	{
		public IEnumerable<IAbastecimento> Abastecimentos { get; }
		public IEnumerable<BicoStatus> BicosStatus { get; }
		public IEnumerable<NotificouSituacaoComunicacaoBicoResponse> Notificacoes { get; }

		public ConnectPontoDeVendaPostoServiceResponse(IEnumerable<IAbastecimento> abastecimentos, IEnumerable<BicoStatus> bicosStatus, IEnumerable<NotificouSituacaoComunicacaoBicoResponse> notificacoes)
		{
			// The request classes and BicoAkka store the passed enumerables directly. Here, each
			// input is instead passed through ToListEmptyWhenNull before it is stored.
			Abastecimentos = abastecimentos.ToListEmptyWhenNull();
			BicosStatus = bicosStatus.ToListEmptyWhenNull();
			Notificacoes = notificacoes.ToListEmptyWhenNull();
		}
	}
}
