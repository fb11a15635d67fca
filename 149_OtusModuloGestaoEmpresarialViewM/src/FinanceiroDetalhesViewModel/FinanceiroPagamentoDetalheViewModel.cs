/*
 * Detail view model for payments, fetched page by page. Each ExecutarPesquisa sends the date
 * filter, date range, active/inactive filter and current page to the search delegate. The callback
 * adds the returned page to Lista and advances Pagina. A flag blocks a new request while one is
 * waiting for its callback. ProjectedAsViewModel must run first, since it creates FiltrosDataHora
 * and Lista.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroPagamentoDetalheViewModel : FinanceiroBaseDetalheViewModel<PagamentoGestaoEmpresarialDto>
    {
        private readonly Action<PesquisaDto, Action<IEnumerable<PagamentoGestaoEmpresarialDto>>> _pesquisarPagamentos;
        /// <summary>
        /// True from the moment a request is sent until its callback runs; the callback is the only
        /// place that clears it.
        /// </summary>
        private bool _pesquisando;

        public FinanceiroPagamentoDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<PagamentoGestaoEmpresarialDto>>> pesquisarPagamentos, IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            _pesquisarPagamentos = pesquisarPagamentos;
        }

        public override string TituloRelatorio
        {
            get { return "Pagamentos"; }
        }

        public override string SubTituloRelatorio
        {
            get { return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataHoraInicial, DataHoraFinal); }
        }

        public override string TagProperty
        {
            get { return "PagamentoGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "Pagamentos.xml"; }
        }

        public override string ObterPastaLayout()
        {
            var pastaLayout = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "Financeiro");
            if (!Directory.Exists(pastaLayout))
            {
                Directory.CreateDirectory(pastaLayout);
            }
            return pastaLayout;
        }

        public override void ExecutarPesquisa()
        {
            // A call made while a request is still open returns without doing anything, so
            // repeated triggers cannot request the same page twice.
            if(_pesquisando)
                return;
            _pesquisando = true;
            // RegistrosPorPagina is narrowed to short, so it must stay within short's range to
            // reach the query unchanged.
            _pesquisarPagamentos(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialFinanceiroDto
                {
                    FiltroDataHora = FiltrosDataHora.ItemSelecionado.Value,
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal,
                    FiltroAtivoInativo = FiltrosAtivoInativo.ItemSelecionado.Value,
                    Pagina = Pagina,
                    RegistrosPorPagina = (short)RegistrosPorPagina
                }
            }, x =>
            {
                Lista.Adicionar(x);
                // Pagina advances only after results arrive. With Pagina at 1, this request
                // fetches page 1 and the next call asks for page 2.
                Pagina++;
                _pesquisando = false;
            });
        }

        public override bool MostrarFiltroAtivoInativo
        {
            get { return true; }
        }

        public override bool MostrarFiltroPaginacao
        {
            get { return true; }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Offers the options ObterParDeValores yields except Hoje, the reverse of the two
            // account tabs.
            FiltrosDataHora.Adicionar(HelperEnum.ObterParDeValores<FiltroDataHoraFinanceiro>().Where(d => d.Value != FiltroDataHoraFinanceiro.Hoje));
            Lista = new Lista<PagamentoGestaoEmpresarialDto>();
        }
    }
}
