/*
 * Edits a document's transaction intermediary, with both fields required by data annotations.
 * ProjectedAsViewModel loads them from the wrapped dto. AtualizarDto writes them onto a
 * MovimentacaoDto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
	public class IntermediadorTransacaoViewModel : ViewModelDtoBase<IntermediadorTransacaoDto>
	{
		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CNPJ do intermediador' é obrigatório.")]
		public string Cnpj
		{
			get
			{
				return GetProperty(() => Cnpj);
			}
			set
			{
				SetProperty(() => Cnpj, value);
			}
		}

		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Identificador no intermediador' é obrigatório.")]
		public string Identificador
		{
			get
			{
				return GetProperty(() => Identificador);
			}
			set
			{
				SetProperty(() => Identificador, value);
			}
		}

		public IntermediadorTransacaoViewModel(IntermediadorTransacaoDto dto) : base(dto)
		{
		}

		public override void ProjectedAsViewModel()
		{
			Cnpj = Dto.Cnpj;
			Identificador = Dto.Identificador;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// Only movement dtos receive the intermediary; any other type is ignored.
			if (!(dto is MovimentacaoDto movimentacao))
			{
				return;
			}
			// A new dto is assigned, so the wrapped Dto itself is not modified.
			movimentacao.IntermediadorTransacao = new IntermediadorTransacaoDto { Cnpj = Cnpj, Identificador = Identificador };
			base.AtualizarDto(ref movimentacao);
		}
	}
}
