/*
 * View model for a segmentation with one validated description field. Each assignment to Descricao
 * is written straight into Dto. AtualizarDto copies the description into another SegmentacaoDto.
 * It also supplies the form and the list and card titles.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao
{
  public class SegmentacaoViewModel : ViewModelDtoBase<SegmentacaoDto>, IViewModelPrincipal
  {
    public SegmentacaoViewModel(SegmentacaoDto dto) : base(dto)
    {}

    /// <summary>
    /// Empty or missing text fails validation, as does text over 60 characters.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
    [StringLength(60, ErrorMessage = "O campo 'Descrição' não deve ultrapassar 60 caracteres.")]
    public string Descricao
    {
      get { return GetProperty(() => Descricao); }
      // The callback keeps Dto.Descricao in step with every assignment, not just at save time.
      set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
    }

    public IFormulario CriarFormulario()
    {
      return new SegmentacaoFormulario(Dto);
    }

    public override void ProjectedAsViewModel()
    {
      // Going through the setter also writes the same value back into Dto via the callback.
      Descricao = Dto.Descricao;
    }

    public override void AtualizarDto<T>(ref T dto)
    {
      var value = dto as SegmentacaoDto;
      // A dto of another type casts to null and is left untouched.
      if (value.IsNull())
        return;
      value.Descricao = Descricao;
      base.AtualizarDto(ref value);
    }

    public string ToTituloLista()
    {
      return "Segmentações";
    }

    public string ToTituloFicha()
    {
      return "Segmentação";
    }
  }
}
