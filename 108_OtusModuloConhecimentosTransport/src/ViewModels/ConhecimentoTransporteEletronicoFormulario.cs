/*
 * Builds the editing form for an electronic transport document (CT-e) from its DTO. The child view
 * models are created once and shared, and the set of tabs is rebuilt whenever the document type
 * changes. The constructor wires type, service, CFOP and taker events from the main view model to
 * handlers here and in the children, adds only the main tab, and subscribes to an XML-import event
 * that rebuilds the referenced-movement tab. A type change removes the type-dependent tabs,
 * creates a values view model for either the plain CT-e or the "outros serviços" variant, and adds
 * the matching tab set. Dispose ends the import subscription and detaches event handlers before
 * the base disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Zenrizo.CTe.Infrastructure.SharedBus;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.DadosImpostos;
using MelriRa.Application.Main.Dto.RecebimentosFinanceiro;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Modulo.ConhecimentosTransporteEletronico.Events;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Base;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Pagamentos;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
	public class ConhecimentoTransporteEletronicoFormulario : FormularioEntity<ConhecimentoTransporteEletronicoDto>
	{
		private readonly ConhecimentoTransporteEletronicoViewModel _cteViewModel;
		private readonly OutrasInformacoesViewModel _outrasInformacoesViewModel;
		/// <summary>
		/// Not readonly because RecriarAba replaces it each time an XML import is received.
		/// </summary>
		private MovimentacaoReferenciadaViewModel _nfeViewModel;
		private readonly DocumentoAnteriorViewModel _documentoAnteriorViewModel;
		private readonly ServicoMultimodalViewModel _servicoMultimodalViewModel;
		private readonly ModalOutrosServicosViewModel _modalOutrosServicosViewModel;
		protected readonly PagamentoViewModel _pagamentoViewModel;
		private readonly DadosConhecimentoTransporteOutrosServicosViewModel _cteOsViewModel;
		/// <summary>
		/// Null until the first type change, then replaced on every later one by
		/// CriarViewModelValores.
		/// </summary>
		private ValoresViewModel _valoresViewModel;
		/// <summary>
		/// Subscription to ImportouXmlDiretorioEvent, released in Dispose.
		/// </summary>
		private readonly IDisposable _disposable;

		public ConhecimentoTransporteEletronicoFormulario(ConhecimentoTransporteEletronicoDto dto) : base(dto)
		{
			_cteViewModel = new ConhecimentoTransporteEletronicoViewModel(Dto);
			_nfeViewModel = new MovimentacaoReferenciadaViewModel(Dto.Nfes.ToListEmptyWhenNull());
			_documentoAnteriorViewModel = new DocumentoAnteriorViewModel(Dto.DocumentosAnteriores.ToListEmptyWhenNull());
			_servicoMultimodalViewModel = new ServicoMultimodalViewModel(Dto.ServicosMultimodal.ToListEmptyWhenNull());
			_outrasInformacoesViewModel = new OutrasInformacoesViewModel(Dto);
			_modalOutrosServicosViewModel = new ModalOutrosServicosViewModel(Dto);
			_cteOsViewModel = new DadosConhecimentoTransporteOutrosServicosViewModel(Dto.ConhecimentoTransporteEletronicoOutrosServicos);
			// The permission check is passed as a delegate, so the payment view model can call it
			// when it needs to rather than once here.
			_pagamentoViewModel = new PagamentoViewModel(Dto, PermitirUsarValeTrocaAcimaCreditoCliente);
			_cteViewModel.TiposCte.AlterouTipoCTe += _outrasInformacoesViewModel.CteViewModelOnAlterouTipoCTe;
			_cteViewModel.TiposCte.AlterouTipoServico += CteViewModelOnAlterouTipoServico;
			_cteViewModel.AlterouTipoCteEvent += CteViewModelOnAlterouTipoCteEvent;
			_cteViewModel.TiposCte.AlterouCfop += CfopOnAlteradoEvent;
			_cteViewModel.TiposCte.InformouTomador += InformouTomadorEvent;
			// Only the main tab exists at this point; the other tabs appear when
			// AlterouTipoCteEvent fires.
			AdicionarProjetarAbas(new ConhecimentoTransporteEletronicoAbaViewModel(_cteViewModel));
			// Each import event replaces the referenced-movement view model and its tab with the
			// imported document list.
			_disposable = DadosSistema.GetEventPublisher().GetEvent<ImportouXmlDiretorioEvent>()
				.Subscribe(@event=> RecriarAba(@event.ConhecimentosTransporteEletronicoNfe));
		}

		
		/// <summary>
		/// Asks the authentication service for the authorization of the
		/// PermitirUsarValeTrocaAcimaValorCreditoCliente right under MovimentacaoSaida.
		/// </summary>
		protected AutorizacaoDto PermitirUsarValeTrocaAcimaCreditoCliente()
		{
			return DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirUsarValeTrocaAcimaValorCreditoCliente>();	
		}

		private void CteViewModelOnAlterouTipoCteEvent(object sender, TipoCte tipoCte)
		{
			// Old tabs go first so the new set is not added next to a previous one.
			RemoverAbas();
			CriarViewModelValores(HelperObject.IsExactlyObject<ConhecimentoTransporteEletronicoOutrosServicos>(tipoCte));
			CriarAbas(HelperObject.IsExactlyObject<ConhecimentoTransporteEletronicoOutrosServicos>(tipoCte));
			// The payer field in the payment view model is hidden for the "outros serviços" type
			// and shown for the others.
			_pagamentoViewModel.PessoaFinanceiroVisivel = !HelperObject.IsExactlyObject<ConhecimentoTransporteEletronicoOutrosServicos>(tipoCte);
		}

		private void CriarAbas(bool isCteOs)
		{
			if (isCteOs)
			{
				CriarAbasCteOs();
				return;
			}
			CriarAbasCte();
		}

		private void CriarViewModelValores(bool isCteOs)
		{
			// Detaches taker handlers from the outgoing values view model, so it stops reacting
			// once replaced. The payment handler is also removed here and added again in
			// AssinarEventosValores, so it stays attached exactly once.
			DesassinarEventosValores();
			_valoresViewModel = isCteOs? new ValoresOutrosServicosViewModel(Dto) : new ValoresViewModel(Dto);
			// Tax data is filled before the value handlers are attached.
			_valoresViewModel.PreecherDadosImposto();
			_valoresViewModel.ValorReceberEvent += ValorOnAlteradoEvent;
			_valoresViewModel.ValorPrestacaoServicoEvent += ValoresViewModelOnValorPrestacaoServicoEvent;
			AssinarEventosValores();
		}

		private void AssinarEventosValores()
		{
			_cteViewModel.TiposCte.AlterouTomador += _valoresViewModel.CteViewModelOnAlterouTomador;
			_cteViewModel.TiposCte.AlterouTomador += _pagamentoViewModel.CteViewModelOnAlterouTomador;
		}

		private void DesassinarEventosValores()
		{
			// Null on the first type change, when no values view model exists yet.
			if (_valoresViewModel.IsNotNull())
			{
				_cteViewModel.TiposCte.AlterouTomador -= _valoresViewModel.CteViewModelOnAlterouTomador;
			}
			if (_pagamentoViewModel.IsNotNull())
			{
				_cteViewModel.TiposCte.AlterouTomador -= _pagamentoViewModel.CteViewModelOnAlterouTomador;
			}
		}

		private void CteViewModelOnAlterouTipoServico(object sender, EventArgs eventArgs)
		{
			// Multimodal service has no modal tab. For other services the tab is added only when
			// missing, so switching repeatedly between non-multimodal services adds no duplicates.
			if (Dto.TipoServico == TipoServicoCTe.Multimodal)
			{
				RemoverAba(Abas.FirstOrDefault(aba => aba is ModalAbaViewModel));
			}
			else if (!Abas.Any(aba => aba is ModalAbaViewModel))
			{
				AdicionarProjetarAbas(new ModalAbaViewModel(_modalOutrosServicosViewModel));
			}
			// Each child view model receives the updated DTO so it can adapt to the new service
			// type.
			_nfeViewModel.CteAlterouTipoServicoCTe(Dto);
			_documentoAnteriorViewModel.CteAlterouTipoServicoCTe(Dto);
			_modalOutrosServicosViewModel.CteAlterouTipoServicoCTe(Dto);
			_cteOsViewModel.CteAlterouTipoServicoCTe(Dto);
			_servicoMultimodalViewModel.CteAlterouTipoServicoCTe(Dto);
		}

		protected virtual void ValorOnAlteradoEvent(object sender, EventArgs e)
		{
			_pagamentoViewModel.Totalizar();
		}

		private void ValoresViewModelOnValorPrestacaoServicoEvent(object sender, decimal valorPrestacaoServico)
		{
			// Example: a service value of 1000 with a taker retention of 1.5 gives ValorIr = 1000
			// × (1.5 / 100) = 15. A missing taker, client or percentage gives 0.
			if (_valoresViewModel?.ImpostoFederal != null)
				_valoresViewModel.ImpostoFederal.ValorIr = valorPrestacaoServico * ((Dto?.Tomador?.Cliente?.PercentualRetencaoIr ?? 0) / 100);
		}

		protected virtual void CfopOnAlteradoEvent(object sender, EventArgs e)
		{
			_pagamentoViewModel.Totalizar();
		}

		protected virtual void InformouTomadorEvent(object sender, EventArgs e)
		{
			// Loads the taker's vehicles through the module service channel. This relies on
			// Dto.Tomador being set when the event fires.
			var veiculos = DadosSistema.GetService().Canal<IConhecimentoTransporteEletronicoModuleService, IEnumerable<VeiculoDto>>(s => s.ObterVeiculos(Dto.Tomador.Id));
			_modalOutrosServicosViewModel.PreencherVeiculos(veiculos);
		}

		/// <summary>
		/// The tabs are added in the order listed, after the main tab.
		/// </summary>
		private void CriarAbasCte()
		{
			AdicionarProjetarAbas(
				new MovimentacaoReferenciadaAbaViewModel(_nfeViewModel),
				new CargaAbaViewModel(new CargaViewModel(Dto)),
				new ValoresAbaViewModel(_valoresViewModel), 
				new ModalAbaViewModel(new ModalViewModel(Dto)),
				new EntregaAbaViewModel(new EntregaViewModel(Dto)),
				new OutrasInformacoeAbaViewModel(_outrasInformacoesViewModel),
				new ObservacoesAbaViewModel(new ObservacoesViewModel(Dto)),
				new DocumentoAnteriorAbaViewModel(_documentoAnteriorViewModel),
				new PagamentoAbaViewModel(_pagamentoViewModel),
				new ServicoMultimodalAbaViewModel(_servicoMultimodalViewModel)
				);
		}

		private void CriarAbasCteOs()
		{
			// The modal tab is skipped for multimodal service, matching the rule in
			// CteViewModelOnAlterouTipoServico.
			AdicionarProjetarAbas(new PercursoAbaViewModel(new PercursoOutrosServicosViewModel(Dto)), new ValoresAbaViewModel(_valoresViewModel));
			if (Dto.TipoServico != TipoServicoCTe.Multimodal)
			{
				AdicionarProjetarAbas(new ModalAbaViewModel(_modalOutrosServicosViewModel));
			}
			AdicionarProjetarAbas(
				new InformacoesConhecimentoTransporteOutrosServicosAbaViewModel(_cteOsViewModel),
				new OutrasInformacoeAbaViewModel(_outrasInformacoesViewModel),
				new ObservacoesAbaViewModel(new ObservacoesViewModel(Dto)),
				new PagamentoAbaViewModel(_pagamentoViewModel));

		}

		/// <summary>
		/// Covers every tab that either CriarAbasCte or CriarAbasCteOs can add, so switching
		/// between the two variants starts from only the main tab.
		/// </summary>
		private void RemoverAbas()
		{
			RemoverAba(Abas.FirstOrDefault(aba => aba is MovimentacaoReferenciadaAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is CargaAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is ValoresAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is ModalAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is EntregaAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is OutrasInformacoeAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is ObservacoesAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is DocumentoAnteriorAbaViewModel));

			RemoverAba(Abas.FirstOrDefault(aba => aba is PercursoAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is InformacoesConhecimentoTransporteOutrosServicosAbaViewModel));

			RemoverAba(Abas.FirstOrDefault(aba => aba is PagamentoAbaViewModel));
			RemoverAba(Abas.FirstOrDefault(aba => aba is ServicoMultimodalAbaViewModel));
		}

		/// <summary>
		/// The view model is replaced before the tab, so the new tab wraps the imported list.
		/// </summary>
		private void RecriarAba(List<ConhecimentoTransporteEletronicoNfeDto> dtos)
		{
			_nfeViewModel = new MovimentacaoReferenciadaViewModel(dtos);
			RemoverAba(Abas.FirstOrDefault(aba => aba is MovimentacaoReferenciadaAbaViewModel));
			// Position 1 puts the tab right after the main tab, which the constructor added first.
			InserirProjetarAba(new MovimentacaoReferenciadaAbaViewModel(_nfeViewModel),1);
		}

		/// <summary>
		/// The import subscription is disposed first so no RecriarAba call can arrive while
		/// handlers are being removed.
		/// </summary>
		public override void Dispose()
		{
			_disposable.Dispose();
			_cteViewModel.AlterouTipoCteEvent -= CteViewModelOnAlterouTipoCteEvent;
			_cteViewModel.TiposCte.AlterouTipoCTe -= _outrasInformacoesViewModel.CteViewModelOnAlterouTipoCTe;
			_cteViewModel.TiposCte.AlterouTipoServico -= CteViewModelOnAlterouTipoServico;
			_valoresViewModel.ValorReceberEvent -= ValorOnAlteradoEvent;
			_cteViewModel.TiposCte.AlterouCfop -= CfopOnAlteradoEvent;
			_cteViewModel.TiposCte.InformouTomador -= InformouTomadorEvent;
			// Removes the taker handlers of the current values and payment view models.
			DesassinarEventosValores();
			base.Dispose();
		}
	}
}
