/*
 * Edits an exempt IBS/CBS tax, and is the view model the factory builds for CST410. It offers one
 * classification list, limited to CST410 entries and positioned on the DTO's classification code.
 * On save it writes the selected entry into the DTO and then hands the DTO to the base class.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ImpostosReformaTributaria
{
    public class ImpostoIsencaoViewModel : ImpostoIbsCbsViewModel
    {
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get => GetProperty(()=> Classificacoes);
            set => SetProperty(()=> Classificacoes, value);
        }

        public ImpostoIsencaoViewModel(ConhecimentoTransporteEletronicoDto dto, int cst ) : base (dto, cst)
        {
        }

        /// <summary>
        /// This override does not call the base projection, so the classification list is the only
        /// thing it loads. Each call replaces the list with a new one.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST410));
            Classificacoes.Posicionar(x=>x.Codigo.Equals(Dto.ImpostoReformaTributaria.ClassificacaoTributariaIbsCbs.Codigo));
        }

        /// <summary>
        /// Returns without changes unless dto is a non-null ConhecimentoTransporteEletronicoDto.
        /// The selected classification is written before the base update runs on the same DTO.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if( !(dto is ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto) || conhecimentoTransporteEletronicoDto.IsNull()) 
            {
                return;
            } 
            
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            base.AtualizarDto(ref conhecimentoTransporteEletronicoDto);
        }
    }
}
