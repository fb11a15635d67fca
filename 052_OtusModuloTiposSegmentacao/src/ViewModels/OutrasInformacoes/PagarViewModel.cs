/*
 * Accounts-payable tab. It reuses the installment search and settle flow of
 * PesquisaParcelasViewModel with the payment service and PagamentoDto, and adds the tab and
 * printout labels.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
	public class PagarViewModel : PesquisaParcelasViewModel<IPagamentoModuleService, PagamentoDto>,
		IViewModelInformacaoAba,
		IViewModelImprimirGrid
	{
		private readonly ISessao _sessao;

		public PagarViewModel(TipoSegmentacaoDto dto, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao) : base(dto, service, navegarFichaQuitar)
		{
			_sessao = sessao;
		}

		public string Titulo => "Pagar";

		public string SubTitulo => "Lançamentos contas a pagar";

		/// <summary>
		/// Name of the view that the settle callback navigates to when Quitar runs.
		/// </summary>
		protected override string ViewFichaQuitar => "QuitacaoPagamentoFichaView";

		/// <summary>
		/// This is read on every PodeQuitar check, so the session permission is asked again each
		/// time and not cached; without it the settle command stays disabled.
		/// </summary>
		protected override bool PermissaoQuitar => _sessao.VerificarPermissao<Pagamento,PermitirQuitar>();

		public string TituloRelatorio => $"{SubTitulo} - {Model.ToText}";

		public string TagProperty => "PagarGridControl";

		public bool Retrato => false;
	}
}
