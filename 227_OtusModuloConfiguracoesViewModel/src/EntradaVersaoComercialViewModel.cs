/*
 * Wraps the Entrada section of a ConfiguracaoDto in one child view model per setting so a screen
 * can edit it, then copies the edited values back. ProjectedAsViewModel builds every child from
 * Dto.Entrada, and AtualizarDto reads each child's Dto into the Entrada of the object passed in
 * before handing it to the base class. AtualizarDto reads the children that ProjectedAsViewModel
 * assigns, so it depends on that method having run first. The adjustment CFOP field is created and
 * written back only when a permission check passes, and that check is repeated in both methods.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using EnumConstants = MelriRa.Infrastructure.Crosscutting.Enum;
using ModelClienteServidor = MelriRa.Infrastructure.Crosscutting.Constants.AcessoRemoto.ModelClienteServidor;

namespace Otus.Modulo.Configuracoes.ViewModels
{
	/// <summary>
	/// Edits the entry settings through the generic ViewModelDtoBase, where Dto is the
	/// ConfiguracaoDto given to the constructor.
	/// </summary>
	public class EntradaVersaoComercialViewModel : ViewModelDtoBase<ConfiguracaoDto>
	{
		/// <summary>
		/// The DTO is handed to the base class unchanged, and the child view models are not built
		/// here but in ProjectedAsViewModel.
		/// </summary>
		public EntradaVersaoComercialViewModel(ConfiguracaoDto dto) : base(dto)
		{ }

		#region Propriedades

		/// <summary>
		/// Chooses the movement sequence used for NF-e, picked from the list view named when it is
		/// built.
		/// </summary>
		public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoNFe
		{
			// Like every property below, the value is stored through the base
			// GetProperty/SetProperty pair, keyed by the lambda that names the property.
			get { return GetProperty(() => SequenciaMovimentacaoNFe); }
			set { SetProperty(() => SequenciaMovimentacaoNFe, value); }
		}

		public ComboBoxViewModel OrientacaoDanfe
		{
			get { return GetProperty(() => OrientacaoDanfe); }
			set { SetProperty(() => OrientacaoDanfe, value); }
		}

		public BoleanoViewModel AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada
		{
			get { return GetProperty(() => AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada); }
			set { SetProperty(() => AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada, value); }
		}

		public SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto> CfopPadraoEntrada
		{
			get { return GetProperty(() => CfopPadraoEntrada); }
			set { SetProperty(() => CfopPadraoEntrada, value); }
		}

		public BoleanoViewModel AdicionarTotaisPisCofinsObservacaoNFe
		{
			get { return GetProperty(() => AdicionarTotaisPisCofinsObservacaoNFe); }
			set { SetProperty(() => AdicionarTotaisPisCofinsObservacaoNFe, value); }
		}

		/// <summary>
		/// The DTO field behind this property is AtualizarCestNcmImportarXml, with Cest and Ncm in
		/// the other order.
		/// </summary>
		public BoleanoViewModel AtualizarNcmCestImportarXml
		{
			get { return GetProperty(() => AtualizarNcmCestImportarXml); }
			set { SetProperty(() => AtualizarNcmCestImportarXml, value); }
		}

		public BoleanoViewModel ValidarDestinatarioImportarXml
		{
			get { return GetProperty(() => ValidarDestinatarioImportarXml); }
			set { SetProperty(() => ValidarDestinatarioImportarXml, value); }
		}

		public BoleanoViewModel AtualizarCodigoBarrasImportarXml
		{
			get { return GetProperty(() => AtualizarCodigoBarrasImportarXml); }
			set { SetProperty(() => AtualizarCodigoBarrasImportarXml, value); }
		}

		/// <summary>
		/// The DTO field behind this property is UsarCodigoFornecedorImportacaoXml, not
		/// ...ImportarXml.
		/// </summary>
		public BoleanoViewModel UsarCodigoFornecedorImportarXml
		{
			get { return GetProperty(() => UsarCodigoFornecedorImportarXml); }
			set { SetProperty(() => UsarCodigoFornecedorImportarXml, value); }
		}

		public SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.TributacaoFederalDto> TributacaoFederalPadrao
		{
			get { return GetProperty(() => TributacaoFederalPadrao); }
			set { SetProperty(() => TributacaoFederalPadrao, value); }
		}

		public SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto> TributacaoEstadualPadrao
		{
			get { return GetProperty(() => TributacaoEstadualPadrao); }
			set { SetProperty(() => TributacaoEstadualPadrao, value); }
		}

		public SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias.TributacaoIbsCbsDto> TributacaoIbsCbsPadrao
		{
			get { return GetProperty(() => TributacaoIbsCbsPadrao); }
			set { SetProperty(() => TributacaoIbsCbsPadrao, value); }
		}

		public BoleanoViewModel UsarPrecoCustoComoPrecoVendaImportacaoXml
		{
			get { return GetProperty(() => UsarPrecoCustoComoPrecoVendaImportacaoXml); }
			set { SetProperty(() => UsarPrecoCustoComoPrecoVendaImportacaoXml, value); }
		}

		/// <summary>
		/// Stays unassigned unless the permission check in ProjectedAsViewModel passes, so code
		/// reading it outside the same check can meet null.
		/// </summary>
		public SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto> CfopPadraoEntradaAjusteMercadoria
		{
			get { return GetProperty(() => CfopPadraoEntradaAjusteMercadoria); }
			set { SetProperty(() => CfopPadraoEntradaAjusteMercadoria, value); }
		}

		/// <summary>
		/// Free text for the default note, edited through a TextoViewModel.
		/// </summary>
		public TextoViewModel ObservacaoPadrao
		{
			get { return GetProperty(() => ObservacaoPadrao); }
			set { SetProperty(() => ObservacaoPadrao, value); }
		}

		public BoleanoViewModel UtilizarDataEntradaSaidaDoXml
		{
			get { return GetProperty(() => UtilizarDataEntradaSaidaDoXml); }
			set { SetProperty(() => UtilizarDataEntradaSaidaDoXml, value); }
		}

		public BoleanoViewModel UtilizarRelacaoPisCofins
		{
			get { return GetProperty(() => UtilizarRelacaoPisCofins); }
			set { SetProperty(() => UtilizarRelacaoPisCofins, value); }
		}

		/// <summary>
		/// Always false here. A derived view model can override it to show the purchase-order email
		/// template setting.
		/// </summary>
		public virtual Boolean VisualizarModeloEmailPedidoCompra
		{
			get { return false; }
		}

		/// <summary>
		/// Always false here. Like the property above, it can be overridden in a subclass to show
		/// the quotation setting.
		/// </summary>
		public virtual Boolean VisualizarCotacao
		{
			get { return false; }
		}

		/// <summary>
		/// Combo box for which cost is the base when working out the sale price.
		/// </summary>
		public ComboBoxViewModel CustoBaseFormacaoPrecoVenda
		{
			get { return GetProperty(() => CustoBaseFormacaoPrecoVenda); }
			set { SetProperty(() => CustoBaseFormacaoPrecoVenda, value); }
		}

		#endregion

		#region Metodos

		public override void ProjectedAsViewModel()
		{
			// Each SelecaoViewModel gets the current DTO value plus the name of the list view that
			// opens when the user picks a new one.
			SequenciaMovimentacaoNFe = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Entrada.SequenciaMovimentacaoNFe, "SequenciaMovimentacaoListaView");
			// Adds a named parameter carrying TipoSequenciaMovimentacao.Saida to the selection
			// command, so the list view opened for picking gets it.
			SequenciaMovimentacaoNFe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", EnumConstants.TipoSequenciaMovimentacao.Saida);
			OrientacaoDanfe = new ComboBoxViewModel(Dto.Entrada.OrientacaoDanfe);
			AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada = new BoleanoViewModel(Dto.Entrada.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada);
			// Both CFOP selections open the same OperacaoFiscalListaView, so only the target DTO
			// field tells them apart.
			CfopPadraoEntrada = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto>(Dto.Entrada.CfopPadraoEntrada, "OperacaoFiscalListaView");
			AdicionarTotaisPisCofinsObservacaoNFe = new BoleanoViewModel(Dto.Entrada.AdicionarTotaisPisCofinsObservacaoNFe);
			// The DTO's AtualizarCestNcmImportarXml value feeds the property with the swapped
			// name.
			AtualizarNcmCestImportarXml = new BoleanoViewModel(Dto.Entrada.AtualizarCestNcmImportarXml);
			ValidarDestinatarioImportarXml = new BoleanoViewModel(Dto.Entrada.ValidarDestinatarioImportarXml);
			AtualizarCodigoBarrasImportarXml = new BoleanoViewModel(Dto.Entrada.AtualizarCodigoBarrasImportarXml);
			UsarCodigoFornecedorImportarXml = new BoleanoViewModel(Dto.Entrada.UsarCodigoFornecedorImportacaoXml);
			TributacaoFederalPadrao = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.TributacaoFederalDto>(Dto.Entrada.TributacaoFederalPadrao, "TributacaoFederalListaView");
			TributacaoEstadualPadrao = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto>(Dto.Entrada.TributacaoEstadualPadrao, "TributacaoEstadualListaView");
			TributacaoIbsCbsPadrao = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias.TributacaoIbsCbsDto>(Dto.Entrada.TributacaoIbsCbsPadrao, "TributacaoIbsCbsListaView");
			UsarPrecoCustoComoPrecoVendaImportacaoXml = new BoleanoViewModel(Dto.Entrada.UsarPrecoCustoComoPrecoVendaImportacaoXml);
			// Cfop padrão para Ajuste de entrada só aparece para Administrador, Administrador Indústria, Comercial e quem contém a função Ajuste de Mercadoria
			if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModelClienteServidor.ModuloAdicional.ModuloAjusteMercadoriaNota))
			{
				// If neither the role check nor the additional module check passes, this property
				// keeps whatever it held before, and AtualizarDto then skips the field.
				CfopPadraoEntradaAjusteMercadoria = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto>(Dto.Entrada.CfopPadraoEntradaAjusteMercadoria, "OperacaoFiscalListaView");
			}
			ObservacaoPadrao = new TextoViewModel(Dto.Entrada.ObservacaoPadrao);
			UtilizarDataEntradaSaidaDoXml = new BoleanoViewModel(Dto.Entrada.UtilizarDataEntradaSaidaDoXml);
			UtilizarRelacaoPisCofins = new BoleanoViewModel(Dto.Entrada.UtilizarRelacaoPisCofins);
			CustoBaseFormacaoPrecoVenda = new ComboBoxViewModel(Dto.Entrada.CustoBaseFormacaoPrecoVenda);
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// The as cast gives null when T is not a ConfiguracaoDto, and the method then returns
			// without changing anything or calling the base.
			ConfiguracaoDto entity = dto as ConfiguracaoDto;
			if (entity.IsNull())
			{
				return;
			}

			// Each child's Dto is copied onto the matching Entrada field, so edits made through
			// the children reach the object passed in.
			entity.Entrada.SequenciaMovimentacaoNFe = SequenciaMovimentacaoNFe.Dto;
			entity.Entrada.OrientacaoDanfe = OrientacaoDanfe.Dto;
			entity.Entrada.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada = AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada.Dto;
			entity.Entrada.CfopPadraoEntrada = CfopPadraoEntrada.Dto;
			entity.Entrada.AdicionarTotaisPisCofinsObservacaoNFe = AdicionarTotaisPisCofinsObservacaoNFe.Dto;
			entity.Entrada.AtualizarCestNcmImportarXml = AtualizarNcmCestImportarXml.Dto;
			entity.Entrada.ValidarDestinatarioImportarXml = ValidarDestinatarioImportarXml.Dto;
			entity.Entrada.AtualizarCodigoBarrasImportarXml = AtualizarCodigoBarrasImportarXml.Dto;
			entity.Entrada.UsarCodigoFornecedorImportacaoXml = UsarCodigoFornecedorImportarXml.Dto;
			entity.Entrada.TributacaoFederalPadrao = TributacaoFederalPadrao.Dto;
			entity.Entrada.TributacaoEstadualPadrao = TributacaoEstadualPadrao.Dto;
			entity.Entrada.TributacaoIbsCbsPadrao = TributacaoIbsCbsPadrao.Dto;
			entity.Entrada.UsarPrecoCustoComoPrecoVendaImportacaoXml = UsarPrecoCustoComoPrecoVendaImportacaoXml.Dto;
			// Same condition as in ProjectedAsViewModel. When it fails, the field keeps its
			// existing value in the DTO, so a user without the permission does not overwrite it.
			if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModelClienteServidor.ModuloAdicional.ModuloAjusteMercadoriaNota))
			{
				entity.Entrada.CfopPadraoEntradaAjusteMercadoria = CfopPadraoEntradaAjusteMercadoria.Dto;
			}
			entity.Entrada.ObservacaoPadrao = ObservacaoPadrao.Dto;
			entity.Entrada.UtilizarDataEntradaSaidaDoXml = UtilizarDataEntradaSaidaDoXml.Dto;
			entity.Entrada.UtilizarRelacaoPisCofins = UtilizarRelacaoPisCofins.Dto;
			entity.Entrada.CustoBaseFormacaoPrecoVenda = CustoBaseFormacaoPrecoVenda.Dto;
			// Called only after all Entrada fields are set, and with the local entity by ref, so
			// if the base reassigns that reference the caller's dto variable is not changed.
			base.AtualizarDto(ref entity);
		}

		#endregion

	}
}
