/*
 * View model for one account-movement line over a MovimentoContaDto, holding selectable lists of
 * account plans and cost centres. ProjectedAsViewModel copies the dto fields and positions both
 * lists on the dto's current plan and cost centre. ObterDto writes the selected items back.
 * SetarParcelasParaQuitar links installments, taking the person and the plan and cost-centre
 * positions from the first installment. AssinarEventos must be called for a list selection change
 * to mark the line selected. Dispose undoes that subscription and releases the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class ItemLancamentoViewModel : ViewModelDtoBase<MovimentoContaDto>
    {

        /// <summary>
        /// Starts empty, so PossuiParcelas and ResumoParcelas work before any installment is
        /// linked.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoDto> Parcelas { get; set; } = Enumerable.Empty<PagamentoRecebimentoDto>();

        /// <summary>
        /// Both lists are new Lista instances filled from the given sequences. Later Posicionar
        /// calls can only land on items held here or added by the selection callbacks.
        /// </summary>
        public ItemLancamentoViewModel(MovimentoContaDto dto,
            IEnumerable<PlanoContaDto> planosConta,
            IEnumerable<CentroCustoDto> centrosCusto) : base(dto)
        {
            PlanosConta = new Lista<PlanoContaDto>();
            PlanosConta.Adicionar(planosConta);

            CentrosCusto = new Lista<CentroCustoDto>();
            CentrosCusto.Adicionar(centrosCusto);
        }

        /// <summary>
        /// The constructor does not call this. Without it, changing the selected plan or cost
        /// centre leaves Selecionado untouched.
        /// </summary>
        public void AssinarEventos()
        {
            PlanosConta.AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
            CentrosCusto.AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Selecionar toggles, so the guard only ever turns selection on and never deselects a line
        /// that is already selected.
        /// </summary>
        private void OnAlterouItemSelecionadoEvent(object sender, PlanoContaDto planoContaDto)
        {
            if (!Selecionado)
            {
                Selecionar();
            }
        }

        /// <summary>
        /// Same rule as the plan handler, for a cost-centre change.
        /// </summary>
        private void OnAlterouItemSelecionadoEvent(object sender, CentroCustoDto e)
        {
            if (!Selecionado)
            {
                Selecionar();
            }
        }

        public ContaDto Conta
        {
            get { return GetProperty(() => Conta); }
            set { SetProperty(() => Conta, value); }
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        /// <summary>
        /// The value 1 means credit, as read by Credito; any other value counts as debit.
        /// </summary>
        public int CreditoDebito
        {
            get { return GetProperty(() => CreditoDebito); }
            set { SetProperty(() => CreditoDebito, value); }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public DateTime DataHoraCompetencia
        {
            get { return GetProperty(() => DataHoraCompetencia); }
            set { SetProperty(() => DataHoraCompetencia, value); }
        }

        /// <summary>
        /// True only while the dto is transient; it is raised at the end of ProjectedAsViewModel.
        /// </summary>
        public bool VincularParcelasVisivel => Dto.IsTransient();

        public virtual SelecaoCommandParameter<RecebimentoDto> VincularParcelasCommandParameter { get; set; }

        /// <summary>
        /// Opens "ItemExtratoFichaView" with multiple selection on and a callback that does
        /// nothing. The sheet receives a new ItemExtratoViewModel wrapping this line under the key
        /// "ItemExtratoViewModel".
        /// </summary>
        public SelecaoCommandParameter<RecebimentoDto> ObterCommandParameter()
        {


            var x = new SelecaoCommandParameter<RecebimentoDto>("ItemExtratoFichaView",
                dto => { }, true);

            x.Parametros.Add("ItemExtratoViewModel", new ItemExtratoViewModel(this));

            return x;

        }

        #region Child properties

        public Lista<PlanoContaDto> PlanosConta
        {
            get { return GetProperty(() => PlanosConta); }
            set { SetProperty(() => PlanosConta, value); }
        }

        public Lista<CentroCustoDto> CentrosCusto
        {
            get { return GetProperty(() => CentrosCusto); }
            set { SetProperty(() => CentrosCusto, value); }
        }

        #endregion

        #region Actions Commands

        /// <summary>
        /// A new parameter is built on each read. The callback adds the picked cost centre only if
        /// no item shares its CodigoUnico, then positions the list on it, so picking the same one
        /// twice does not duplicate it.
        /// </summary>
        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto =>
                {
                    if (!CentrosCusto.Existe(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico)))
                    {
                        CentrosCusto.Adicionar(centroCusto);
                    }

                    CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico));

                },
                true);
            }
        }

        /// <summary>
        /// Same add-if-missing-then-position rule as the cost-centre parameter, keyed on the plan's
        /// CodigoUnico.
        /// </summary>
        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                return
                    new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta =>
                    {
                        if (!PlanosConta.Existe(x => x.CodigoUnico.Equals(planoConta.CodigoUnico)))
                        {
                            PlanosConta.Adicionar(planoConta);
                        }

                        PlanosConta.Posicionar(x => x.CodigoUnico.Equals(planoConta.CodigoUnico));

                    },
                    true);
            }
        }

        #endregion

        public bool PossuiParcelas
        {
            get { return Parcelas.Any(); }
        }

        public string ResumoParcelas
        {

            // Null when there are no installments. Otherwise each is shown as Documento/Ordem
            // joined by "; ", for example "NF10/1; NF10/2".
            get { return !Parcelas.Any() ? null : string.Join("; ", Parcelas.Select(x => x.Documento + "/" + x.Ordem)); }
        }

        /// <summary>
        /// The warning does not stop the assignment. All is true for an empty sequence, so an empty
        /// list also shows it. The person comes from the first installment, or PessoaDtoNull when
        /// there is none. Selecionar at the end toggles, so calling this on a selected line
        /// deselects it.
        /// </summary>
        public void SetarParcelasParaQuitar(IEnumerable<PagamentoRecebimentoDto> parcelas)
        {
            if (parcelas.All(x => x.Situacao.Descricao.Equals("Quitada")))
            {
                DialogoFactory.MostrarDialogoConfirma("Todas as parcelas vinculadas já estão quitadas, o lançamento não será adicionado.", false);
            }

            Parcelas = parcelas;
            Dto.Pessoa = parcelas.FirstOrDefault()?.Pessoa ?? new PessoaDtoNull();
            Dto.Parcelas = parcelas;
            var primeiraParcela = parcelas.FirstOrDefault();

            if (HelperObject.IsNotNull(primeiraParcela))
            {
                PlanosConta.Posicionar(x => x.CodigoUnico.Equals(primeiraParcela.PlanoConta.CodigoUnico));
                CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(primeiraParcela.CentroCusto.CodigoUnico));
            }

            RaisePropertyChanged(() => ResumoParcelas);
            RaisePropertyChanged(() => PossuiParcelas);
            Selecionar();
        }

        /// <summary>
        /// Filled from the dto by ProjectedAsViewModel; separate from the dto's own IsTransient.
        /// </summary>
        public bool IsTransient { get; set; }

        /// <summary>
        /// Computed property, so ProjectedAsViewModel raises it explicitly after setting
        /// CreditoDebito.
        /// </summary>
        public bool Credito => CreditoDebito == 1;

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Flips the flag rather than setting it; callers that only want selection on check
        /// Selecionado first.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        /// <summary>
        /// Persisted lines start selected and new (transient) lines start unselected. The command
        /// parameter is rebuilt on each projection. Credito and VincularParcelasVisivel are
        /// computed properties, so they are raised by hand.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            IsTransient = Dto.IsTransient();
            Selecionado = !IsTransient;
            Conta = Dto.Conta;
            Pessoa = Dto.Pessoa;
            Descricao = Dto.Descricao;
            Documento = Dto.Documento;
            CreditoDebito = Dto.CreditoDebitoItemSelecionado;
            Valor = Dto.Valor;
            DataHoraCompetencia = Dto.DataHoraCompetencia;
            PlanosConta.Posicionar(x => x.CodigoUnico.Equals(Dto.PlanoConta.CodigoUnico));
            CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(Dto.CentroCusto.CodigoUnico));
            VincularParcelasCommandParameter = ObterCommandParameter();
            RaisePropertyChanged(() => Credito);
            RaisePropertyChanged(() => VincularParcelasVisivel);
        }

        /// <summary>
        /// Handlers are removed before the lists are disposed and set to null. After this, ObterDto
        /// and the selection callbacks would dereference null lists.
        /// </summary>
        public override void Dispose()
        {
            PlanosConta.AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;
            CentrosCusto.AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;

            PlanosConta.Dispose();
            CentrosCusto.Dispose();

            PlanosConta = null;
            CentrosCusto = null;

            base.Dispose();
        }

        /// <summary>
        /// Copies the lists' current selections into the dto and returns the same dto instance the
        /// view model wraps.
        /// </summary>
        public MovimentoContaDto ObterDto()
        {
            Dto.PlanoConta = PlanosConta.ItemSelecionado;
            Dto.CentroCusto = CentrosCusto.ItemSelecionado;
            return Dto;
        }
    }
}
