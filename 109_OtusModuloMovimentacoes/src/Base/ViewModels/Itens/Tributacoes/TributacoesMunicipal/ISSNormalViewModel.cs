/*
 * Joins the base taxation behaviour with a nested ISSComumViewModel that holds the shared ISS
 * fields. Totalization, projection and DTO update each handle the nested model first and then
 * delegate to TributacaoBaseViewModel. Totalizar and AtualizarDto both dereference IssComum, so
 * ProjectedAsViewModel must run before either of them.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    #region Using

    using MelriRa.Application.Main.Dto.Cadastros;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using System.Linq.Expressions;
    using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

    #endregion Using

    public class ISSNormalViewModel : TributacaoBaseViewModel, IISSViewModel
    {
        #region Construtores

        public ISSNormalViewModel(ISSDto issDto) : base(issDto)
        {
        }

        #endregion Construtores
  
        #region Propriedades

        public ISSComumViewModel IssComum
        {
            get { return GetProperty(() => IssComum); }
            set { SetProperty(() => IssComum, value); }
        }

        #endregion Propriedades

        #region Metódos

        public override void Totalizar(TributacaoBaseDto percentualDto)
        {
            // An ISSDto is obtained from the general taxation DTO for the nested model, while the
            // base receives the original percentualDto unchanged.
            this.IssComum.Totalizar(HelperObject.To<ISSDto>(percentualDto));
            base.Totalizar(percentualDto);
        }

        #endregion Metódos

        public override void ProjectedAsViewModel()
        {
            this.IssComum = new ISSComumViewModel(HelperObject.To<ISSDto>(this.Dto));
            this.IssComum.ProjectedAsViewModel();

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (HelperObject.IsNull(dto as ISSDto)) return;

            ISSDto issDto = (ISSDto)(object)dto;
            this.IssComum.AtualizarDto(ref issDto);

            base.AtualizarDto(ref issDto);
        }
    }
}
