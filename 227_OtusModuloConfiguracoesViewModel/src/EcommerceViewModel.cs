/*
 * Edits the e-commerce part of the settings: URL, token, two automatic-sync switches and a sync
 * interval. ProjectedAsViewModel creates one child view model per field from Dto.Ecommerce, so it
 * must run before AtualizarDto reads those children. AtualizarDto copies each child's Dto back
 * into the target's Ecommerce section and then calls the base update.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class EcommerceViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        #region Propriedade
        /// <summary>
        /// Values are stored through GetProperty/SetProperty keyed by the property expression, not
        /// in fields.
        /// </summary>
        public TextoViewModel Url
        {
            get { return GetProperty(() => Url); }
            set { SetProperty(() => Url, value); }
        }

        public TextoViewModel Token
        {
            get { return GetProperty(() => Token); }
            set { SetProperty(() => Token, value); }
        }

        public BoleanoViewModel SincronizarQuantidadesAutomaticamente
        {
            get { return GetProperty(() => SincronizarQuantidadesAutomaticamente); }
            set { SetProperty(() => SincronizarQuantidadesAutomaticamente, value); }
        }

        public BoleanoViewModel SincronizarPrecosAutomaticamente
        {
            get { return GetProperty(() => SincronizarPrecosAutomaticamente); }
            set { SetProperty(() => SincronizarPrecosAutomaticamente, value); }
        }


        public InteiroIntervaloViewModel IntervaloSincronizarQuantidadesAutomaticamente
        {
            get { return GetProperty(() => IntervaloSincronizarQuantidadesAutomaticamente); }
            set { SetProperty(() => IntervaloSincronizarQuantidadesAutomaticamente, value); }
        }
        #endregion
        #region Construtor
        public EcommerceViewModel(ConfiguracaoDto dto) : base(dto)
        {
        }
        #endregion

        #region Metodo
        public override void ProjectedAsViewModel()
        {
            // Needs Dto and Dto.Ecommerce set; each call replaces the child view models with new
            // ones.
            Url = new TextoViewModel(Dto.Ecommerce.Url);
            Token = new TextoViewModel(Dto.Ecommerce.Token);
            SincronizarQuantidadesAutomaticamente = new BoleanoViewModel(Dto.Ecommerce.SincronizarQuantidadesAutomaticamente);
            SincronizarPrecosAutomaticamente = new BoleanoViewModel(Dto.Ecommerce.SincronizarPrecosAutomaticamente);
            // The interval is bounded with 5 and 60 passed as its limits.
            IntervaloSincronizarQuantidadesAutomaticamente = new InteiroIntervaloViewModel(Dto.Ecommerce.IntervaloSincronizarQuantidadesAutomaticamente, 5, 60);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracoes = dto as ConfiguracaoDto;

            // Returns without change when dto is not a ConfiguracaoDto.
            if (HelperObject.IsNull(configuracoes))
                return;

            configuracoes.Ecommerce.Url = Url.Dto;
            configuracoes.Ecommerce.Token = Token.Dto;
            configuracoes.Ecommerce.SincronizarQuantidadesAutomaticamente = SincronizarQuantidadesAutomaticamente.Dto;
            configuracoes.Ecommerce.SincronizarPrecosAutomaticamente = SincronizarPrecosAutomaticamente.Dto;
            configuracoes.Ecommerce.IntervaloSincronizarQuantidadesAutomaticamente = IntervaloSincronizarQuantidadesAutomaticamente.Dto;

            // The base receives the cast local, not the caller's generic reference.
            base.AtualizarDto(ref configuracoes);
        }


        /// <summary>
        /// Reports valid no matter what the fields hold.
        /// </summary>
        public override bool Valido
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
