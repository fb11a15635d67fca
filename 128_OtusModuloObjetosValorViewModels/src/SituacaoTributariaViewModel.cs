/*
 * Wraps a SituacaoTributariaDto that combines the three Simples Nacional flags of the CSOSN view
 * model with the seven ICMS flags of the CST/ICMS view model. ProjectedAsViewModel copies these
 * flags out of Dto, together with the code and the description. As in those classes, the Codigo
 * and Descricao setters hand OnCodigoDescricaoChanged to SetProperty so the derived
 * CodigoDescricao label is notified, and ToTituloLista gives a fixed list title.
 * SituacaoTributariaListaViewModel uses this type for its items.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class SituacaoTributariaViewModel : ViewModelDtoBase<SituacaoTributariaDto>, IViewModelTitulo
    {
        public SituacaoTributariaViewModel() { }

        public SituacaoTributariaViewModel(SituacaoTributariaDto dto) : base(dto) { }

        public int Codigo
        {
            get => GetProperty(() => Codigo);
            // Without this callback, nothing shown here would announce that CodigoDescricao
            // changed.
            set => SetProperty(() => Codigo, value, OnCodigoDescricaoChanged);
        }

        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value, OnCodigoDescricaoChanged);
        }

        /// <summary>
        /// Codigo 10 with Descricao "Tributada" reads "10 - Tributada", and the code is not padded.
        /// </summary>
        public string CodigoDescricao => $"{Codigo} - {Descricao}";

        /// <summary>
        /// There are ten flags in all, each an auto-property outside SetProperty. The first three
        /// mirror the Simples Nacional flags and the rest mirror the ICMS ones.
        /// </summary>
        public bool IsSubstituicaoTributariaSimplesNacional { get; set; }
        public bool IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional { get; set; }
        public bool IsTributadoSimplesNacional { get; set; }
        public bool IsNaoTributado { get; set; }
        public bool IsSubstituicaoTributaria { get; set; }
        public bool IsTributado { get; set; }
        public bool IsTributadoComDiferimentoEReducaoBaseCalculo { get; set; }
        public bool IsTributadoComReducaoBaseCalculo { get; set; }
        public bool IsTributadoComReducaoBaseCalculoESubstituicaoTributaria { get; set; }
        public bool IsTributadoComSubstituicaoTributaria { get; set; }

        private void OnCodigoDescricaoChanged() => RaisePropertyChanged(() => CodigoDescricao);

        /// <summary>
        /// Dto is read member by member, so each flag must also be listed here to be shown.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            IsSubstituicaoTributariaSimplesNacional = Dto.IsSubstituicaoTributariaSimplesNacional;
            IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional = Dto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional;
            IsTributadoSimplesNacional = Dto.IsTributadoSimplesNacional;
            IsNaoTributado = Dto.IsNaoTributado;
            IsSubstituicaoTributaria = Dto.IsSubstituicaoTributaria;
            IsTributado = Dto.IsTributado;
            IsTributadoComDiferimentoEReducaoBaseCalculo = Dto.IsTributadoComDiferimentoEReducaoBaseCalculo;
            IsTributadoComReducaoBaseCalculo = Dto.IsTributadoComDiferimentoEReducaoBaseCalculo;
            IsTributadoComReducaoBaseCalculoESubstituicaoTributaria = Dto.IsTributadoComDiferimentoEReducaoBaseCalculo;
            IsTributadoComSubstituicaoTributaria = Dto.IsTributadoComSubstituicaoTributaria;
        }

        public string ToTituloLista() => "Situações tributárias";
    }
}
