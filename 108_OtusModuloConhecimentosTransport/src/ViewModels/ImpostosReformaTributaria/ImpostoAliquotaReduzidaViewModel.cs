/*
 * Edits the reduced-rate IBS/CBS tax of a ConhecimentoTransporteEletronicoDto, and is the view
 * model the factory builds for the CST200 code. ProjectedAsViewModel copies the DTO's rates,
 * reduction percentages, presumed-credit values and deferral values into properties, fills the
 * classification and presumed-credit-code lists and positions them on the DTO's codes, and builds
 * a nested TributadoRegularViewModel. A selection change on the classification list replaces
 * non-positive IBS UF and CBS rates with defaults. AtualizarDto writes everything back, and the
 * selected classification's ExibirPercentualRegular flag decides between the rates and the nested
 * regular percentages.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Financeiros.Transportadoras;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Enumerators.Financeiros.Transportadoras;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Navigation;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Infraestrutura.Services.Navigations;
using Prism.Regions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ImpostosReformaTributaria
{
    public class ImpostoAliquotaReduzidaViewModel : ImpostoTributadoViewModel
    {
        /// <summary>
        /// The IBS, municipal IBS and CBS reduction percentages are read from the DTO in
        /// ProjectedAsViewModel and written back unchanged in AtualizarDto; this class never
        /// computes them.
        /// </summary>
        public decimal PercentualReducaoAliquotaIbs
        {
            get => GetProperty(() => PercentualReducaoAliquotaIbs);
            set => SetProperty(() => PercentualReducaoAliquotaIbs, value);
        }

        public decimal PercentualReducaoAliquotaIbsMunicipio
        {
            get => GetProperty(() => PercentualReducaoAliquotaIbsMunicipio);
            set => SetProperty(() => PercentualReducaoAliquotaIbsMunicipio, value);
        }

        public decimal PercentualReducaoAliquotaCbs
        {
            get => GetProperty(() => PercentualReducaoAliquotaCbs);
            set => SetProperty(() => PercentualReducaoAliquotaCbs, value);
        }

        /// <summary>
        /// The deferral amounts follow the same path: they are read in ProjectedAsViewModel and
        /// copied back in AtualizarDto without adjustment.
        /// </summary>
        public decimal ValorDiferimentoIbs
        {
            get => GetProperty(() => ValorDiferimentoIbs);
            set => SetProperty(() => ValorDiferimentoIbs, value);
        }

        public decimal ValorDiferimentoIbsMunicipio
        {
            get => GetProperty(() => ValorDiferimentoIbsMunicipio);
            set => SetProperty(() => ValorDiferimentoIbsMunicipio, value);
        }

        public decimal ValorDiferimentoCbs
        {
            get => GetProperty(() => ValorDiferimentoCbs);
            set => SetProperty(() => ValorDiferimentoCbs, value);
        }

        /// <summary>
        /// Holds the regular-percentage editor built from the DTO's PercentualRegularIbsCbs. Its
        /// DTO is saved only when the selected classification has ExibirPercentualRegular set.
        /// </summary>
        public TributadoRegularViewModel TributadoRegularViewModel 
        {
            get => GetProperty(() => TributadoRegularViewModel);
            set => SetProperty(() => TributadoRegularViewModel, value);
        }
        
        /// <summary>
        /// This constructor adds no loading of its own. The properties declared here are filled by
        /// ProjectedAsViewModel.
        /// </summary>
        public ImpostoAliquotaReduzidaViewModel(ConhecimentoTransporteEletronicoDto dto, int cst) : base(dto, cst)
        {
        }

        /// <summary>
        /// Runs when the classification list reports a new selection, but it does not read the
        /// selected item. Any IBS UF or CBS rate at or below zero is replaced by the fixed values
        /// 0.1 and 0.9. For example, an IBS UF rate of 0 or -1 becomes 0.1, while a positive rate
        /// such as 0.5 is kept.
        /// </summary>
        private void ClassificacoesTributariasOnAlterouItemSelecionadoEvent(object sender,ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            if(AliquotaIbsUf.IsNotNull() && AliquotaIbsUf <= decimal.Zero) 
            {
                AliquotaIbsUf = 0.1M;
            }

            if(AliquotaCbs.IsNotNull() && AliquotaCbs <= decimal.Zero) 
            {
                AliquotaCbs = 0.9M;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The base projection runs first, so the assignments below overwrite any value it set
            // for the same properties.
            base.ProjectedAsViewModel();

            AliquotaIbsMunicipio = base.Dto.ImpostoReformaTributaria.AliquotaIbsMunicipio;

            AliquotaIbsUf = base.Dto.ImpostoReformaTributaria.AliquotaIbsUf;
            AliquotaCbs = base.Dto.ImpostoReformaTributaria.AliquotaCbs;
            // A new list is created on each projection and holds only the CST200 classifications.
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST200));
            // The handler is subscribed before Posicionar, so a selection change made by
            // positioning reaches it after the rates above are loaded. If the rates were loaded
            // after this point, they would overwrite the handler's defaults.
            Classificacoes.AlterouItemSelecionadoEvent += ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            Classificacoes.Posicionar(x=>x.Codigo.Equals(Dto.ImpostoReformaTributaria.ClassificacaoTributariaIbsCbs.Codigo));
            PercentualCreditoPresumidoIbs = base.Dto.ImpostoReformaTributaria.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = base.Dto.ImpostoReformaTributaria.PercentualCreditoPresumidoCbs;
            CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumidoIbsCbs.Posicionar(x=>x.Codigo.Equals(Dto.ImpostoReformaTributaria.CodigoCreditoPresumidoIbsCbs.Codigo));
            PercentualReducaoAliquotaIbs = base.Dto.ImpostoReformaTributaria.PercentualReducaoAliquotaIbs;
            PercentualReducaoAliquotaIbsMunicipio = base.Dto.ImpostoReformaTributaria.PercentualReducaoAliquotaIbsMunicipio; 
            PercentualReducaoAliquotaCbs = base.Dto.ImpostoReformaTributaria.PercentualReducaoAliquotaCbs;
            // The nested view model is projected right after it is created, so it is filled before
            // AtualizarDto reads its DTO.
            TributadoRegularViewModel = new TributadoRegularViewModel(base.Dto.ImpostoReformaTributaria.PercentualRegularIbsCbs);
            TributadoRegularViewModel.ProjectedAsViewModel();
            ValorCreditoPresumidoIbsCondicaoSuspensiva = base.Dto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsCondicaoSuspensiva;
            ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva = base.Dto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva;
            ValorCreditoPresumidoCbsCondicaoSuspensiva = base.Dto.ImpostoReformaTributaria.ValorCreditoPresumidoCbsCondicaoSuspensiva;
            ValorDiferimentoIbs = base.Dto.ImpostoReformaTributaria.ValorDiferimentoIbs;
            ValorDiferimentoIbsMunicipio = base.Dto.ImpostoReformaTributaria.ValorDiferimentoIbsMunicipio;
            ValorDiferimentoCbs = base.Dto.ImpostoReformaTributaria.ValorDiferimentoCbs;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a non-null ConhecimentoTransporteEletronicoDto is updated; for any other T the
            // method returns and changes nothing.
            if( !(dto is ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto) || conhecimentoTransporteEletronicoDto.IsNull()) 
            {
                return;
            } 
            
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ClassificacaoTributariaIbsCbs = Classificacoes?.ItemSelecionado;
            // When the selected classification has ExibirPercentualRegular set, the three rates
            // are stored as 0 whatever the screen shows. For example, AliquotaCbs 0.9 is saved as
            // 0 with the flag on and as 0.9 with it off.
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.AliquotaIbsUf = Classificacoes.ItemSelecionado.ExibirPercentualRegular ? 0M : AliquotaIbsUf;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.AliquotaIbsMunicipio = Classificacoes.ItemSelecionado.ExibirPercentualRegular ? 0M : AliquotaIbsMunicipio;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.AliquotaCbs = Classificacoes.ItemSelecionado.ExibirPercentualRegular ? 0M : AliquotaCbs;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs?.ItemSelecionado;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs;
            // The same flag chooses between the nested view model's DTO and a new
            // PercentualRegularDtoNull, so regular percentages are kept only for classifications
            // that show them.
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.PercentualRegularIbsCbs = Classificacoes.ItemSelecionado.ExibirPercentualRegular ? TributadoRegularViewModel?.ObterDto() : new MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias.PercentualRegularDtoNull();
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsCondicaoSuspensiva = ValorCreditoPresumidoIbsCondicaoSuspensiva;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva = ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ValorCreditoPresumidoCbsCondicaoSuspensiva = ValorCreditoPresumidoCbsCondicaoSuspensiva;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ValorDiferimentoIbs = ValorDiferimentoIbs;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ValorDiferimentoIbsMunicipio = ValorDiferimentoIbsMunicipio;
            conhecimentoTransporteEletronicoDto.ImpostoReformaTributaria.ValorDiferimentoCbs = ValorDiferimentoCbs;            
            // The base update runs last on the same DTO and receives the pattern-matched local by
            // reference.
            base.AtualizarDto(ref conhecimentoTransporteEletronicoDto);
        }
    }
}
