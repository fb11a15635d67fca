/*
 * Detail view model for receipts, loaded in pages and following the same flow as the payments tab.
 * ExecutarPesquisa builds the query from the date filter, date range, active/inactive filter and
 * paging values. The callback adds the page to Lista, advances Pagina and allows the next request.
 * ProjectedAsViewModel must run before the first search so that FiltrosDataHora and Lista exist.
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
    public class FinanceiroRecebimentoDetalheViewModel : FinanceiroBaseDetalheViewModel<RecebimentoGestaoEmpresarialDto>
    {
        private readonly Action<PesquisaDto, Action<IEnumerable<RecebimentoGestaoEmpresarialDto>>> _pesquisarRecebimento;
        /// <summary>
        /// Guards against overlapping requests: it is set before the delegate is invoked and
        /// cleared only inside its callback.
        /// </summary>
        private bool _pesquisando;
        public FinanceiroRecebimentoDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<RecebimentoGestaoEmpresarialDto>>> pesquisarRecebimento, IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            _pesquisarRecebimento = pesquisarRecebimento;
        }

        public override string TituloRelatorio
        {
            get { return "Recebimentos"; }
        }

        public override string SubTituloRelatorio
        {
            get { return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataHoraInicial, DataHoraFinal); }
        }

        public override string TagProperty
        {
            get { return "RecebimentoGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "Recebimentos.xml"; }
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
            // Returning early here stops a second trigger from sending the same Pagina again
            // before the first result has advanced it.
            if (_pesquisando)
                return;
            _pesquisando = true;
            // The (short) cast on RegistrosPorPagina requires the page size to fit in a 16-bit
            // signed value.
            _pesquisarRecebimento(new PesquisaDto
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
                // For example, Pagina 3 is sent, page 3 is appended, and Pagina becomes 4 for the
                // next call.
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
            // Every date filter from ObterParDeValores except Hoje is added to the list the base
            // created.
            FiltrosDataHora.Adicionar(HelperEnum.ObterParDeValores<FiltroDataHoraFinanceiro>().Where(d => d.Value != FiltroDataHoraFinanceiro.Hoje));
            Lista = new Lista<RecebimentoGestaoEmpresarialDto>();
        }
    }
}
