/*
 * Detail view model for account movement records. It builds a PesquisaDto from the selected date
 * filter and the date range, then hands it to the search delegate supplied by its creator. The
 * resulting ContaMovimentacaoDto items come back through a callback that passes them to Lista.
 * ProjectedAsViewModel must run before ExecutarPesquisa, because it creates both FiltrosDataHora
 * and Lista.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroContaDetalheViewModel : FinanceiroBaseDetalheViewModel<ContaMovimentacaoDto>
    {
        /// <summary>
        /// Search delegate supplied by the caller; it takes the query and a callback that receives
        /// the results.
        /// </summary>
        private readonly Action<PesquisaDto, Action<IEnumerable<ContaMovimentacaoDto>>> _pesquisarContasMovimentacao;

        public FinanceiroContaDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<ContaMovimentacaoDto>>> pesquisarContasMovimentacao, IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            _pesquisarContasMovimentacao = pesquisarContasMovimentacao;
        }

        public override string TituloRelatorio
        {
            get { return "Contas"; }
        }

        public override string SubTituloRelatorio
        {
            // The dd/MM/yyyy formats print only the day, month and year of both bounds, so the
            // report subtitle leaves out the times held in DataHoraInicial and DataHoraFinal.
            get { return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataHoraInicial, DataHoraFinal); }
        }

        public override string TagProperty
        {
            get { return "ContaGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "Contas.xml"; }
        }

        public override string ObterPastaLayout()
        {
            // Resolved against the process's current working directory, not the executable's
            // folder. The payments, receipts and movements view models use the same folder and
            // differ only in layout file name.
            var pastaLayout = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "Financeiro");
            if (!Directory.Exists(pastaLayout))
            {
                Directory.CreateDirectory(pastaLayout);
            }
            return pastaLayout;
        }

        public override void ExecutarPesquisa()
        {
            _pesquisarContasMovimentacao(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialFinanceiroDto
                {
                    FiltroDataHora = FiltrosDataHora.ItemSelecionado.Value,
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal
                }
            }, x => Lista.Adicionar(x));
        }

        public override bool MostrarFiltroAtivoInativo
        {
            get { return false; }
        }

        public override bool MostrarFiltroPaginacao
        {
            get { return false; }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Only the Hoje option is offered, and it must be added after
            // base.ProjectedAsViewModel has created the list.
            FiltrosDataHora.Adicionar(HelperEnum.ObterParDeValores<FiltroDataHoraFinanceiro>().Where(d => d.Value == FiltroDataHoraFinanceiro.Hoje));
            FiltrosDataHora.PosicionarNoPrimeiro();
            Lista = new Lista<ContaMovimentacaoDto>();
        }
    }
}
