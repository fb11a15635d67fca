/*
 * Edits a printer or production environment record held in an ImpressoraDto. Most setters copy the
 * new value into Dto through their SetProperty callback, and AtualizarDto copies every edited
 * field again into the dto passed to it. When DadosSistema.IsPostoCombustivel is true, titles and
 * option texts switch to the fuel-station wording, the label-format option is forced on at load
 * and the footer message is hidden.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Acesso;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
	public class ImpressoraViewModel : ViewModelAtivoBase<ImpressoraDto>, IViewModelPrincipal
	{
		public ImpressoraViewModel()
		{
		}

		public ImpressoraViewModel(ImpressoraDto dto) : base(dto)
		{
		}

		/// <summary>
		/// The Required attribute rejects null or empty descriptions with the given message.
		/// </summary>
		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
		public string Descricao
		{
			get { return GetProperty(() => Descricao); }
			// The callback copies the value into Dto, so Dto follows edits before AtualizarDto
			// runs.
			set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
		}

		public string Caminho
		{
			get { return GetProperty(() => Caminho); }
			set { SetProperty(() => Caminho, value, () => Dto.Caminho = Caminho); }
		}

		public int AvancoPapel
		{
			get { return GetProperty(() => AvancoPapel); }
			set { SetProperty(() => AvancoPapel, value, () => Dto.AvancoPapel = AvancoPapel); }
		}

		public bool PodeImprimir
		{
			get { return GetProperty(() => PodeImprimir); }
			set { SetProperty(() => PodeImprimir, value); }
		}

		public bool ImprimirEmFormadoDeEtiquetaDeConsumo
		{
			get { return GetProperty(() => ImprimirEmFormadoDeEtiquetaDeConsumo); }
			// MensagemRodapeVisivel depends on this flag, so it is raised in the same callback.
			set { SetProperty(() => ImprimirEmFormadoDeEtiquetaDeConsumo, value, () =>
			{
				Dto.ImprimirEmFormadoDeEtiquetaDeConsumo = ImprimirEmFormadoDeEtiquetaDeConsumo;
				RaisePropertyChanged(() => MensagemRodapeVisivel);
			}); }
		}

		public string DescricaoOpcaoImprimirEmFormatoDeEtiquetaDeConsumo => DadosSistema.IsPostoCombustivel
			? "Imprimir em formato de comprovante de abastecimento"
			: "Imprimir em formato de etiqueta de consumo";

		public string ObservacaoOpcaoImprimirEmFormatoDeEtiquetaDeConsumo => DadosSistema.IsPostoCombustivel
			? "* Função disponível quando o módulo de Ponto de venda estiver aberto. Impressora deve estar mapeada no Windows"
			: "* Função disponível apenas quando o lançamento ocorrer pelo Ponto de venda. Impressora deve estar mapeada no Windows";
		
		public string MensagemRodapeFichaConsumo
		{
			get { return GetProperty(() => MensagemRodapeFichaConsumo); }
			set { SetProperty(() => MensagemRodapeFichaConsumo, value); }
		}

		/// <summary>
		/// Example: in fuel-station mode the flag is forced true, yet this still gives Collapsed.
		/// Outside that mode it gives Visible only while the flag is on.
		/// </summary>
		public Visibility MensagemRodapeVisivel => DadosSistema.IsPostoCombustivel == false && ImprimirEmFormadoDeEtiquetaDeConsumo
			? Visibility.Visible
			: Visibility.Collapsed;
		
		public bool ImprimirSenhaEtiquetaConsumo
		{
			get { return GetProperty(() => ImprimirSenhaEtiquetaConsumo); }
			set
			{
				SetProperty(() => ImprimirSenhaEtiquetaConsumo, value, () => Dto.ImprimirSenhaEtiquetaConsumo = ImprimirSenhaEtiquetaConsumo);
			}
		}
		
		public override void ProjectedAsViewModel()
		{
			Ativo = Dto.Ativo;
			Descricao = Dto.Descricao;
			Caminho = Dto.Caminho;
			AvancoPapel = Dto.AvancoPapel;
			// Set to true on every load; it is not read from Dto and not written back in
			// AtualizarDto.
			PodeImprimir = true;
			// Fuel-station mode forces the option on, whatever Dto holds.
			ImprimirEmFormadoDeEtiquetaDeConsumo = DadosSistema.IsPostoCombustivel || Dto.ImprimirEmFormadoDeEtiquetaDeConsumo;
			// This setter has no Dto callback, so the message reaches the dto only through
			// AtualizarDto, as MensagemRodapeEtiquetaConsumo.
			MensagemRodapeFichaConsumo = Dto.MensagemRodapeEtiquetaConsumo;
			ImprimirSenhaEtiquetaConsumo = Dto.ImprimirSenhaEtiquetaConsumo;
		}

		/// <summary>
		/// A dto that is not an ImpressoraDto is left unchanged, and base.AtualizarDto is skipped
		/// too.
		/// </summary>
		public override void AtualizarDto<T>(ref T dto)
		{
			var impressoraDto = dto as ImpressoraDto;

			if (impressoraDto == null)
				return;

			impressoraDto.Ativo = Ativo;
			impressoraDto.Descricao = Descricao;
			impressoraDto.AvancoPapel = AvancoPapel;
			impressoraDto.Caminho = Caminho;
			impressoraDto.ImprimirEmFormadoDeEtiquetaDeConsumo = ImprimirEmFormadoDeEtiquetaDeConsumo;
			impressoraDto.MensagemRodapeEtiquetaConsumo = MensagemRodapeFichaConsumo;
			impressoraDto.ImprimirSenhaEtiquetaConsumo = ImprimirSenhaEtiquetaConsumo;

			base.AtualizarDto(ref impressoraDto);
		}

		/// <summary>
		/// The form is built from the current Dto, so edits already copied through the setter
		/// callbacks are included.
		/// </summary>
		public IFormulario CriarFormulario()
		{
			return new ImpressoraFormulario(Dto);
		}

        /// <summary>
        /// The list and record titles switch between print and production wording on the same
        /// fuel-station check.
        /// </summary>
        public string ToTituloLista() => DadosSistema.IsPostoCombustivel
			? "Ambientes de impressão"
			: "Ambientes de produção";
		
        public string ToTituloFicha() => DadosSistema.IsPostoCombustivel
                ? "Ambiente de impressão"
                : "Ambiente de produção";
    }
}
