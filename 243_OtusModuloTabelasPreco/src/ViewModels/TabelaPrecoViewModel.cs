/*
 * Edits one price table. It wraps a TabelaPrecoDto, and ProjectedAsViewModel copies the DTO's
 * description, commission, operation type, percentage, calculation base and item scope into
 * bindable properties; AtualizarDto writes them back. Changes in the three selection lists
 * (calculation bases, item types and the Acréscimo/Desconto type) become PropertyChanged
 * notifications. They also raise AlterouTipoOperacaoEvent, which carries a new TipoOperacaoDto
 * built from the current selections. The chosen type is kept in a static field so the static
 * percentage validator can read it. ProjectedAsViewModel must run before any member that reads the
 * lists, and Dispose removes the handlers it attached.
 */
namespace Otus.Modulo.TabelasPreco.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Windows;

    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Modulo.TabelasPreco.ViewModels.Tipos;

    public partial class TabelaPrecoViewModel
        : ViewModelAtivoBase<TabelaPrecoDto>, IViewModelPrincipal, IViewModelSelecao
    {
        /// <summary>
        /// Static, so it is shared by every instance: the last ProjectedAsViewModel or type change
        /// in any instance decides which rule ValidarPercentual applies.
        /// </summary>
        private static Tipo _tipo;

        public TabelaPrecoViewModel()
        {
        }

        public TabelaPrecoViewModel(TabelaPrecoDto dto)
            : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get
            {
                return GetProperty(() => Descricao);
            }

            set
            {
                SetProperty(() => Descricao, value);
            }
        }

        public decimal PercentualComissao
        {
            get
            {
                return GetProperty(() => PercentualComissao);
            }

            set
            {
                SetProperty(() => PercentualComissao, value);
            }
        }

        /// <summary>
        /// False when DadosSistema reports a fuel station. It is raised once, at the end of
        /// ProjectedAsViewModel.
        /// </summary>
        public bool PodeCadastrarPercentualComissao
        {
            get
            {
                return !DadosSistema.IsPostoCombustivel;
            }
        }

        [CustomValidation(typeof(TabelaPrecoViewModel), "ValidarPercentual", ErrorMessage = "O campo 'Percentual' é inválido.")]
        public decimal Percentual
        {
            get
            {
                return GetProperty(() => Percentual);
            }

            // Passing OnAlterouPercentual to SetProperty lets a percentage edit reach
            // AlterouTipoOperacaoEvent listeners as a fresh TipoOperacaoDto.
            set
            {
                SetProperty(() => Percentual, value, OnAlterouPercentual);
            }
        }

        /// <summary>
        /// The rule depends on _tipo. For Acrescimo only negatives fail, so 150 passes. For
        /// Desconto, or when _tipo is null, the value must lie in [0, 100), so 99.99 passes and 100
        /// fails.
        /// </summary>
        public static ValidationResult ValidarPercentual(object value, ValidationContext context)
        {
            if (_tipo is Acrescimo)
            {
                if ((decimal)value < 0)
                {
                    return new ValidationResult(string.Empty);
                }

                return ValidationResult.Success;
            }

            if ((decimal)value < 0 || (decimal)value >= 100)
            {
                return new ValidationResult(string.Empty);
            }

            return ValidationResult.Success;
        }

        public TipoComboBoxViewModel Tipo
        {
            get
            {
                return GetProperty(() => Tipo);
            }

            set
            {
                SetProperty(() => Tipo, value);
            }
        }

        public Lista<KeyValuePair<string, BaseCalculoTabelaPreco>> BasesCalculoTabelaPreco
        {
            get
            {
                return GetProperty(() => BasesCalculoTabelaPreco);
            }

            set
            {
                SetProperty(() => BasesCalculoTabelaPreco, value);
            }
        }

        public Lista<KeyValuePair<string, TipoItensTabelaPreco>> TiposItensTabelaPreco
        {
            get
            {
                return GetProperty(() => TiposItensTabelaPreco);
            }

            set
            {
                SetProperty(() => TiposItensTabelaPreco, value);
            }
        }

        public Visibility TipoItensTabelaPrecoTodos
        {
            get
            {
                if (TiposItensTabelaPreco.ItemSelecionado.Value != TipoItensTabelaPreco.Todos)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Item type can be changed only while Dto.IsTransient() is true.
        /// </summary>
        public bool TiposItensTabelaPrecoHabilitado
        {
            get
            {
                return Dto.IsTransient();
            }
        }

        /// <summary>
        /// True exactly when TipoItensTabelaPrecoTodos is Visible.
        /// </summary>
        public bool TipoItensSelecionados
        {
            get
            {
                return TiposItensTabelaPreco.ItemSelecionado.Value == TipoItensTabelaPreco.Todos;
            }
        }

        /// <summary>
        /// Visible only when the selected calculation base is CustoMedio.
        /// </summary>
        public Visibility AvisoCustoMedio
        {
            get
            {
                if (BasesCalculoTabelaPreco.ItemSelecionado.Value != BaseCalculoTabelaPreco.CustoMedio)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Raised by OnAlterouTipoOperacaoEvent, which OnAlterouPercentual calls with a fresh
        /// TipoOperacaoDto.
        /// </summary>
        public event EventHandler<TipoOperacaoDto> AlterouTipoOperacaoEvent;

        /// <summary>
        /// Order matters here: both base lists and Tipo are built before Percentual is assigned.
        /// Its setter can call OnAlterouPercentual, which reads Tipo.ItemSelecionado and
        /// BasesCalculoTabelaPreco.ItemSelecionado.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            BasesCalculoTabelaPreco = new Lista<KeyValuePair<string, BaseCalculoTabelaPreco>>();
            BasesCalculoTabelaPreco.Adicionar(HelperEnum.ObterParDeValores<BaseCalculoTabelaPreco>());
            // Entries are matched to the DTO's base by numeric value.
            BasesCalculoTabelaPreco.Posicionar(x => (int)x.Value == (int)Dto.TipoOperacao.BaseCalculoTabelaPreco);
            // Subscribed after positioning, so any event raised by the initial Posicionar does not
            // reach this handler.
            BasesCalculoTabelaPreco.AlterouItemSelecionadoEvent += BasesCalculoTabelaPrecoOnAlterouItemSelecionadoEvent;

            TiposItensTabelaPreco = new Lista<KeyValuePair<string, TipoItensTabelaPreco>>();
            TiposItensTabelaPreco.Adicionar(HelperEnum.ObterParDeValores<TipoItensTabelaPreco>());
            // Subscribed before positioning, so any event raised by the next Posicionar call does
            // reach this handler.
            TiposItensTabelaPreco.AlterouItemSelecionadoEvent += TiposItensTabelaPrecoOnAlterouItemSelecionadoEvent;
            TiposItensTabelaPreco.Posicionar(x => (int)x.Value == (int)Dto.TipoItensTabelaPreco);

            Descricao = Dto.Descricao;
            PercentualComissao = Dto.PercentualComissao;

            Tipo = new TipoComboBoxViewModel(Dto.TipoOperacao);

            // Set before Percentual so the loaded percentage is validated under this table's type.
            _tipo = Tipo.ItemSelecionado;
            Percentual = Dto.TipoOperacao.Percentual;

            Ativo = Dto.Ativo;

            // Subscribed last, so the initial selection made by the TipoComboBoxViewModel
            // constructor does not run the handler.
            Tipo.AlterouItemSelecionadoEvent += TipoOnAlterouItemSelecionadoEvent;

            RaisePropertyChanged(() => PodeCadastrarPercentualComissao);
        }

        private void TiposItensTabelaPrecoOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, TipoItensTabelaPreco> keyValuePair)
        {
            RaisePropertyChanged(() => TipoItensTabelaPrecoTodos);
            RaisePropertyChanged(() => TipoItensSelecionados);
        }

        /// <summary>
        /// A base change affects both the cost warning and the operation sent to listeners.
        /// </summary>
        private void BasesCalculoTabelaPrecoOnAlterouItemSelecionadoEvent(
            object sender, 
            KeyValuePair<string, BaseCalculoTabelaPreco> e)
        {
            RaisePropertyChanged(() => AvisoCustoMedio);
            OnAlterouPercentual();
        }

        /// <summary>
        /// The static _tipo is updated before Percentual is re-raised, so the bound control
        /// revalidates under the new rule. For example, 150 becomes invalid on switching to
        /// Desconto. Listeners are then notified.
        /// </summary>
        private void TipoOnAlterouItemSelecionadoEvent(object sender, Tipo tipo)
        {
            _tipo = tipo;

            RaisePropertyChanged(() => Percentual);
            OnAlterouPercentual();
        }

        /// <summary>
        /// The Desconto flag is true only while the Desconto entry is selected, so Acréscimo sends
        /// false.
        /// </summary>
        private void OnAlterouPercentual()
        {
            OnAlterouTipoOperacaoEvent(
               new TipoOperacaoDto
               {
                   Desconto = Tipo.ItemSelecionado.Is<Desconto>(),
                   Percentual = Percentual,
                   BaseCalculoTabelaPreco = BasesCalculoTabelaPreco.ItemSelecionado.Value
               });
        }

        /// <summary>
        /// Compares only the percentage and the base with the loaded DTO. A type switch alone does
        /// not count: a table loaded as Desconto 10 and switched to Acréscimo 10 gives false.
        /// </summary>
        public bool AlterouPercentual
        {
            get
            {
                if (Dto.TipoOperacao.Percentual != Percentual || Dto.TipoOperacao.BaseCalculoTabelaPreco != BasesCalculoTabelaPreco.ItemSelecionado.Value)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Acts only when dto is a TabelaPrecoDto. Otherwise it returns without calling the base
        /// method.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var teste = dto as TabelaPrecoDto;

            if (teste == null)
            {
                return;
            }

            teste.Ativo = Ativo;
            teste.Descricao = Descricao;
            teste.PercentualComissao = PercentualComissao;
            teste.TipoItensTabelaPreco = TiposItensTabelaPreco.ItemSelecionado.Value;
            // A new TipoOperacaoDto replaces the old one, built the same way as in
            // OnAlterouPercentual.
            teste.TipoOperacao = new TipoOperacaoDto
                                     {
                                         Desconto = Tipo.ItemSelecionado.Is<Desconto>(),
                                         Percentual = Percentual,
                                         BaseCalculoTabelaPreco = BasesCalculoTabelaPreco.ItemSelecionado.Value
                                     };

            base.AtualizarDto(ref teste);
        }

        public bool Selecionado 
        {
	        get
	        {
                return GetProperty(()=>Selecionado);
	        }

	        set
	        {
                SetProperty(() => Selecionado, value);
	        }
        }

        /// <summary>
        /// Toggles the selection flag each time it is called.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public string ToTituloLista()
        {
            return "Tabelas de preço";
        }

        public string ToTituloFicha()
        {
            return "Tabela de preço";
        }

        /// <summary>
        /// Assumes ProjectedAsViewModel has run, since the three lists are read here without null
        /// checks.
        /// </summary>
        public override void Dispose()
        {
            BasesCalculoTabelaPreco.AlterouItemSelecionadoEvent -= BasesCalculoTabelaPrecoOnAlterouItemSelecionadoEvent;
            TiposItensTabelaPreco.AlterouItemSelecionadoEvent -= TiposItensTabelaPrecoOnAlterouItemSelecionadoEvent; 
            Tipo.AlterouItemSelecionadoEvent -= TipoOnAlterouItemSelecionadoEvent;
            Tipo.Dispose();
            base.Dispose();
        }

        protected virtual void OnAlterouTipoOperacaoEvent(TipoOperacaoDto e)
        {
            // The delegate is copied to a local so that a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = AlterouTipoOperacaoEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
