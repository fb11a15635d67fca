/*
 * Holds an editable copy of one export declaration for a screen. ProjectedAsViewModel copies the
 * DTO into observable properties, edits happen on those properties, and AtualizarDto writes them
 * back into a DTO before letting the base class finish. The country is picked through a selection
 * command parameter whose callback sets Pais, and setting Pais also refreshes PaisDescricao. The
 * class also supplies the list and record titles and builds the form for its DTO.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Otus.Modulo.DeclaracoesExportacao.Views.Formulario;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
	public class DeclaracaoExportacaoViewModel : ViewModelAtivoBase<DeclaracaoExportacaoDto>, IViewModelPrincipal
	{
		public DeclaracaoExportacaoViewModel()
		{
		}

		public DeclaracaoExportacaoViewModel(DeclaracaoExportacaoDto dto)
			: base(dto)
		{
		}

		public CodigoDescricaoDto TipoDocumentoExportacao
		{
			get { return GetProperty(() => TipoDocumentoExportacao); }
			set { SetProperty(() => TipoDocumentoExportacao, value); }
		}

		/// <summary>
		/// With AllowEmptyStrings set to false, an empty string fails validation just as null does.
		/// </summary>
		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número' é obrigatório.")]
		public string Numero
		{
			get { return GetProperty(() => Numero); }
			set { SetProperty(() => Numero, value); }
		}

		public DateTime Data
		{
			get { return GetProperty(() => Data); }
			set { SetProperty(() => Data, value); }
		}

		public CodigoDescricaoDto TipoNaturezaExportacao
		{
			get { return GetProperty(() => TipoNaturezaExportacao); }
			set { SetProperty(() => TipoNaturezaExportacao, value); }
		}

		public string NumeroRegistro
		{
			get { return GetProperty(() => NumeroRegistro); }
			set { SetProperty(() => NumeroRegistro, value); }
		}

		public DateTime DataRegistro
		{
			get { return GetProperty(() => DataRegistro); }
			set { SetProperty(() => DataRegistro, value); }
		}

		public string NumeroConhecimentoEmbarque
		{
			get { return GetProperty(() => NumeroConhecimentoEmbarque); }
			set { SetProperty(() => NumeroConhecimentoEmbarque, value); }
		}

		public DateTime DataConhecimentoEmbarque
		{
			get { return GetProperty(() => DataConhecimentoEmbarque); }
			set { SetProperty(() => DataConhecimentoEmbarque, value); }
		}

		public DateTime DataAverbacao
		{
			get { return GetProperty(() => DataAverbacao); }
			set { SetProperty(() => DataAverbacao, value); }
		}

		public CodigoDescricaoDto TipoConhecimentoEmbarque
		{
			get { return GetProperty(() => TipoConhecimentoEmbarque); }
			set { SetProperty(() => TipoConhecimentoEmbarque, value); }
		}

		public virtual SelecaoCommandParameter<PaisDto> PaisCommandParameter
		{
			get
			{
				// Each read builds a new parameter naming the country list view; the callback
				// assigns the chosen country through the protected Pais setter, which is reachable
				// here because the lambda is inside the class.
				return new SelecaoCommandParameter<PaisDto>("PaisListaView", (pais) =>
				{
					Pais = pais;
				}, true);
			}
		}

		public string PaisDescricao
		{
			get { return GetProperty(() => PaisDescricao); }
			// Only the Pais setter writes this, so the description follows the selected country.
			private set { SetProperty(() => PaisDescricao, value); }
		}

		public PaisDto Pais
		{
			get { return GetProperty(() => Pais); }
			protected set
			{
				// The callback reads Pais.Nome after the value is stored, copying the country's
				// name into PaisDescricao.
				SetProperty(() => Pais, value, () =>
				{
					PaisDescricao = Pais.Nome;
				});
			}
		}

		public override void ProjectedAsViewModel()
		{
			Ativo = Dto.Ativo;
			// Looks up the entry with the DTO's code in the DTO's own option list, so the property
			// holds the list's instance rather than the DTO's object. Example: if the code is 5
			// and the list holds codes 1 to 3, no match is found and the entry with code 1 is
			// used; if that is missing too, the property ends up null. The same rule applies to
			// the nature and bill-of-lading types below.
			CodigoDescricaoDto tipoDocumentoExportacao = Dto.TiposDocumentoExportacao.FirstOrDefault(x => x.Codigo == Dto.TipoDocumentoExportacao.Codigo);
			if (tipoDocumentoExportacao == null)
			{
				tipoDocumentoExportacao = Dto.TiposDocumentoExportacao.FirstOrDefault(x => x.Codigo == 1);
			}
			TipoDocumentoExportacao = tipoDocumentoExportacao;
			Numero = Dto.Numero;
			Data = Dto.Data;
			CodigoDescricaoDto tipoNaturezaExportacao = Dto.TiposNaturezaExportacao.FirstOrDefault(x => x.Codigo == Dto.TipoNaturezaExportacao.Codigo);
			if (tipoNaturezaExportacao == null)
			{
				tipoNaturezaExportacao = Dto.TiposNaturezaExportacao.FirstOrDefault(x => x.Codigo == 1);
			}
			TipoNaturezaExportacao = tipoNaturezaExportacao;
			NumeroRegistro = Dto.NumeroRegistro;
			DataRegistro = Dto.DataRegistro;
			NumeroConhecimentoEmbarque = Dto.NumeroConhecimentoEmbarque;
			DataConhecimentoEmbarque = Dto.DataConhecimentoEmbarque;
			DataAverbacao = Dto.DataAverbacao;
			CodigoDescricaoDto tipoConhecimentoEmbarque = Dto.TiposConhecimentoEmbarque.FirstOrDefault(x => x.Codigo == Dto.TipoConhecimentoEmbarque.Codigo);
			if (tipoConhecimentoEmbarque == null)
			{
				tipoConhecimentoEmbarque = Dto.TiposConhecimentoEmbarque.FirstOrDefault(x => x.Codigo == 1);
			}
			TipoConhecimentoEmbarque = tipoConhecimentoEmbarque;
			// Assigned last, so PaisDescricao is refreshed from the loaded country.
			Pais = Dto.Pais;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			var declaracaoExportacaoDto = dto as DeclaracaoExportacaoDto;

			// A DTO of any other type is left untouched, and the base update is skipped as well.
			if (declaracaoExportacaoDto == null)
			{
				return;
			}

			declaracaoExportacaoDto.Ativo = Ativo;
			declaracaoExportacaoDto.TipoDocumentoExportacao = TipoDocumentoExportacao;
			declaracaoExportacaoDto.Numero = Numero;
			declaracaoExportacaoDto.Data = Data;
			declaracaoExportacaoDto.TipoNaturezaExportacao = TipoNaturezaExportacao;
			declaracaoExportacaoDto.NumeroRegistro = NumeroRegistro;
			declaracaoExportacaoDto.DataRegistro = DataRegistro;
			declaracaoExportacaoDto.NumeroConhecimentoEmbarque = NumeroConhecimentoEmbarque;
			declaracaoExportacaoDto.DataConhecimentoEmbarque = DataConhecimentoEmbarque;
			declaracaoExportacaoDto.DataAverbacao = DataAverbacao;
			declaracaoExportacaoDto.TipoConhecimentoEmbarque = TipoConhecimentoEmbarque;
			declaracaoExportacaoDto.Pais = Pais;
			// The base update runs only after every field of this class has been copied.
			base.AtualizarDto(ref dto);
		}

		public string ToTituloLista()
		{
			return "Declarações de exportação";
		}

		public string ToTituloFicha()
		{
			return "Declaração de exportação";
		}

		public IFormulario CriarFormulario()
		{
			// The form receives the Dto held by the view model, not one refreshed from the current
			// property values.
			return new DeclaracaoExportacaoFormulario(Dto);
		}
	}
}
