/*
 * Bindable view model for one IS tax-situation DTO. ProjectedAsViewModel copies the code, the
 * description and eighteen classification flags from Dto. Only Codigo and Descricao go through
 * SetProperty, passing OnCodigoDescricaoChanged so the computed CodigoDescricao label is notified.
 * The flags are virtual auto-properties, so they raise no change notification here and a subclass
 * may override them. ToTituloLista supplies the fixed list title.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class SituacaoTributariaCSTISViewModel : ViewModelDtoBase<CSTISDto>, IViewModelTitulo
    {
        public SituacaoTributariaCSTISViewModel()
        {
        }

        public SituacaoTributariaCSTISViewModel(CSTISDto dto)
            : base(dto)
        {
        }

        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value, OnCodigoDescricaoChanged); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, OnCodigoDescricaoChanged); }
        }

        /// <summary>
        /// Each flag mirrors the DTO field of the same name one to one. This class neither combines
        /// them nor checks how many are set.
        /// </summary>
        public virtual bool IsTributadoIntegralmente { get; set; }
        public virtual bool IsTributadoAliquotaUniforme { get; set; }
        public virtual bool IsTributadoAliquotaUniformeReduzida { get; set; }
        public virtual bool IsAliquotaReduzida { get; set; }
        public virtual bool IsReducaoAliquotaRedutorBaseCalculo { get; set; }
        public virtual bool IsAliquotaFixa { get; set; }
        public virtual bool IsReducaoBaseCalculo { get; set; }
        public virtual bool IsAliquotaFixaProporcional { get; set; }
        public virtual bool IsIsencao { get; set; }
        public virtual bool IsImunidade { get; set; }
        public virtual bool IsDiferimento { get; set; }
        public virtual bool IsDiferimentoAliquotaReduzida { get; set; }
        public virtual bool IsSuspensao { get; set; }
        public virtual bool IsTributadoMonofasica { get; set; }
        public virtual bool IsTransferenciaCredito { get; set; }
        public virtual bool IsAjusteIbsNaZfm { get; set; }
        public virtual bool IsAjuste { get; set; }
        public virtual bool IsTributacaoRegimeEspecifico { get; set; }

        public string CodigoDescricao
        {
            get
            {
                // The 000 format pads Codigo to at least three digits: 0 gives "000 - ...", 10
                // gives "010 - ...", 1234 stays "1234 - ..." and -5 becomes "-005 - ...".
                return String.Format("{0:000} - {1}", Codigo, Descricao);
            }
        }

        private void OnCodigoDescricaoChanged()
        {
            RaisePropertyChanged(() => CodigoDescricao);
        }

        public override void ProjectedAsViewModel()
        {
            // Codigo and Descricao are assigned first, and each passes OnCodigoDescricaoChanged.
            // The flags follow as plain assignments with no notification, so a view bound to them
            // sees their values only when it reads them after projection.
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            IsTributadoIntegralmente = Dto.IsTributadoIntegralmente;
            IsTributadoAliquotaUniforme = Dto.IsTributadoAliquotaUniforme;
            IsTributadoAliquotaUniformeReduzida = Dto.IsTributadoAliquotaUniformeReduzida;
            IsAliquotaReduzida = Dto.IsAliquotaReduzida;
            IsReducaoAliquotaRedutorBaseCalculo = Dto.IsReducaoAliquotaRedutorBaseCalculo;
            IsAliquotaFixa = Dto.IsAliquotaFixa;
            IsReducaoBaseCalculo = Dto.IsReducaoBaseCalculo;
            IsAliquotaFixaProporcional = Dto.IsAliquotaFixaProporcional;
            IsIsencao = Dto.IsIsencao;
            IsImunidade = Dto.IsImunidade;
            IsDiferimento = Dto.IsDiferimento;
            IsDiferimentoAliquotaReduzida = Dto.IsDiferimentoAliquotaReduzida;
            IsSuspensao = Dto.IsSuspensao;
            IsTributadoMonofasica = Dto.IsTributadoMonofasica;
            IsTransferenciaCredito = Dto.IsTransferenciaCredito;
            IsAjusteIbsNaZfm = Dto.IsAjusteIbsNaZfm;
            IsAjuste = Dto.IsAjuste;
            IsTributacaoRegimeEspecifico = Dto.IsTributacaoRegimeEspecifico;
        }

        public string ToTituloLista()
        {
            return "Situações tributárias IS";

        }
    }
}
