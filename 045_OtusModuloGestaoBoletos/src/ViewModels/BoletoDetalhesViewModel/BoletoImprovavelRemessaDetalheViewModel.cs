/*
 * Paged search of boletos that are settled or written off. The constructor loads the accounts and
 * selects the first, and ProjectedAsViewModel creates the result list and a status filter limited
 * to two situations. Pesquisar clears the results, resets to page 1 and calls ExecutarPesquisa,
 * whose callback appends one page of results and advances the page counter. A busy flag stops a
 * second request from starting while one is pending.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Infrastructure.Crosscutting.Contracts.Report;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class BoletoImprovavelRemessaDetalheViewModel : BoletoBaseDetalheViewModel<BoletoVisualizacaoDto>
    {
        private readonly Action<PesquisaDto, Action<IEnumerable<BoletoVisualizacaoDto>>> _pesquisarBoletosImprovavelRemessa;
        private readonly Func<IEnumerable<ContaDto>> _obterContas;
        /// <summary>
        /// True from the moment a request is sent until its callback runs. ExecutarPesquisa returns
        /// at once while it is set.
        /// </summary>
        private bool _pesquisando;

        public BoletoImprovavelRemessaDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<BoletoVisualizacaoDto>>> pesquisarBoletosImprovavelRemessa,
            Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService)
            :base(impressaoRelatorioService)
        {
            _pesquisarBoletosImprovavelRemessa = pesquisarBoletosImprovavelRemessa;
            _obterContas = obterContas;
            ObterContas();
        }

        /// <summary>
        /// Calls the account delegate once and selects the first account, so Contas has a selection
        /// before any search. It runs in the constructor, before ProjectedAsViewModel.
        /// </summary>
        private void ObterContas()
        {
            var contas = _obterContas.Invoke();
            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            Contas.PosicionarNoPrimeiro();
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        public Lista<KeyValuePair<string, SituacaoBoleto>> FiltrosSituacaoBoleto
        {
            get { return GetProperty(() => FiltrosSituacaoBoleto); }
            set { SetProperty(() => FiltrosSituacaoBoleto, value); }
        }

        public override string TituloRelatorio
        {
            get { return "Boletos"; }
        }

        public override string SubTituloRelatorio
        {
            get { return "Quitados ou baixados"; }
        }

        public override string TagProperty
        {
            get { return "BoletosQuitadosBaixadosGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "BoletosQuitadosBaixados.xml"; }
        }

        public override void ExecutarPesquisa()
        {
            if (_pesquisando)
            {
                return;
            }

            _pesquisando = true;

            // The search needs an account, so no request is sent when none is selected.
            if (Contas.PossuiItemSelecionado)
            {
                // Sends the current page number and page size along with the selected filter
                // values. The page size is narrowed to short to fit the DTO.
                this._pesquisarBoletosImprovavelRemessa.Invoke(new PesquisaDto()
                {
                    Informacao = new PesquisaGestaoBoletoDto()
                    {
                        FiltroAtivoInativo = FiltrosAtivoInativo.ItemSelecionado.Value,
                        FiltroSituacaoAntecipacaoBoleto = FiltrosSituacaoAntecipacaoBoleto.ItemSelecionado.Value,
                        Pagina = Pagina,
                        RegistrosPorPagina = (short)RegistrosPorPagina,
                        ContaReferencia = Contas.ItemSelecionado.Id,
                        FiltroSituacaoBoleto = FiltrosSituacaoBoleto.ItemSelecionado.Value
                    }
                }, boletos =>
                {
                    // Results are appended rather than replaced, so successive pages build up in
                    // the same list.
                    Lista.AdicionarSemEventoCollectionChanged(boletos, true);

                    LoaderProcessoService.EsconderLoader();

                    // Advancing the page here means the next call fetches the following page. For
                    // example, after Pesquisar sets Pagina to 1, the first callback leaves it at
                    // 2.
                    Pagina++;
                    _pesquisando = false;
                });
            }
        }

        public override bool MostrarFiltroPaginacao
        {
            get { return true; }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            Lista = new Lista<BoletoVisualizacaoDto>();

            FiltrosSituacaoBoleto = new Lista<KeyValuePair<string, SituacaoBoleto>>();
            // Keeps only BaixadoCartorio and PagamentoRecusado and skips every other situation,
            // the reverse of the filter used for boletos awaiting remittance.
            foreach (var situacaoBoleto in HelperEnum.ObterParDeValores<SituacaoBoleto>())
            {
                if (!situacaoBoleto.Value.Equals(SituacaoBoleto.BaixadoCartorio) && !situacaoBoleto.Value.Equals(SituacaoBoleto.PagamentoRecusado))
                {
                    continue;
                }

                FiltrosSituacaoBoleto.Adicionar(situacaoBoleto);
            }

            FiltrosSituacaoBoleto.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// A new search discards earlier pages before requesting page 1.
        /// </summary>
        public override void Pesquisar()
        {
            Lista.LimparSemEventoCollectionChanged();
            Pagina = 1;
            ExecutarPesquisa();
        }
    }
}
