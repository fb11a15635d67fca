/*
 * Places the shared ISS fields in a nested ISSComumViewModel on top of a non-taxed base.
 * Projection builds the nested model from the DTO and projects it before the base does. Updating
 * writes the nested fields into the ISSDto before the base writes its own.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    #region Using

    using MelriRa.Application.Main.Dto.Cadastros;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

    #endregion Using

    public class ISSBaseViewModel : NaoTributadoViewModel, IISSViewModel
    {
        #region Construtores

        public ISSBaseViewModel(ISSDto issDto) : base(issDto)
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

        /// <summary>
        /// This is not an override and calls no base method, so totalization only touches IssComum,
        /// which must already exist from a projection.
        /// </summary>
        public void Totalizar(TributacaoBaseDto percentualDto)
        {
            this.IssComum.Totalizar(HelperObject.To<ISSDto>(percentualDto));
        }
               
        #endregion Metódos

        public override void ProjectedAsViewModel()
        {
            // A fresh nested model is created on every projection, replacing any earlier one
            // instead of updating it.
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
