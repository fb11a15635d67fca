/*
 * Grid tab of business movements with paged search and a saved grid layout. It runs in two modes.
 * One constructor seeds the list with a single given movement and hides the search options. The
 * other keeps a search delegate that ExecutarPesquisa calls with the current filters and page.
 * Each completed page is appended to Lista and advances Pagina, so repeated calls load successive
 * pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.GestaoEmpresarial.Interfaces;
using CodigoDescricao = MelriRa.Infrastructure.Crosscutting.Model.CodigoDescricao;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesDetalheViewModel : MovimentacoesBaseDetalheViewModel<MovimentacaoGestaoEmpresarialDto>
    {
        /// <summary>
        /// Set while a request is in flight. ExecutarPesquisa returns early while it is true, and
        /// only the completion callback clears it.
        /// </summary>
        private bool _pesquisando;
        /// <summary>
        /// Null in the single-movement mode, which is why it is invoked with ?.
        /// </summary>
        private readonly Action<PesquisaDto, Action<IEnumerable<MovimentacaoGestaoEmpresarialDto>>> _pesquisarMovimentacoes;

        public bool ExibirOpcoesPesquisa { get; protected set; } = true;

        public MovimentacoesDetalheViewModel(MovimentacaoGestaoEmpresarialDto movimentacao, IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            Lista = new Lista<MovimentacaoGestaoEmpresarialDto>();
            Lista.Adicionar(movimentacao);

            ExibirOpcoesPesquisa = false;
        }

        public MovimentacoesDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<MovimentacaoGestaoEmpresarialDto>>> pesquisarMovimentacoes, IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            _pesquisarMovimentacoes = pesquisarMovimentacoes;
        }

        public override string TituloRelatorio => "Movimentações";
        /// <summary>
        /// Both dates print as two-digit day and month and a four-digit year.
        /// </summary>
        public override string SubTituloRelatorio => $"Data inicial: {DataHoraInicial:dd/MM/yyyy}  -  Data final: {DataHoraFinal:dd/MM/yyyy}";
        public override string TagProperty => "MovimentacaoGridControl";
        public override string NomeArquivoLayoutPadrao => "Movimentacoes.xml";



        /// <summary>
        /// Layout folder under the current working directory, created on first use. The item view
        /// model uses the same folder, so only the file names keep the two layouts apart.
        /// </summary>
        public override string ObterPastaLayout()
        {
            var layoutPadraoDirectory = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "Movimentacao");

            if (!Directory.Exists(layoutPadraoDirectory))
            {
                Directory.CreateDirectory(layoutPadraoDirectory);
            }

            return layoutPadraoDirectory;
        }

        public override void ExecutarPesquisa()
        {
            if (_pesquisando)
                return;

            _pesquisando = true;

            // The origin and status selections must be CodigoDescricao items and the date filter
            // must have a value, or building the request throws. RegistrosPorPagina is narrowed to
            // short, so it must fit within 32767.
            _pesquisarMovimentacoes?.Invoke(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialMovimentacaoDto
                {
                    OrigemMovimentacao = new CodigoDescricaoDto {Codigo = ((CodigoDescricao) OrigensMovimentacoes.ItemSelecionado).Codigo},
                    SituacaoMovimentacao = new CodigoDescricaoDto {Codigo = ((CodigoDescricao) SituacoesMovimentacoes.ItemSelecionado).Codigo},
                    FiltroDataHora = FiltrosDataHora.ItemSelecionado.Value,
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal,
                    Pagina = Pagina,
                    RegistrosPorPagina = (short) RegistrosPorPagina
                }
            },
            movimentacoes =>
            {
                // Appends rather than replaces: if Pagina was 3, page 3 joins the rows already
                // shown and the next call asks for page 4.
                Lista.Adicionar(movimentacoes);
                Pagina++;
                _pesquisando = false;

            });
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Runs after the base setup and replaces Lista with an empty list, which drops any
            // rows held before, including the one added by the single-movement constructor.
            Lista = new Lista<MovimentacaoGestaoEmpresarialDto>();
        }
    }
}
