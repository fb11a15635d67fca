/*
 * A wizard step's view model that offers three enum-based pick lists and a date, then writes the
 * chosen values into the generator DTO. ProjectedAsViewModel fills the lists, selects each one's
 * first entry and sets the date to today. AtualizarDto later reads those selections back. It must
 * therefore run after ProjectedAsViewModel, or the list properties it reads are unset.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels
{
    /// <summary>
    /// Binds to the DTO passed to the constructor through ViewModelDtoBase, which also supplies the
    /// GetProperty and SetProperty storage that every property here uses.
    /// </summary>
    public class Passo2ViewModel :
        ViewModelDtoBase<GeradorArquivoLivroCaixaDigitalProdutorRuralDto>
    {
        #region Constructor

        public Passo2ViewModel(GeradorArquivoLivroCaixaDigitalProdutorRuralDto dto) : base(dto) { }


        #endregion

        #region DataBinding Properties

        /// <summary>
        /// Each entry pairs a string with an enum value taken from HelperEnum.ObterParDeValores;
        /// only the enum Value of the selected entry reaches the DTO.
        /// </summary>
        public Lista<KeyValuePair<string, IndicadorSituacaoInicioPeriodo>> IndicadoresSituacaoInicioPeriodo
        {
            get => GetProperty(() => IndicadoresSituacaoInicioPeriodo);
            set => SetProperty(() => IndicadoresSituacaoInicioPeriodo, value);
        }

        public Lista<KeyValuePair<string, FormaApuracao>> FormasApuracao
        {
            get => GetProperty(() => FormasApuracao);
            set => SetProperty(() => FormasApuracao, value);
        }

        public Lista<KeyValuePair<string, IndicadorSituacaoEspecialOutrosEventos>> IndicadoresSituacaoEspecialOutrosEventos
        {
            get => GetProperty(() => IndicadoresSituacaoEspecialOutrosEventos);
            set => SetProperty(()=>IndicadoresSituacaoEspecialOutrosEventos,value);
        }

        /// <summary>
        /// Copied to the DTO only when the selected special-situation indicator is not SemEventos.
        /// </summary>
        public DateTime DataSituacaoEspecial
        {
            get => GetProperty(()=>DataSituacaoEspecial);
            set => SetProperty(()=>DataSituacaoEspecial,value);
        }

        #endregion

        #region Override de métodos ViewModel
      
        public override void ProjectedAsViewModel()
        {                                  
            IndicadoresSituacaoInicioPeriodo = new Lista<KeyValuePair<string, IndicadorSituacaoInicioPeriodo>>();
            IndicadoresSituacaoInicioPeriodo.Adicionar(HelperEnum.ObterParDeValores<IndicadorSituacaoInicioPeriodo>());
            // Selecting the first entry gives each list a default choice, so the form opens with a
            // value already picked.
            IndicadoresSituacaoInicioPeriodo.PosicionarNoPrimeiro();
            
            FormasApuracao = new Lista<KeyValuePair<string, FormaApuracao>>();
            FormasApuracao.Adicionar(HelperEnum.ObterParDeValores<FormaApuracao>());
            FormasApuracao.PosicionarNoPrimeiro();
            
            IndicadoresSituacaoEspecialOutrosEventos = new Lista<KeyValuePair<string, IndicadorSituacaoEspecialOutrosEventos>>();
            IndicadoresSituacaoEspecialOutrosEventos.Adicionar(HelperEnum.ObterParDeValores<IndicadorSituacaoEspecialOutrosEventos>());
            IndicadoresSituacaoEspecialOutrosEventos.PosicionarNoPrimeiro();
            // The date defaults to today until the user changes it.
            DataSituacaoEspecial = DateTime.Today;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the DTO is of any other type, the method returns early: no fields are written and
            // the base update is skipped.
            if(!(dto is GeradorArquivoLivroCaixaDigitalProdutorRuralDto arquivoLivroCaixaDigitalProdutorRuralDto))
            return;

            arquivoLivroCaixaDigitalProdutorRuralDto.IndicadorSituacaoInicioPeriodo = IndicadoresSituacaoInicioPeriodo.ItemSelecionado.Value;
            arquivoLivroCaixaDigitalProdutorRuralDto.FormaApuracao = FormasApuracao.ItemSelecionado.Value;
            arquivoLivroCaixaDigitalProdutorRuralDto.IndicadorSituacaoEspecialOutrosEventos = IndicadoresSituacaoEspecialOutrosEventos.ItemSelecionado.Value;
             
            // With SemEventos the date is left out, so the DTO keeps whatever DataSituacaoEspecial
            // it already held.
            if(IndicadoresSituacaoEspecialOutrosEventos.ItemSelecionado.Value != IndicadorSituacaoEspecialOutrosEventos.SemEventos)
                arquivoLivroCaixaDigitalProdutorRuralDto.DataSituacaoEspecial = DataSituacaoEspecial;
            
            
            // The base update receives the typed local variable produced by the pattern match.
            base.AtualizarDto(ref arquivoLivroCaixaDigitalProdutorRuralDto);
        }
        #endregion
    }
}
