/*
 * Bindable view model for one CST PIS/COFINS DTO, shared by the entrada and saída lists.
 * ProjectedAsViewModel copies from Dto the code, the description, the natureza-de-receita
 * collection and five classification flags. Only Codigo and Descricao go through SetProperty and
 * re-notify the computed CodigoDescricao label. The collection and the flags are plain
 * auto-properties filled during projection.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTPISCOFINSViewModel : ViewModelDtoBase<CSTPISCOFINSDto>, IViewModelTitulo
    {
        public CSTPISCOFINSViewModel()
        {
        }

        public CSTPISCOFINSViewModel(CSTPISCOFINSDto dto)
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
        /// Holds whatever sequence Dto.NaturezasReceita returns, and as a plain auto-property it
        /// raises no change notification when replaced.
        /// </summary>
        public IEnumerable<NaturezaReceitaDto> NaturezasReceita { get; set; }

        /// <summary>
        /// Five separate flags copied one to one from the DTO. Nothing in this class checks how
        /// many of them are true.
        /// </summary>
        public bool IsCSTPISCOFINSNaoTributado { get; set; }
        public bool IsCSTPISCOFINSNaoTributadoComNaturezaReceita { get; set; }
        public bool IsCSTPISCOFINSSubstituicaoTributaria { get; set; }
        public bool IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita { get; set; }
        public bool IsCSTPISCOFINSTributado { get; set; }

        public string CodigoDescricao
        {
            get
            {
                // Codigo 1 with Descricao "Operação" reads "1 - Operação", because the code is not
                // padded.
                return String.Format("{0} - {1}", Codigo, Descricao);
            }
        }

        private void OnCodigoDescricaoChanged()
        {
            RaisePropertyChanged(() => CodigoDescricao);
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            NaturezasReceita = Dto.NaturezasReceita;
            IsCSTPISCOFINSNaoTributado = Dto.IsCSTPISCOFINSNaoTributado;
            IsCSTPISCOFINSNaoTributadoComNaturezaReceita = Dto.IsCSTPISCOFINSNaoTributadoComNaturezaReceita;
            IsCSTPISCOFINSSubstituicaoTributaria = Dto.IsCSTPISCOFINSSubstituicaoTributaria;
            IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita = Dto.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita;
            IsCSTPISCOFINSTributado = Dto.IsCSTPISCOFINSTributado;
        }

        public string ToTituloLista()
        {
            return "CST PIS/COFINS";

        }
    }
}
