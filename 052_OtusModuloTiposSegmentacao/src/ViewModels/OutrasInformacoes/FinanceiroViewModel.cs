/*
 * Presents the financial tab of a segmentation type's other information. The wrapped
 * TipoSegmentacaoOutrasInformacoesDto is the model, and ObterRelatorio turns it into the printable
 * report. The report subtitle comes from the separate TipoSegmentacaoDto given at construction, so
 * that argument must not be null when the subtitle is read.
 */
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes.Reports;
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
	public class FinanceiroViewModel : ViewModelBase<TipoSegmentacaoOutrasInformacoesDto>,
		IViewModelInformacaoAba,
		IViewModelItemImprimirRelatorio
	{
		private readonly TipoSegmentacaoDto _tipoSegmentacaoDto;

		public FinanceiroViewModel(TipoSegmentacaoOutrasInformacoesDto dto, TipoSegmentacaoDto tipoSegmentacaoDto) : base(dto)
		{
			_tipoSegmentacaoDto = tipoSegmentacaoDto;
		}

		public override void ProjectedAsViewModel() { }

		public override bool Valido => true;

		public string Titulo => "Financeiro";

		public string SubTitulo => "Valores quitados e pendentes";

		public string TituloRelatorio => Titulo;
		
		public string SubTituloRelatorio => _tipoSegmentacaoDto.ToText;

		public async Task<XtraReport> ObterRelatorio()
		{
			// The report is built inside Task.Factory.StartNew, so it runs on a thread-pool task
			// and the caller only awaits it.
			return await Task.Factory.StartNew(() => Financeiro.Criar().ComDto(Model).Build());
		}

		public bool Retrato => true;
	}
}
