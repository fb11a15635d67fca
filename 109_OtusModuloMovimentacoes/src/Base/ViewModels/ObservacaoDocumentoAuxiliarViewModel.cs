/*
 * Edits a movement's observation text and the flag for generating adjustment and value-information
 * records, keeping the wrapped MovimentacaoDto in step. Setting Observacao writes it straight into
 * Dto and refreshes the flag's visibility, and the selection command appends chosen observations
 * to that same text. ProjectedAsViewModel loads both values from Dto. AtualizarDto writes them
 * back, storing the flag only when the document model code allows it.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ObservacaoDocumentoAuxiliarViewModel : ViewModelDtoBase<MovimentacaoDto>
    {
        public ObservacaoDocumentoAuxiliarViewModel(MovimentacaoDto dto) : base(dto)
		{
			// Permission is evaluated once, at construction, from the three role types passed in.
			PodePesquisarObservacao = Otus.Infraestrutura.Models.DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
		}

		public bool PodePesquisarObservacao
		{
			get => GetProperty(() => PodePesquisarObservacao);
			set => SetProperty(() => PodePesquisarObservacao, value);
		}
		/// <summary>
		/// A new parameter is built on every read; its callback joins the contents with spaces and
		/// appends them, e.g. "abc  " plus "x","y" gives "abc x y", while an empty text gets no
		/// leading space.
		/// </summary>
		public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
		{
			if (!string.IsNullOrEmpty(Observacao))
				Observacao = Observacao.TrimEnd() + " ";

			Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
		}, true);

		public string Observacao
        {
            get => GetProperty(() => Observacao);
            // Visibility depends on Observacao, so it is re-raised whenever the text changes.
            set => SetProperty(() => Observacao, value, () =>
			{
                Dto.Observacao = Observacao;
				RaisePropertyChanged(() => GerarRegistroAjusteEInformacaoValoresVisivel);
			});
        }

		public bool GerarRegistroAjusteEInformacaoValores
		{
			get => GetProperty(() => GerarRegistroAjusteEInformacaoValores);
			set => SetProperty(() => GerarRegistroAjusteEInformacaoValores, value);
		}

		/// <summary>
		/// Visible only with non-empty text and a type of NF entrada, NF saída, or
		/// energy-consumption NF whose model is allowed; e.g. energy with model "06" collapses.
		/// </summary>
		public Visibility GerarRegistroAjusteEInformacaoValoresVisivel =>
			HelperString.IsNullOrEmpty(Observacao) ||
			(
				Dto.Tipo != TipoMovimentacao.EntradaNotaFiscalEntrada &&
				Dto.Tipo != TipoMovimentacao.SaidaNotaFiscalSaida &&
				(Dto.Tipo != TipoMovimentacao.NotaFiscalConsumoEnergiaEletrica || !ModeloPermiteGerarRegistroAjusteSped)
			) ?
				Visibility.Collapsed :
				Visibility.Visible;

		/// <summary>
		/// Exact string match on the model code; Dto.Modelo must be non-null or this throws.
		/// </summary>
		private bool ModeloPermiteGerarRegistroAjusteSped =>
            Dto.Modelo.Modelo == "01" ||
            Dto.Modelo.Modelo == "1B" ||
            Dto.Modelo.Modelo == "04" ||
            Dto.Modelo.Modelo == "55";

		/// <summary>
		/// Visibility also reads Dto.Tipo and Dto.Modelo, which raise nothing here, so callers must
		/// invoke this after changing them.
		/// </summary>
		public void AtualizarVisibilidadeGerarRegistroAjuste()
		{
			RaisePropertyChanged(() => GerarRegistroAjusteEInformacaoValoresVisivel);
		}


		public override void ProjectedAsViewModel()
		{
			// Assigning through the setter also copies the text back into Dto and raises
			// visibility.
			Observacao = Dto.Observacao;
			GerarRegistroAjusteEInformacaoValores = Dto.GerarRegistroAjusteEInformacaoValores;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// Any DTO that is not a MovimentacaoDto is left untouched.
			var movimentacao = (object)dto as MovimentacaoDto;
			if (HelperObject.IsNull(movimentacao)) return;

			movimentacao.Observacao = Observacao;
			// A checked flag is saved as false when the model disallows it, e.g. model "06",
			// whatever the movement type.
			movimentacao.GerarRegistroAjusteEInformacaoValores = ModeloPermiteGerarRegistroAjusteSped && GerarRegistroAjusteEInformacaoValores;

			base.AtualizarDto(ref movimentacao);
		}
	}
}
