/*
 * Presents the tax-incidence choice of GeradorArquivoEfdContribuicaoDto to the view as three bool
 * properties and converts it back. ProjectedAsViewModel reads Dto.IndicadorDeIncidenciaTributaria
 * and sets the one matching flag to true. The IndicadorDeIncidenciaTributaria property folds the
 * flags back into a single enum value. AtualizarDto writes that value into the DTO it receives,
 * then hands over to the base implementation. Only the enum reaches the DTO; the three flags exist
 * only on the view model.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo3ViewModel : ViewModelDtoBase<GeradorArquivoEfdContribuicaoDto>
    {
        public Passo3ViewModel()
        {
            
        }

        public Passo3ViewModel(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
        }
        public bool ExclusivamenteNoRegimeCumulativo
        {
            get { return GetProperty(() => ExclusivamenteNoRegimeCumulativo); }
            set { SetProperty(() => ExclusivamenteNoRegimeCumulativo, value); }
        }

        public bool NosRegimesCumulativosENaoCumulativos
        {
            get { return GetProperty(() => NosRegimesCumulativosENaoCumulativos); }
            set { SetProperty(() => NosRegimesCumulativosENaoCumulativos, value); }
        }

        public bool ExclusivamenteNoRegimeNaoCumulativo
        {
            get { return GetProperty(() => ExclusivamenteNoRegimeNaoCumulativo); }
            set { SetProperty(() => ExclusivamenteNoRegimeNaoCumulativo, value); }
        }

        public IndicadorDeIncidenciaTributaria IndicadorDeIncidenciaTributaria
        {
            get
            {
                // Precedence matters here: NaoCumulativo is checked first, then Cumulativo, and
                // anything else, including no flag set at all, yields the mixed regime.
                // NosRegimesCumulativosENaoCumulativos is never read. For example, with both
                // exclusive flags true, the result is ExclusivamenteNoRegimeNaoCumulativo.
                if (ExclusivamenteNoRegimeNaoCumulativo) return IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeNaoCumulativo;
                if (ExclusivamenteNoRegimeCumulativo) return IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeCumulativo;
                return IndicadorDeIncidenciaTributaria.NosRegimesCumulativosENaoCumulativos;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Only the flag that matches the DTO's value is set, and the others keep their current
            // values. A value outside the three cases sets no flag, and the getter above then
            // reads that as the mixed regime.
            switch (Dto.IndicadorDeIncidenciaTributaria)
            {
                case IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeNaoCumulativo:
                    ExclusivamenteNoRegimeNaoCumulativo = true;
                    break;

                case IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeCumulativo:
                    ExclusivamenteNoRegimeCumulativo = true;
                    break;

                case IndicadorDeIncidenciaTributaria.NosRegimesCumulativosENaoCumulativos:
                    NosRegimesCumulativosENaoCumulativos = true;
                    break;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The `as` cast yields null when dto is not a GeradorArquivoEfdContribuicaoDto. In
            // that case the method returns without writing anything or calling the base.
            var updatedDto = dto as GeradorArquivoEfdContribuicaoDto;
            if(updatedDto.IsNull())
                return;

            // The DTO receives the value derived from the flags at call time, not the value
            // originally loaded.
            updatedDto.IndicadorDeIncidenciaTributaria = IndicadorDeIncidenciaTributaria;
            base.AtualizarDto(ref updatedDto);
        }
    }
}
