/*
 * Drives the evaluation panel of a quotation. It keeps one ApuracaoItemViewModel per evaluation
 * record and derives counts, totals and summary messages from them. Simulation and final
 * evaluation are delegated to callbacks supplied by the constructor, the latter receiving the
 * current evaluation DTOs. The manual winner choice is applied to the selected row. Printing
 * builds reports from the quotation plus the current evaluations. Every change to the rows is
 * followed by NotificarTotais, since the summary properties are computed on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.Cotacoes.Reports;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Cotacoes.ViewModels.Apuracao
{
    public class PainelApuracaoViewModel : ViewModelDtoBase<CotacaoDto>
    {
        /// <summary>
        /// Owner-supplied callbacks, invoked with ?., so a null callback makes its command do
        /// nothing after the permission check.
        /// </summary>
        private readonly Action _simular;
        private readonly Action<IEnumerable<ApuracaoItemDto>> _apurar;

        public PainelApuracaoViewModel()
        { }

        public PainelApuracaoViewModel(CotacaoDto dto, Action simular, Action<IEnumerable<ApuracaoItemDto>> apurar)
            : base(dto)
        {
            _simular = simular;
            _apurar = apurar;
            // Apuracoes must exist before ProjectedAsViewModel clears and refills it. Each command
            // pairs its action with a can-execute predicate defined at the end of the class.
            Apuracoes = new Lista<ApuracaoItemViewModel>();
            SimularCommand = new DelegateCommand(SimularApuracao, PodeSimular);
            ApurarCommand = new DelegateCommand(Apurar, PodeApurar);
            DefinirVencedorCommand = new DelegateCommand(DefinirVencedor, PodeDefinirVencedor);
            ImprimirMapaCommand = new DelegateCommand(ImprimirMapa, PodeImprimirMapa);
            ImprimirPorFornecedorCommand = new DelegateCommand(ImprimirPorFornecedor, PodeImprimirPorFornecedor);
            ProjectedAsViewModel();
        }

        public Lista<ApuracaoItemViewModel> Apuracoes
        {
            get { return GetProperty(() => Apuracoes); }
            set { SetProperty(() => Apuracoes, value); }
        }

        public ICommand SimularCommand
        { get; private set; }

        public ICommand ApurarCommand
        { get; private set; }

        public ICommand DefinirVencedorCommand
        { get; private set; }

        public ICommand ImprimirMapaCommand
        { get; private set; }

        public ICommand ImprimirPorFornecedorCommand
        { get; private set; }

        public ConcorrenteApuracaoViewModel ConcorrenteSelecionado
        {
            get { return GetProperty(() => ConcorrenteSelecionado); }
            set
            {
                SetProperty(() => ConcorrenteSelecionado, value);
            }
        }

        public string JustificativaDecisao
        {
            get { return GetProperty(() => JustificativaDecisao); }
            set
            {
                SetProperty(() => JustificativaDecisao, value);
            }
        }

        public int QuantidadeComVencedor
        {
            get { return Apuracoes.Itens.Count(x => x.PossuiVencedor); }
        }

        public int QuantidadeSemVencedor
        {
            get { return Apuracoes.Itens.Count(x => !x.PossuiVencedor); }
        }

        public decimal TotalApurado
        {
            get { return Apuracoes.Itens.Where(x => x.PossuiVencedor).Sum(x => x.TotalDoItem); }
        }

        /// <summary>
        /// With rows, it reports winners against Apuracoes.Numero, e.g. "3 de 5 itens com
        /// fornecedor definido"; otherwise it prompts the user to simulate.
        /// </summary>
        public string ResumoApuracao
        {
            get
            {
                if (Apuracoes.Itens.Any())
                    return string.Format("{0} de {1} itens com fornecedor definido", QuantidadeComVencedor, Apuracoes.Numero);

                return "Nenhum item apurado. Use 'Simular apuração' para calcular.";
            }
        }

        /// <summary>
        /// Picks the singular or plural message by count, and is empty when every row has a winner
        /// or there are no rows.
        /// </summary>
        public string AvisoSemVencedor
        {
            get
            {
                if (QuantidadeSemVencedor > 0)
                    return string.Format(QuantidadeSemVencedor == 1 ? "1 item não recebeu nenhuma proposta válida" : "{0} itens não receberam nenhuma proposta válida", QuantidadeSemVencedor);

                return string.Empty;
            }
        }

        /// <summary>
        /// Builds one row per evaluation in the DTO, matched to its item by id. An evaluation with
        /// no matching item still gets a row, with empty description and zero quantity.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Apuracoes.Limpar();
            List<ItemCotacaoDto> itens = Dto.Itens.ToListEmptyWhenNull();
            List<ParticipanteCotacaoDto> participantes = Dto.Participantes.ToListEmptyWhenNull();

            foreach (ApuracaoItemDto apuracao in Dto.Apuracoes.ToListEmptyWhenNull())
            {
                ItemCotacaoDto item = itens.FirstOrDefault(x => x.Id == apuracao.ItemCotacaoReferencia);
                Apuracoes.Adicionar(new ApuracaoItemViewModel(apuracao, item, participantes));
            }

            NotificarTotais();
        }

        /// <summary>
        /// Same rebuild as ProjectedAsViewModel, but from the given evaluations; items and
        /// participants still come from the quotation DTO.
        /// </summary>
        public void CarregarApuracoes(IEnumerable<ApuracaoItemDto> apuracoesDto)
        {
            Apuracoes.Limpar();
            List<ItemCotacaoDto> itens = Dto.Itens.ToListEmptyWhenNull();
            List<ParticipanteCotacaoDto> participantes = Dto.Participantes.ToListEmptyWhenNull();

            foreach (ApuracaoItemDto apuracao in apuracoesDto.ToListEmptyWhenNull())
            {
                ItemCotacaoDto item = itens.FirstOrDefault(x => x.Id == apuracao.ItemCotacaoReferencia);
                Apuracoes.Adicionar(new ApuracaoItemViewModel(apuracao, item, participantes));
            }

            NotificarTotais();
        }

        /// <summary>
        /// AtualizarDto copies each row's manual-decision fields into its DTO, and ToList runs that
        /// once rather than on every enumeration of the result.
        /// </summary>
        public IEnumerable<ApuracaoItemDto> ObterApuracoes()
        {
            return Apuracoes.Itens.Select(x => x.AtualizarDto()).ToList();
        }

        private void SimularApuracao()
        {
            // Abandoned when the permission check returns null; Apurar uses the same check.
            if (AutenticacaoService.Instancia.VerificarPermissao<Cotacao, ApurarCotacao>() == null)
                return;

            _simular?.Invoke();
        }

        private void Apurar()
        {
            if (AutenticacaoService.Instancia.VerificarPermissao<Cotacao, ApurarCotacao>() == null)
                return;

            _apurar?.Invoke(ObterApuracoes());
        }

        /// <summary>
        /// PodeDefinirVencedor also demands a non-blank justification. Clearing justification and
        /// selection afterwards makes the next choice start blank.
        /// </summary>
        private void DefinirVencedor()
        {
            if (!Apuracoes.PossuiItemSelecionado || ConcorrenteSelecionado == null)
                return;

            Apuracoes.ItemSelecionado.DefinirVencedor(ConcorrenteSelecionado, JustificativaDecisao);
            JustificativaDecisao = string.Empty;
            ConcorrenteSelecionado = null;
            NotificarTotais();
        }

        /// <summary>
        /// Raised after every rebuild or winner change, because none of these values is stored.
        /// </summary>
        private void NotificarTotais()
        {
            RaisePropertyChanged(() => QuantidadeComVencedor);
            RaisePropertyChanged(() => QuantidadeSemVencedor);
            RaisePropertyChanged(() => TotalApurado);
            RaisePropertyChanged(() => ResumoApuracao);
            RaisePropertyChanged(() => AvisoSemVencedor);
        }

        /// <summary>
        /// Builds the comparative map from the quotation and current evaluations and opens its
        /// preview; any exception is shown to the user instead of propagating.
        /// </summary>
        private void ImprimirMapa()
        {
            try
            {
                new ImpressoMapaComparativoCotacao(Dto, ObterApuracoes()).Processar().ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        private bool PodeImprimirMapa() => Dto.QuantidadeRespondidos > 0;

        private void ImprimirPorFornecedor()
        {
            try
            {
                new ImpressoCotacaoPorFornecedor(Dto, ObterApuracoes()).Processar().ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Printing per supplier and final evaluation both need at least one row with a winner;
        /// final evaluation also needs RecebeProposta, and simulating or printing the map needs at
        /// least one respondent.
        /// </summary>
        private bool PodeImprimirPorFornecedor() => Apuracoes.Itens.Any(x => x.PossuiVencedor);

        private bool PodeSimular() => Dto.QuantidadeRespondidos > 0;

        private bool PodeApurar() => Dto.RecebeProposta && Apuracoes.Itens.Any(x => x.PossuiVencedor);

        /// <summary>
        /// A manual choice needs a selected row, a selected competitor and a non-blank
        /// justification.
        /// </summary>
        private bool PodeDefinirVencedor() => Apuracoes.PossuiItemSelecionado && ConcorrenteSelecionado != null && !string.IsNullOrWhiteSpace(JustificativaDecisao);
    }
}
