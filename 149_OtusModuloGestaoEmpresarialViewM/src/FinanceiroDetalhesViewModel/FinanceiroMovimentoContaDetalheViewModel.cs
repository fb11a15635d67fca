/*
 * Detail view model that lists individual credit and debit movements. It loads the account list
 * once in its constructor, lets the user pick one account or the leading "Todas" entry, and
 * searches through the same account-movement delegate as the accounts tab. The search returns
 * ContaMovimentacaoDto items whose Movimentos collections are flattened into MovimentoDto rows for
 * Lista. ProjectedAsViewModel must run before ExecutarPesquisa so that FiltrosDataHora and Lista
 * exist.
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
    public class FinanceiroMovimentoContaDetalheViewModel : FinanceiroBaseDetalheViewModel<MovimentoDto>
    {
        private readonly Action<PesquisaDto, Action<IEnumerable<ContaMovimentacaoDto>>> _pesquisarContasMovimentacao;
        /// <summary>
        /// Invoked only from ObterContas, once per instance, during construction.
        /// </summary>
        private readonly Func<IEnumerable<ContaDto>> _obterContas;

        public FinanceiroMovimentoContaDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<ContaMovimentacaoDto>>> pesquisarContasMovimentacao, Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            _obterContas = obterContas;
            _pesquisarContasMovimentacao = pesquisarContasMovimentacao;
            ObterContas();
        }

        private void ObterContas()
        {
            // The Func runs synchronously on the constructing thread, so a slow lookup delays the
            // creation of this view model.
            var contas = _obterContas();
            Contas = new Lista<ContaDto>();
            // The "Todas" entry with an empty Id goes in ahead of the fetched accounts, so it sits
            // first in the list.
            Contas.Adicionar(new ContaDto { Id = string.Empty, Descricao = "Todas"});
            Contas.Adicionar(contas);
            Contas.PosicionarNoPrimeiro();
        }

        #region Adiminstrator

        public override string TituloRelatorio
        {
            // Reads Contas.ItemSelecionado on each access, so the title follows the current pick,
            // for example "Movimentos da conta Todas" while that entry is selected.
            get { return string.Format("Movimentos da conta {0}", Contas.ItemSelecionado.Descricao); }
        }

        public override string SubTituloRelatorio
        {
            get { return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataHoraInicial, DataHoraFinal); }
        }

        public override string TagProperty
        {
            get { return "MovimentoContaGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "MovimentoContas.xml"; }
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

        #endregion

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        public override void ExecutarPesquisa()
        {
            // ContaReferencia takes the Id of the selected account. The callback flattens each
            // account's Movimentos, so two returned accounts with 3 and 4 movements add 7 rows to
            // Lista.
            _pesquisarContasMovimentacao(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialFinanceiroDto
                {
                    ContaReferencia = Contas.ItemSelecionado.Id,
                    FiltroDataHora = FiltrosDataHora.ItemSelecionado.Value,
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal
                }
            }, contas => Lista.Adicionar(contas.SelectMany(x => x.Movimentos)));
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
            // As on the accounts tab, Hoje is the only date filter offered.
            FiltrosDataHora.Adicionar(HelperEnum.ObterParDeValores<FiltroDataHoraFinanceiro>().Where(d => d.Value == FiltroDataHoraFinanceiro.Hoje));
            FiltrosDataHora.PosicionarNoPrimeiro();
            Lista = new Lista<MovimentoDto>();
        }
    }
}
