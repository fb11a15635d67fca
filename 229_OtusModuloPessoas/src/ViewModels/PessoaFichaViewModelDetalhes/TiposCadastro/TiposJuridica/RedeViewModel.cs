/*
 * Represents one network (rede) and manages editing of its fee list. EditarTaxas opens a
 * TaxaFichaViewModel over the same RedeDto and hands it to the owner through a callback. Gravar
 * copies the edited list into the DTO and closes the editor. When more than one network exists,
 * Gravar then offers to replicate the fees to all of them through a second callback. While the
 * editor is open this view model reports itself invalid.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class RedeViewModel : ViewModelDtoBase<RedeDto>
    {
        /// <summary>
        /// The sibling networks, read only to count them when deciding whether to offer fee
        /// replication.
        /// </summary>
        private readonly IEnumerable<RedeDto> _redes;
        private readonly Action<IEnumerable<TaxaDto>> _replicarTaxas;
        private readonly Action<TaxaFichaViewModel> _mostrarTaxaFichaViewModel;

        public RedeViewModel(
            RedeDto dto, 
            Action<object> removerRedeSelecionada, 
            IEnumerable<RedeDto> redes,
            Action<IEnumerable<TaxaDto>> replicarTaxas,
            Action<TaxaFichaViewModel> mostrarTaxaFichaViewModel) : base(dto)
        {
            _redes = redes;
            _replicarTaxas = replicarTaxas;
            _mostrarTaxaFichaViewModel = mostrarTaxaFichaViewModel;

            RemoverCommand = new DelegateCommand<object>(removerRedeSelecionada);
            // Editing is enabled according to DadosSistema.PodeExecutarFuncao evaluated for the
            // listed role types.
            EditarTaxasCommand = new DelegateCommand(EditarTaxas, PodeEditarTaxas);
        }
        
        private void EditarTaxas()
        {
            // Gravar and FecharTaxaFichaView become the editor's save and cancel actions, so both
            // paths end by closing the editor.
            TaxaFichaViewModel = new TaxaFichaViewModel(Dto, Gravar, FecharTaxaFichaView);
            TaxaFichaViewModel.ProjectedAsViewModel();
            _mostrarTaxaFichaViewModel(TaxaFichaViewModel);
        }
        
        private bool PodeEditarTaxas()
        {
            return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(ZenriZoMEI), typeof(Administrador),
                typeof(AdministradorIndustria));
        }
        
        private void Gravar()
        {
            // The count is taken first. Three networks lead to the yes/no prompt; one network or
            // none returns right after closing.
            var quantidadeRede = _redes.Count();

            // The edited list replaces the network's previous fee collection.
            Dto.Taxas = TaxaFichaViewModel.Lista.Itens.ToListEmptyWhenNull();

            FecharTaxaFichaView();

            if (quantidadeRede <= 1) return;

            if (DialogoFactory.MostrarDialogoSimNao("Replicar as taxas para todas as redes?")
                == MessageBoxResult.Yes)
            {
                _replicarTaxas(Dto.Taxas);
            }
        }

        private void FecharTaxaFichaView()
        {
            // Disposes and clears the editor, then calls the owner with null so it can hide the
            // fee panel; the null value also makes Valido true again.
            TaxaFichaViewModel.Dispose();
            TaxaFichaViewModel = null;
            _mostrarTaxaFichaViewModel(TaxaFichaViewModel);
        }

        #region Propriedades

        public TaxaFichaViewModel TaxaFichaViewModel
        {
            get { return GetProperty(() => TaxaFichaViewModel); }
            set { SetProperty(() => TaxaFichaViewModel, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        #endregion

        #region Commands

        public ICommand RemoverCommand { get; set; }
        public ICommand EditarTaxasCommand { get; set; }

        #endregion

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public void AlterarTaxas(IEnumerable<TaxaDto> taxas)
        {
            // Used when fees are replicated from another network; replaces only the fee collection
            // and leaves Descricao unchanged.
            Dto.Taxas = taxas;
        }

        public string ToText
        {
            get
            {
                // Payment suffix: both flags give "- Crédito/Débito", a single flag gives its own
                // label, and neither gives an empty string.
                var strBase = Dto.IsCredito && Dto.IsDebito
                    ? "- Crédito/Débito"
                    : Dto.IsCredito
                        ? "- Crédito"
                        : Dto.IsDebito ? "- Débito" : string.Empty;

                // For example, Descricao "A" with CarteiraDigital set and only IsDebito true gives
                // "A - Carteira Digital - Débito".
                return Dto.CarteiraDigital
                    ? $"{Descricao} - Carteira Digital {strBase}"
                    : $"{Descricao} {strBase}";
            }
        }

        /// <summary>
        /// Invalid while a fee editor is open, so the form cannot be considered valid while fees
        /// are still being edited.
        /// </summary>
        public override bool Valido => TaxaFichaViewModel.IsNull();
    }
}
