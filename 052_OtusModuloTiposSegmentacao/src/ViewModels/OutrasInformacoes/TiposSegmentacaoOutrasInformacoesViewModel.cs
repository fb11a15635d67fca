/*
 * Wraps the "other information" dto of a segmentation type and keeps the TipoSegmentacaoDto it
 * belongs to. It gives the list title and a record title built from that type's description.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
    public class TiposSegmentacaoOutrasInformacoesViewModel : ViewModelDtoBase<TipoSegmentacaoOutrasInformacoesDto>, IViewModelPrincipal
    {
        public TiposSegmentacaoOutrasInformacoesViewModel(TipoSegmentacaoOutrasInformacoesDto dto, TipoSegmentacaoDto tipoSegmentacaoDto) : base(dto)
        {
            TipoSegmentacaoDto = tipoSegmentacaoDto;
        }

        public TiposSegmentacaoOutrasInformacoesViewModel()
        {
            // With no arguments, a TipoSegmentacaoDtoNull stands in, so ToTituloFicha never reads
            // Descricao from a null reference.
            TipoSegmentacaoDto = new TipoSegmentacaoDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
        }

        public TipoSegmentacaoDto TipoSegmentacaoDto
        {
            // Reads and writes go through the base class's expression-keyed GetProperty and
            // SetProperty instead of a backing field.
            get { return GetProperty(() => TipoSegmentacaoDto); }
            set { SetProperty(() => TipoSegmentacaoDto, value); }
        }

        public string ToTituloLista()
        {
            return "Outras informações";
        }

        public string ToTituloFicha()
        {
            // For a type whose Descricao is "X", this gives "Outras informações: X".
            return "Outras informações: " + TipoSegmentacaoDto.Descricao;
        }
    }
}
