/*
 * Builds the data for a chart of outgoing totals grouped by origin. AtualizarGrafico receives the
 * movement records and sums the Total of each origin type under per-type filters. It then replaces
 * TotalMovimentacoesSaidaPorOrigem with a fresh list of ten label and value pairs for the view to
 * read. Dispose releases that list, and the class fits its caller through the members it overrides
 * from TipoGraficoMovimentacao.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    public class TotalSaidaPorPeriodo : TipoGraficoMovimentacao, IDisposable
    {
        public override string Descricao { get { return "Total de saídas por origem no período"; } }
        public override int Codigo { get { return 6; } }
        public override string Tag { get { return "MovimentacaoTotalSaidaPorPeriodo"; } }

        /// <summary>
        /// Assigned only as a whole, by AtualizarGrafico and Dispose, so it is null before the
        /// first update and after disposal.
        /// </summary>
        public Lista<DescricaoValor> TotalMovimentacoesSaidaPorOrigem
        {
            get { return GetProperty(() => TotalMovimentacoesSaidaPorOrigem); }
            set { SetProperty(() => TotalMovimentacoesSaidaPorOrigem, value); }
        }

        /// <summary>
        /// Each of the ten totals runs its own query over movimentacoes, so the sequence is
        /// enumerated ten times and must yield the same items on every pass. A null argument makes
        /// Where throw ArgumentNullException, and an empty one gives ten zero totals. Example:
        /// NFeSaida records with Situacao 2 and totals 10 and 5, plus one with Situacao 3, give a
        /// totalNfe of 15.
        /// </summary>
        public override void AtualizarGrafico(System.Collections.Generic.IEnumerable<MovimentacaoGraficoDto> movimentacoes)
        {
            //CFe NFe
            decimal totalNfe = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.NFeSaida &&
                            m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            // Counts the CupomFiscalEletronico type, while totalNfceEntrada below counts the NFCe
            // type; the labels at the end pair each variable with its own text, not with the order
            // of these queries.
            decimal totalNfce = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.CupomFiscalEletronico && m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            decimal totalCFe = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.CFEVenda &&
                            m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            //Notas manuais
            decimal totalNotaFiscalManual = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.NotaFiscalSaidaManual &&
                            m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            //Registros de venda
            decimal totalRegistrosVenda = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.RegistroVenda &&
                            m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            //Serviço
            decimal totalServico = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.NotaFiscalServico &&
                            m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            //NFCe
            decimal totalNfceEntrada = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.NFCe && m.Situacao == 2 && !(m.Situacao == 4))
                .Select(m => m.Total)
                .Sum(total => total);

            //Pré vendas
            decimal totalPreVendas = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.PreVenda && m.Situacao == 2)
                .Select(m => m.Total)
                .Sum(total => total);

            //Orçamentos
            decimal totalOrcamentos = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.DavOrcamento)
                .Select(m => m.Total)
                .Sum(total => total);

            //Ordens de serviço
            decimal totalOrdens = movimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.DAVOS)
                .Select(m => m.Total)
                .Sum(total => total);

            // Pre-sales and the seven totals above keep only records with Situacao 2. Orçamentos
            // and ordens de serviço count every record of their type whatever its Situacao. A new
            // list is created on each call instead of clearing the old one, so the property
            // receives a new instance.
            TotalMovimentacoesSaidaPorOrigem = new Lista<DescricaoValor>();
            // The order of these calls sets the order of the entries. All ten are added even when
            // a total is zero.
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Notas fiscais eletrônicas", totalNfe));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Notas fiscais serviço", totalServico));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Cupons fiscais", totalCFe));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Cupons fiscais eletrônicos", totalNfce));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("NFCEs", totalNfceEntrada));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Notas manuais", totalNotaFiscalManual));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("DAVs", totalOrcamentos));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("DAVs OS", totalOrdens));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Pré-vendas", totalPreVendas));
            TotalMovimentacoesSaidaPorOrigem.Adicionar(new DescricaoValor("Registros de venda", totalRegistrosVenda));
        }

        /// <summary>
        /// The null-conditional call lets Dispose run before any update, or a second time, without
        /// throwing. The property is then set to null so the disposed list is no longer reachable
        /// through it.
        /// </summary>
        public void Dispose()
        {
            TotalMovimentacoesSaidaPorOrigem?.Dispose();
            TotalMovimentacoesSaidaPorOrigem = null;
        }
    }
}
