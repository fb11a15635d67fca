/*
 * Drives the panel where a supplier's answer to a quotation is entered. Selecting a participant
 * reloads the editable header (delivery and payment days, freight, other costs, note) from that
 * participant's current response. It then builds one proposal row per quotation item. Row edits
 * and freight changes re-announce the derived totals and re-query the save command. Saving packs
 * the header and all rows into a new response and hands it, with the participant's reference, to
 * the callback supplied by the owner.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Cotacoes.ViewModels.Participantes;

namespace Otus.Modulo.Cotacoes.ViewModels.Propostas
{
    /// <summary>
    /// ViewModel para o painel de lançamento de proposta do fornecedor selecionado na lista de destinatários.
    /// </summary>
    public class LancamentoPropostaViewModel : ViewModelDtoBase<CotacaoDto>
    {
        /// <summary>
        /// Owner-supplied callback that receives the participant reference and the assembled
        /// response; saving has no effect when it is null.
        /// </summary>
        private readonly Action<string, RespostaCotacaoDto> _registrarResposta;

        #region Construtores

        /// <summary>
        /// Leaves the lists, the command and the callback unset; only the other constructor
        /// prepares them.
        /// </summary>
        public LancamentoPropostaViewModel()
        {
        }

        public LancamentoPropostaViewModel(CotacaoDto dto, Action<string, RespostaCotacaoDto> registrarResposta) : base(dto)
        {
            _registrarResposta = registrarResposta;
            Participantes = new Lista<ParticipanteCotacaoViewModel>();
            Propostas = new Lista<PropostaItemViewModel>();
            GravarRespostaCommand = new DelegateCommand(GravarResposta, PodeGravar);
            // Attached before projection. ProjectedAsViewModel also reloads the proposals
            // directly, so the first load does not depend on positioning raising this event.
            Participantes.AlterouItemSelecionadoEvent += (s, e) => CarregarPropostasDoParticipante();
            ProjectedAsViewModel();
        }

        #endregion

        #region Propriedades

        public Lista<ParticipanteCotacaoViewModel> Participantes { get => GetProperty(() => Participantes); set => SetProperty(() => Participantes, value); }

        public Lista<PropostaItemViewModel> Propostas { get => GetProperty(() => Propostas); set => SetProperty(() => Propostas, value); }

        public ICommand GravarRespostaCommand { get; private set; }

        public int PrazoEntregaDias { get => GetProperty(() => PrazoEntregaDias); set => SetProperty(() => PrazoEntregaDias, value); }

        public int CondicaoPagamentoDias { get => GetProperty(() => CondicaoPagamentoDias); set => SetProperty(() => CondicaoPagamentoDias, value); }

        /// <summary>
        /// Freight, other costs and freight type each recompute totals on change, because
        /// TotalComFrete and PodeInformarValorFrete depend on them.
        /// </summary>
        public decimal ValorFrete { get => GetProperty(() => ValorFrete); set => SetProperty(() => ValorFrete, value, AtualizarTotais); }

        public decimal ValorOutrosCustos { get => GetProperty(() => ValorOutrosCustos); set => SetProperty(() => ValorOutrosCustos, value, AtualizarTotais); }

        public TipoFreteCotacao TipoFrete { get => GetProperty(() => TipoFrete); set => SetProperty(() => TipoFrete, value, AtualizarTotais); }

        /// <summary>
        /// The freight value can be entered for every freight type except FOB.
        /// </summary>
        public bool PodeInformarValorFrete => TipoFrete != TipoFreteCotacao.Fob;

        public string ObservacaoResposta { get => GetProperty(() => ObservacaoResposta); set => SetProperty(() => ObservacaoResposta, value); }

        public Lista<System.Collections.Generic.KeyValuePair<string, TipoFreteCotacao>> OpcoesTipoFrete { get; set; }

        public bool RecebeProposta => Dto.RecebeProposta;

        /// <summary>
        /// Rows marked unavailable are left out of both the total and the offered count.
        /// </summary>
        public decimal TotalProposta => Propostas.Itens.Where(x => x.Disponivel).Sum(x => x.Total);

        /// <summary>
        /// Freight is added only for CIF, while other costs are always added. Items of 100, freight
        /// of 20 and other costs of 5 give 125 under CIF, but 105 under FOB even though ValorFrete
        /// still holds 20.
        /// </summary>
        public decimal TotalComFrete => TotalProposta + (TipoFrete == TipoFreteCotacao.Cif ? ValorFrete : decimal.Zero) + ValorOutrosCustos;

        public int QuantidadeOfertada => Propostas.Itens.Count(x => x.Disponivel);

        /// <summary>
        /// Propostas.Numero is the denominator of the summary shown once a supplier is selected.
        /// </summary>
        public string ResumoLancamento => Participantes.PossuiItemSelecionado ? $"{QuantidadeOfertada} de {Propostas.Numero} itens ofertados" : "Selecione um fornecedor para lançar a proposta";

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            Participantes.Limpar();
            Participantes.Adicionar(Dto.Participantes.ToListEmptyWhenNull().Select(x => new ParticipanteCotacaoViewModel(x)));
            Participantes.PosicionarNoPrimeiro();
            CarregarPropostasDoParticipante();

            // The options are built after the first proposal load, which is why
            // PosicionarTipoFrete tolerates a null list; positioning afterwards aligns the list
            // with the loaded type.
            OpcoesTipoFrete = new Lista<System.Collections.Generic.KeyValuePair<string, TipoFreteCotacao>>();
            OpcoesTipoFrete.Adicionar(HelperEnum.ObterParDeValores<TipoFreteCotacao>());
            // Picking an option writes TipoFrete, whose setter then refreshes the totals.
            OpcoesTipoFrete.AlterouItemSelecionadoEvent += (s, e) => TipoFrete = e.Value;
            PosicionarTipoFrete();
        }

        private void CarregarPropostasDoParticipante()
        {
            // Detaches the outgoing rows so that later changes on discarded rows no longer trigger
            // recalculation.
            foreach (var proposta in Propostas.Itens)
            {
                proposta.PropertyChanged -= PropostaOnPropertyChanged;
            }

            Propostas.Limpar();

            // With no supplier selected, the row list stays empty and the header fields keep their
            // previous values.
            if (!Participantes.PossuiItemSelecionado)
            {
                return;
            }

            var resposta = Participantes.ItemSelecionado.Dto.RespostaCorrente;
            // Several of these setters recompute totals before any rows exist; the AtualizarTotais
            // call after the loop brings everything up to date.
            PrazoEntregaDias = resposta.PrazoEntregaDias;
            CondicaoPagamentoDias = resposta.CondicaoPagamentoDias;
            ValorFrete = resposta.ValorFrete;
            ValorOutrosCustos = resposta.ValorOutrosCustos;
            TipoFrete = resposta.TipoFrete;
            ObservacaoResposta = resposta.Observacao;
            PosicionarTipoFrete();

            foreach (var item in Dto.Itens.ToListEmptyWhenNull())
            {
                // Matches an existing proposal by item id, and an item without one gets a new
                // proposal marked available. With items 1, 2 and 3 and proposals only for 1 and 3,
                // item 2 starts blank but available.
                var proposta = resposta.Propostas.ToListEmptyWhenNull().FirstOrDefault(x => x.ItemCotacaoReferencia == item.Id)
                               ?? new PropostaItemDto { ItemCotacaoReferencia = item.Id, Disponivel = true };
                var linha = new PropostaItemViewModel(proposta, item);
                linha.PropertyChanged += PropostaOnPropertyChanged;
                Propostas.Adicionar(linha);
            }

            AtualizarTotais();
        }

        /// <summary>
        /// These values are computed on read, so they must be announced explicitly. The command is
        /// re-queried because PodeGravar depends on the same rows.
        /// </summary>
        private void AtualizarTotais()
        {
            RaisePropertyChanged(() => TotalProposta);
            RaisePropertyChanged(() => TotalComFrete);
            RaisePropertyChanged(() => QuantidadeOfertada);
            RaisePropertyChanged(() => ResumoLancamento);
            RaisePropertyChanged(() => PodeInformarValorFrete);
            (GravarRespostaCommand as DelegateCommand)?.RaiseCanExecuteChanged();
        }

        private void PosicionarTipoFrete()
        {
            OpcoesTipoFrete?.Posicionar(x => (int) x.Value == (int) TipoFrete);
        }

        private void PropostaOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only price, availability and row total affect the totals or the save rule, so
            // changes to other row properties are ignored.
            if (e.PropertyName != nameof(PropostaItemViewModel.PrecoUnitario)
                && e.PropertyName != nameof(PropostaItemViewModel.Disponivel)
                && e.PropertyName != nameof(PropostaItemViewModel.Total))
            {
                return;
            }

            AtualizarTotais();
        }

        private void GravarResposta()
        {
            // Without a selected supplier there is no reference to save under.
            if (!Participantes.PossuiItemSelecionado)
            {
                return;
            }

            // Builds a fresh response stamped with the current time. It includes every row,
            // unavailable ones too, each converted by its own AtualizarDto.
            var resposta = new RespostaCotacaoDto
                           {
                               DataHoraResposta = DateTime.Now,
                               PrazoEntregaDias = PrazoEntregaDias,
                               CondicaoPagamentoDias = CondicaoPagamentoDias,
                               ValorFrete = ValorFrete,
                               ValorOutrosCustos = ValorOutrosCustos,
                               TipoFrete = TipoFrete,
                               Observacao = ObservacaoResposta,
                               Propostas = Propostas.Itens.Select(x => x.AtualizarDto()).ToList()
                           };

            _registrarResposta?.Invoke(Participantes.ItemSelecionado.Referencia, resposta);
        }

        /// <summary>
        /// Saving requires a quotation that accepts proposals, a selected supplier and at least one
        /// available row priced above zero; if every row is priced at 0, the command stays
        /// disabled.
        /// </summary>
        private bool PodeGravar() => RecebeProposta && Participantes.PossuiItemSelecionado && Propostas.Itens.Any(x => x.Disponivel && x.PrecoUnitario > decimal.Zero);

        #endregion
    }
}
