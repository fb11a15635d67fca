/*
 * Edits an operation nature: a required description of up to 60 characters, a base type chosen
 * from the TipoBaseNaturezaOperacao enum, and the approximate-tax-note flag. AtualizarDto copies
 * these into a target DTO. The view model also builds its own form and supplies list and sheet
 * titles. Descricao is written to the wrapped Dto on every set; the other values reach a DTO only
 * through AtualizarDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.NaturezasOperacao
{
    public class NaturezaOperacaoViewModel : ViewModelDtoBase<NaturezaOperacaoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        #region Construtores

        public NaturezaOperacaoViewModel(NaturezaOperacaoDto dto)
            : base(dto)
        {
            // The list gets one entry per enum value and selects the first, so a selection exists
            // before AtualizarDto reads ItemSelecionado.
            TiposBaseNaturezaOperacao = new Lista<KeyValuePair<string, TipoBaseNaturezaOperacao>>();
            TiposBaseNaturezaOperacao.Adicionar(HelperEnum.ObterParDeValores<TipoBaseNaturezaOperacao>());
            TiposBaseNaturezaOperacao.PosicionarNoPrimeiro();
        }

        #endregion

        #region Propriedades

        [StringLength(60, ErrorMessage = "O campo 'Descrição' não deve ultrapassar 60 caracteres.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The third argument also copies the new value into the wrapped Dto, keeping it
            // current without calling AtualizarDto.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }        

        public Lista<KeyValuePair<string, TipoBaseNaturezaOperacao>> TiposBaseNaturezaOperacao { get; set; }

        public bool AdicionarObservacaoValorAproximadoImposto
        {
            get { return GetProperty(() => AdicionarObservacaoValorAproximadoImposto); }
            set { SetProperty(() => AdicionarObservacaoValorAproximadoImposto, value); }
        }

        #endregion Propriedades

        #region Métodos

        #region IViewModelPrincipal

        public IFormulario CriarFormulario()
        {
            // The new form wraps the same Dto, so it works on this instance rather than a copy.
            return new NaturezaOperacaoFormulario(Dto);
        }

        #endregion IViewModelPrincipal

        #region ViewModelDtoBase

        public override void ProjectedAsViewModel()
        {
            // Only the description is loaded from the Dto here.
            Descricao = Dto.Descricao;            
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as NaturezaOperacaoDto;
            if (d != null)
            {
                d.Descricao = Descricao;
                // No property here edits IsCompra, IsEntrada or IsSaida, so they are carried over
                // unchanged from the wrapped Dto.
                d.IsCompra = Dto.IsCompra;
                d.IsEntrada = Dto.IsEntrada;
                d.IsSaida = Dto.IsSaida;
                d.AdicionarObservacaoValorAproximadoImposto = AdicionarObservacaoValorAproximadoImposto;                

                // This relies on the preselection made in the constructor.
                d.TipoBaseNaturezaOperacao = TiposBaseNaturezaOperacao.ItemSelecionado.Value;

                // The base update runs after the specific fields have been set on the target.
                base.AtualizarDto(ref d);
            }
        }

        #endregion ViewModelDtoBase

        #region IViewModelTitulo

        /// <summary>
        /// Plural title for the list; ToTituloFicha gives the singular title for the sheet.
        /// </summary>
        public string ToTituloLista()
        {
            return "Naturezas de operação";
        }

        public string ToTituloFicha()
        {
            return "Natureza de operação";
        }

        #endregion IViewModelTitulo

        #endregion Métodos
    }
}
