/*
 * Wraps a CSOSNDto as a bindable view model. ProjectedAsViewModel copies the code, the description
 * and three Simples Nacional flags out of Dto, and the Codigo and Descricao setters keep the
 * read-only CodigoDescricao label in step through OnCodigoDescricaoChanged. ToTituloLista supplies
 * a fixed list title.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class SituacaoTributariaCSOSNViewModel : ViewModelDtoBase<CSOSNDto>, IViewModelTitulo
    {
        public SituacaoTributariaCSOSNViewModel() { }

        public SituacaoTributariaCSOSNViewModel(CSOSNDto dto) : base(dto) { }

        public int Codigo
        {
            get => GetProperty(() => Codigo);
            // Passing OnCodigoDescricaoChanged here is what makes CodigoDescricao refresh, since
            // that property stores nothing and has no setter of its own.
            set => SetProperty(() => Codigo, value, OnCodigoDescricaoChanged);
        }

        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value, OnCodigoDescricaoChanged);
        }

        /// <summary>
        /// Built on each read from the two properties: Codigo 101 with Descricao "Tributada" reads
        /// "101 - Tributada".
        /// </summary>
        public string CodigoDescricao => $"{Codigo} - {Descricao}";

        /// <summary>
        /// Plain auto-properties, not routed through SetProperty like Codigo and Descricao.
        /// </summary>
        public bool IsSubstituicaoTributariaSimplesNacional { get; set; }
        public bool IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional { get; set; }
        public bool IsTributadoSimplesNacional { get; set; }

        private void OnCodigoDescricaoChanged() => RaisePropertyChanged(() => CodigoDescricao);

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            IsSubstituicaoTributariaSimplesNacional = Dto.IsSubstituicaoTributariaSimplesNacional;
            IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional = Dto.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional;
            IsTributadoSimplesNacional = Dto.IsTributadoSimplesNacional;
        }

        public string ToTituloLista() => "Situações tributárias CSOSN";
    }
}
