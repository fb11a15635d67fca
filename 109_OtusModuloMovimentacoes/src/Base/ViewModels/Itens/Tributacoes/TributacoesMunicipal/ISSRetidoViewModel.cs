/*
 * Adds the value at which ISS retention starts to the normal ISS view model. The value flows from
 * the DTO into the view model in ProjectedAsViewModel and Totalizar, and back in AtualizarDto. The
 * setter callback also writes each assignment into the ISSDto held as base.Dto, so that held DTO
 * follows edits to the property.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    using MelriRa.Application.Main.Dto.Cadastros;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    #region Using

    #endregion Using

    public class ISSRetidoViewModel : ISSNormalViewModel
    {
        #region Construtor

        public ISSRetidoViewModel(ISSDto issDto) : base(issDto)
        {
        }

        #endregion Construtor

        #region Propriedades

        public decimal ValorIniciarRetencaoIss
        {
            get { return GetProperty(() => ValorIniciarRetencaoIss); }
            set
            {
                SetProperty(() => ValorIniciarRetencaoIss, value, () =>
                {
                    HelperObject.To<ISSDto>(base.Dto).ValorIniciarRetencaoIss = this.ValorIniciarRetencaoIss;
                });
            }
        }

        #endregion Propriedades

        public override void Totalizar(TributacaoBaseDto tributacao)
        {
            // The value is assigned through the property, so the setter's write-through path
            // applies here as well, and this happens before base.Totalizar runs.
            this.ValorIniciarRetencaoIss = HelperObject.To<ISSDto>(tributacao).ValorIniciarRetencaoIss;

            base.Totalizar(tributacao);
        }

        public override void ProjectedAsViewModel()
        {
            this.ValorIniciarRetencaoIss = HelperObject.To<ISSDto>(base.Dto).ValorIniciarRetencaoIss;

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (HelperObject.IsNull(dto as ISSDto)) return;
            ISSDto issDto = (ISSDto)(object)dto;

            issDto.ValorIniciarRetencaoIss = this.ValorIniciarRetencaoIss;

            base.AtualizarDto(ref issDto);
        }
    }
}
