/*
 * Wraps a CSTICMSDto for binding. ProjectedAsViewModel copies the code, the description and seven
 * ICMS flags from Dto, while the Codigo and Descricao setters pass OnCodigoDescricaoChanged to
 * SetProperty so the derived CodigoDescricao label is announced as well. ToTituloLista gives a
 * fixed list title.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class SituacaoTributariaCSTICMSViewModel : ViewModelDtoBase<CSTICMSDto>, IViewModelTitulo
    {
        public SituacaoTributariaCSTICMSViewModel() { }

        public SituacaoTributariaCSTICMSViewModel(CSTICMSDto dto) : base(dto) { }

        public int Codigo
        {
            get => GetProperty(() => Codigo);
            // This callback is the only source of change notification for CodigoDescricao, which
            // has no backing value.
            set => SetProperty(() => Codigo, value, OnCodigoDescricaoChanged);
        }

        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value, OnCodigoDescricaoChanged);
        }

        public virtual bool IsNaoTributado { get; set; }
        public virtual bool IsSubstituicaoTributaria { get; set; }
        public virtual bool IsTributado { get; set; }
        public virtual bool IsTributadoComDiferimentoEReducaoBaseCalculo { get; set; }
        public virtual bool IsTributadoComReducaoBaseCalculo { get; set; }
        public virtual bool IsTributadoComReducaoBaseCalculoESubstituicaoTributaria { get; set; }
        public virtual bool IsTributadoComSubstituicaoTributaria { get; set; }

        /// <summary>
        /// The code is not padded here: Codigo 60 with Descricao "ICMS cobrado" reads "60 - ICMS
        /// cobrado", and Codigo 0 reads "0 - ...".
        /// </summary>
        public string CodigoDescricao => $"{Codigo} - {Descricao}";

        private void OnCodigoDescricaoChanged() => RaisePropertyChanged(() => CodigoDescricao);

        /// <summary>
        /// Codigo and Descricao are assigned through their setters rather than stored directly, so
        /// the projection goes through the same SetProperty path, callback included, as edits made
        /// from the view.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            IsNaoTributado = Dto.IsNaoTributado;
            IsSubstituicaoTributaria = Dto.IsSubstituicaoTributaria;
            IsTributado = Dto.IsTributado;
            IsTributadoComDiferimentoEReducaoBaseCalculo = Dto.IsTributadoComDiferimentoEReducaoBaseCalculo;
            IsTributadoComReducaoBaseCalculo = Dto.IsTributadoComDiferimentoEReducaoBaseCalculo;
            IsTributadoComReducaoBaseCalculoESubstituicaoTributaria = Dto.IsTributadoComDiferimentoEReducaoBaseCalculo;
            IsTributadoComSubstituicaoTributaria = Dto.IsTributadoComSubstituicaoTributaria;
        }

        public string ToTituloLista() => "Situações tributárias CST/ICMS";
    }
}
