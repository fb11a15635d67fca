/*
 * Detail view model for a yearly receipts-and-payments report filtered by account. The constructor
 * loads the account list. The user then picks a year (AnoBase) and an account, and
 * ExecutarPesquisa packs them into a FluxoCaixaBaseDto and hands it to the supplied callback. The
 * result comes back separately through SetarResultado, and printing or exporting is allowed only
 * once that result holds monthly values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroRecebimentoPagamentoAnualDetalheViewModel : FinanceiroBaseDetalheViewModel<ContaMovimentacaoDto>
    {
        private readonly Func<IEnumerable<ContaDto>> _obterContas;
        private readonly Action<FluxoCaixaBaseDto> _pesquisarRecebimentosPagamentos;

        public FinanceiroRecebimentoPagamentoAnualDetalheViewModel(Action<FluxoCaixaBaseDto> pesquisarRecebimentosPagamentos, Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService)
            : base(impressaoRelatorioService)
        {
            _pesquisarRecebimentosPagamentos = pesquisarRecebimentosPagamentos;
            _obterContas = obterContas;

            // Runs inside the constructor, so obterContas is called once per instance, before
            // ProjectedAsViewModel has set AnoBase.
            ObterContas();
        }

        private void ObterContas()
        {
            var result = _obterContas();

            var contas = new List<ContaDto>();
            // Sentinel entry with an empty Id, placed ahead of the loaded accounts; when it is
            // selected, ExecutarPesquisa sends an empty ContaId.
            contas.Add(new ContaDto { Id = string.Empty, Descricao = "Todas as contas" });
            contas.AddRange(result);

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            // Starts on the first item, the sentinel, so a search made without a user choice
            // covers "Todas as contas".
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

        public override bool PodeImprimirExportar(object arg)
        {
            // The null-conditional chain yields null when no result has been set or ValoresMensais
            // is null, and "== true" turns that null into false; an empty ValoresMensais also
            // gives false.
            return RecebimentosPagamentosAnual?.ValoresMensais?.Any() == true;
        }

        public override string TituloRelatorio
        {
            get { return "Recebimentos e Pagamentos"; }
        }

        public override string SubTituloRelatorio
        {
            get
            {
                // The yyyy format prints only the four-digit year of AnoBase.
                return $"Ano base: {AnoBase:yyyy}";
            }
        }

        public override string TagProperty
        {
            get
            {
                return "RecebimentoPagamentoAnualGridControl";
            }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "RecebimentoPagamentoAnual.xml"; }
        }

        public RecebimentosPagamentosAnualDto RecebimentosPagamentosAnual
        {
            get { return GetProperty(() => RecebimentosPagamentosAnual); }
            set { SetProperty(() => RecebimentosPagamentosAnual, value); }
        }

        public override void ExecutarPesquisa()
        {
            // Only AnoBase.Year is used: any AnoBase in year Y gives a range from Y-01-01 00:00:00
            // through Y-12-31 23:59:59, and its month, day and time are ignored.
            var contasSaldoDto = new FluxoCaixaBaseDto
            {
                Consolidado = false,
                DataInicial = new DateTime(AnoBase.Year, 1, 1, 0, 0, 0),
                DataFinal = new DateTime(AnoBase.Year, 12, 31, 23, 59, 59),
                ContaId = Contas.ItemSelecionado.Id
            };

            // The callback returns nothing; RecebimentosPagamentosAnual changes only when
            // SetarResultado is called.
            _pesquisarRecebimentosPagamentos(contasSaldoDto);
        }

        public void SetarResultado(RecebimentosPagamentosAnualDto resultadoObterRecebimentosPagamentos)
        {
            RecebimentosPagamentosAnual = resultadoObterRecebimentosPagamentos;
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // Defaults the year to the current one and resets Lista to an empty list, after the
            // base override, which does nothing.
            AnoBase = DateTime.Now;
            Lista = new Lista<ContaMovimentacaoDto>();
        }
    }
}
