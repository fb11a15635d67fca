/*
 * Main view model for an NCMNBSDto holding the fields common to NCM and NBS entries: code,
 * description, source and the national and import rates. Each setter passes SetProperty a callback
 * that copies the value into Dto, so the DTO follows each edit. ProjectedAsViewModel fills the
 * properties from Dto, and AtualizarDto writes them into a given DTO. HabilitarAbas tells the form
 * which specific tab to show by raising one of two events, and CriarFormulario builds that form
 * around the same Dto.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using Infraestrutura.ViewModels;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class NCMNBSViewModel : ViewModelHybridObject<NCMNBSDto>, IViewModelPrincipal
    {
        #region events
        /// <summary>
        /// Raised by HabilitarAbas when Dto.Nbs is the NBSDtoNull placeholder. NCMNBSFormulario
        /// handles it by adding the NCM tab.
        /// </summary>
        public event EventHandler HabilitarAbaNCMEvent;

        /// <summary>
        /// Raised by HabilitarAbas when Dto.Nbs is a real NBS object. NCMNBSFormulario handles it
        /// by adding the NBS tab.
        /// </summary>
        public event EventHandler HabilitarAbaNBSEvent;
        
        #endregion
        #region construtores
        public NCMNBSViewModel()
        {
        }

        public NCMNBSViewModel(NCMNBSDto dto) : base(dto)
        {
        }

        #endregion

        #region propriedades

        /// <summary>
        /// Propriedade Codigo
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código' é obrigatório.")]
        public string Codigo
        {
            // Required with AllowEmptyStrings false rejects null, empty and whitespace-only values
            // for Codigo, Descricao and Fonte alike.
            get => GetProperty(() => Codigo);
            set => SetProperty(() => Codigo, value, AtualizarDtoCodigo);
        }

        /// <summary>
        /// Propriedade Descricao
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value, AtualizarDtoDescricao);
        }

        /// <summary>
        /// Propriedade Fonte
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Fonte' é obrigatório.")]
        public string Fonte
        {
            get => GetProperty(() => Fonte);
            set => SetProperty(() => Fonte, value, AtualizarDtoFonte);
        }

        /// <summary>
        /// Propriedade AliquotaNacional
        /// </summary>
        public decimal AliquotaNacional
        {
            get => GetProperty(() => AliquotaNacional);
            set => SetProperty(() => AliquotaNacional, value, AtualizarDtoAliquotaNacional);
        }

        /// <summary>
        /// Propriedade AliquotaImportacao
        /// </summary>
        public decimal AliquotaImportacao
        {
            get => GetProperty(() => AliquotaImportacao);
            set => SetProperty(() => AliquotaImportacao, value, AtualizarDtoAliquotaImportacao);
        }

        /// <summary>
        /// With Codigo "1234" and Descricao "Abc" this gives "1234 - Abc". A null Codigo is
        /// formatted as empty, giving " - Abc".
        /// </summary>
        public string CodigoDescricao => string.Format("{0} - {1}", Codigo, Descricao);

        /// <summary>
        /// Decided by whether Dto.Ncm is the NCMDtoNull placeholder. Any real NCM object shows
        /// "NCM", otherwise the value is "NBS".
        /// </summary>
        public string Tipo => Dto.Ncm.IsNot<NCMDtoNull>() ? "NCM" : "NBS";

        #endregion

        #region Metodos

        /// <summary>
        /// Copies only the common fields. The NCM and NBS specific fields are loaded by
        /// NCMViewModel and NBSViewModel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            Fonte = Dto.Fonte;
            AliquotaNacional = Dto.AliquotaNacional;
            AliquotaImportacao = Dto.AliquotaImportacao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only an NCMNBSDto is filled. Any other type returns before the base call.
            if (!(dto is NCMNBSDto ncmNbsDto))
                return;
            
            ncmNbsDto.Codigo = Codigo;
            ncmNbsDto.Descricao = Descricao;
            ncmNbsDto.Fonte = Fonte;
            ncmNbsDto.AliquotaNacional = AliquotaNacional;
            ncmNbsDto.AliquotaImportacao = AliquotaImportacao;

            // Runs after the common fields are copied, so the base implementation sees the updated
            // values.
            base.AtualizarDto(ref ncmNbsDto);
        }

        public string ToTituloLista() => "NCM e NBS";

        public string ToTituloFicha() => "NCM e NBS";

        /// <summary>
        /// The form receives this view model's Dto, and its tabs edit that same instance.
        /// </summary>
        public IFormulario CriarFormulario() => new NCMNBSFormulario(Dto);

        private void AtualizarDtoCodigo()
        {
            Dto.Codigo = Codigo;
        }

        private void AtualizarDtoDescricao()
        {
            Dto.Descricao = Descricao;
        }

        private void AtualizarDtoFonte()
        {
            Dto.Fonte = Fonte;
        }

        private void AtualizarDtoAliquotaNacional()
        {
            Dto.AliquotaNacional = AliquotaNacional;
        }

        private void AtualizarDtoAliquotaImportacao()
        {
            Dto.AliquotaImportacao = AliquotaImportacao;
        }

        #endregion

        #region AbaEvents
        /// <summary>
        /// The null-conditional invoke makes raising safe when nothing is subscribed. The event is
        /// then lost, not queued.
        /// </summary>
        protected virtual void OnHabilitarAbaNcmEvent()
        {
            HabilitarAbaNCMEvent?.Invoke(this, EventArgs.Empty);
        }
        
        protected virtual void OnHabilitarAbaNbsEvent()
        {
            HabilitarAbaNBSEvent?.Invoke(this, EventArgs.Empty);
        }

        public void HabilitarAbas()
        {
            // Exactly one event is raised per call: an NBSDtoNull in Nbs selects NCM, and anything
            // else selects NBS.
            if (Dto.Nbs.Is<NBSDtoNull>())
            {
                OnHabilitarAbaNcmEvent();
                return;
            }
            OnHabilitarAbaNbsEvent();
        }
        #endregion
    }
}
