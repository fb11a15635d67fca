/*
 * Wraps a CSTIBSCBSDto for binding. ProjectedAsViewModel copies the code, the description and
 * nineteen classification flags from Dto, one property per Dto field of the same name. Codigo and
 * Descricao go through GetProperty/SetProperty, and both hand OnCodigoDescricaoChanged to the
 * setter, so the computed CodigoDescricao label is notified when either changes. Unlike the other
 * situation view models, the label pads the code to three digits. ToTituloLista returns a fixed
 * list title.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class SituacaoTributariaCSTIBSCBSViewModel : ViewModelDtoBase<CSTIBSCBSDto>, IViewModelTitulo
    {
        public SituacaoTributariaCSTIBSCBSViewModel() { }

        public SituacaoTributariaCSTIBSCBSViewModel(CSTIBSCBSDto dto) : base(dto) { }

        public int Codigo
        {
            get => GetProperty(() => Codigo);
            // Both setters fire this callback to keep CodigoDescricao current, so any new part of
            // the label needs the same callback on its setter.
            set => SetProperty(() => Codigo, value, OnCodigoDescricaoChanged);
        }

        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value, OnCodigoDescricaoChanged);
        }

        /// <summary>
        /// The flags are virtual auto-properties that only ProjectedAsViewModel sets in this class,
        /// and they are not routed through SetProperty.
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
        public virtual bool IsExclusaoBaseCalculo { get; set; }

        /// <summary>
        /// The 000 format pads to at least three digits: Codigo 1 gives "001 - ...", Codigo 200
        /// stays "200 - ...", and 1234 keeps all four digits.
        /// </summary>
        public string CodigoDescricao => $"{Codigo:000} - {Descricao}";

        private void OnCodigoDescricaoChanged() => RaisePropertyChanged(() => CodigoDescricao);

        /// <summary>
        /// Each property is assigned from the Dto member of the same name, so a new flag on the DTO
        /// must be added both as a property and as a line here.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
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
            IsExclusaoBaseCalculo = Dto.IsExclusaoBaseCalculo;
        }

        public string ToTituloLista() => "Situações tributárias IBS/CBS";
    }
}
