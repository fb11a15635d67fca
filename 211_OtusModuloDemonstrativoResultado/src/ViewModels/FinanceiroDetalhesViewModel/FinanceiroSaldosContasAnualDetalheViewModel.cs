/*
 * Detail view model for a yearly account-balance report filtered by account. It follows the same
 * flow as the receipts-and-payments view. The constructor loads the accounts with an "all
 * accounts" entry first, and ExecutarPesquisa sends a whole-year FluxoCaixaBaseDto for the
 * selected account to the supplied callback. SetarResultado stores the returned SaldoContaAnualDto
 * and splits its Totais by Tipo into three filtered sequences for separate display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroSaldosContasAnualDetalheViewModel : FinanceiroBaseDetalheViewModel<ContaMovimentacaoDto>
    {
        private readonly Func<IEnumerable<ContaDto>> _obterContas;
        private readonly Action<FluxoCaixaBaseDto> _pesquisarSaldosContas;

        public FinanceiroSaldosContasAnualDetalheViewModel(Action<FluxoCaixaBaseDto> pesquisarSaldosContas, Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService)
            : base(impressaoRelatorioService)
        {
            _pesquisarSaldosContas = pesquisarSaldosContas;
            _obterContas = obterContas;

            // Called from the constructor, so obterContas must be able to answer before
            // ProjectedAsViewModel runs.
            ObterContas();
        }

        private void ObterContas()
        {
            var result = _obterContas();

            var contas = new List<ContaDto>();
            // The empty-Id sentinel is kept first, so ExecutarPesquisa sends an empty ContaId when
            // it is selected.
            contas.Add(new ContaDto { Id = string.Empty, Descricao = "Todas as contas" });
            contas.AddRange(result);

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            Contas.PosicionarNoPrimeiro();
        }

        public DateTime AnoBase
        {
            get { return GetProperty(() => AnoBase); }
            set { SetProperty(() => AnoBase, value); }
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        /// <summary>
        /// Set to true in ProjectedAsViewModel; nothing else in this class changes it.
        /// </summary>
        public bool ProjetadoVisivel
        {
            get { return GetProperty(() => ProjetadoVisivel); }
            set { SetProperty(() => ProjetadoVisivel, value); }
        }

        public override bool PodeImprimirExportar(object arg)
        {
            // False until SetarResultado stores a result whose SaldosContas is non-null with at
            // least one item.
            return SaldoConta?.SaldosContas?.Any() == true;
        }

        public override string TituloRelatorio
        {
            get { return "Saldo das contas"; }
        }

        public override string SubTituloRelatorio
        {
            get
            {
                return $"Ano base: {AnoBase:yyyy}";
            }
        }

        public override string TagProperty
        {
            get
            {
                return "SaldoContaAnualGridControl";
            }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "SaldoContaAnual.xml"; }
        }

        public SaldoContaAnualDto SaldoConta
        {
            get { return GetProperty(() => SaldoConta); }
            set { SetProperty(() => SaldoConta, value); }
        }

        public IEnumerable<TotalizacaoItemAnualDto> TotaisReal
        {
            get { return GetProperty(() => TotaisReal); }
            set { SetProperty(() => TotaisReal, value); }
        }

        public IEnumerable<TotalizacaoItemAnualDto> TotaisProjetado
        {
            get { return GetProperty(() => TotaisProjetado); }
            set { SetProperty(() => TotaisProjetado, value); }
        }

        public IEnumerable<TotalizacaoItemAnualDto> TotaisProjetadoAPartirDaDataAtual
        {
            get { return GetProperty(() => TotaisProjetadoAPartirDaDataAtual); }
            set { SetProperty(() => TotaisProjetadoAPartirDaDataAtual, value); }
        }

        public override void ExecutarPesquisa()
        {
            // Only AnoBase.Year is used: any AnoBase in year Y yields Y-01-01 00:00:00 through
            // Y-12-31 23:59:59. Consolidado is always false here.
            var contasSaldoDto = new FluxoCaixaBaseDto
            {
                Consolidado = false,
                DataInicial = new DateTime(AnoBase.Year, 1, 1, 0, 0, 0),
                DataFinal = new DateTime(AnoBase.Year, 12, 31, 23, 59, 59),
                ContaId = Contas.ItemSelecionado.Id
            };

            // Fire-and-forget: SaldoConta and the totals stay as they were until SetarResultado is
            // called.
            _pesquisarSaldosContas(contasSaldoDto);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            AnoBase = DateTime.Now;
            Lista = new Lista<ContaMovimentacaoDto>();
            ProjetadoVisivel = true;
        }

        /// <summary>
        /// Needs a non-null argument. A null argument throws NullReferenceException at the first
        /// Where, and a null Totais makes Where throw ArgumentNullException.
        /// </summary>
        public void SetarResultado(SaldoContaAnualDto resultadoObterSaldosContas)
        {
            SaldoConta = resultadoObterSaldosContas;
            // Where is deferred, so each sequence re-filters Totais every time it is enumerated.
            // The match is exact and case-sensitive, so an item whose Tipo matches none of the
            // three strings appears in no sequence, and a null Tipo throws during enumeration.
            TotaisReal = SaldoConta.Totais.Where(x => x.Tipo.Equals("Real"));
            TotaisProjetado = SaldoConta.Totais.Where(x => x.Tipo.Equals("Projetado"));
            TotaisProjetadoAPartirDaDataAtual = SaldoConta.Totais.Where(x => x.Tipo.Equals("ProjetadoAPartirDaDataAtual"));
        }
    }
}
