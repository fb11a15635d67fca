/*
 * Turns a list of movement records into per-day output totals, one series per document type, for a
 * chart to bind to. AtualizarGrafico filters the records by type and, for most types, by status,
 * then groups them by calendar day of issue and sums each day's totals. Each result is stored in
 * its own property through the base class's GetProperty/SetProperty.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes {
    public class TotalSaidaPorDia : TipoGraficoMovimentacao 
    {
        /// <summary>
        /// Descricao, Codigo and Tag are fixed values that set this chart type apart from the base
        /// class's other implementations.
        /// </summary>
        public override string Descricao { get { return "Total de saídas por origem e por dia"; } }
        public override int Codigo { get { return 5; } }
        public override string Tag { get { return "MovimentacaoTotalSaidaPorDia"; } }

        #region Propriedades de Bind

        /// <summary>
        /// Each series holds one DataHoraValor per day that has at least one matching movement, so
        /// days without movements have no point rather than a zero.
        /// </summary>
        public IEnumerable<DataHoraValor> NotasFiscaisEletronicasSaida
        {
            get { return GetProperty(() => NotasFiscaisEletronicasSaida); }
            set { SetProperty(() => NotasFiscaisEletronicasSaida, value); }
        }

        public IEnumerable<DataHoraValor> NotasFiscaisServico
        {
            get { return GetProperty(() => NotasFiscaisServico); }
            set { SetProperty(() => NotasFiscaisServico, value); }
        }

        public IEnumerable<DataHoraValor> CuponsFiscais
        {
            get { return GetProperty(() => CuponsFiscais); }
            set { SetProperty(() => CuponsFiscais, value); }
        }

        public IEnumerable<DataHoraValor> CuponsFiscaisEletronicos
        {
            get { return GetProperty(() => CuponsFiscaisEletronicos); }
            set { SetProperty(() => CuponsFiscaisEletronicos, value); }
        }

        public IEnumerable<DataHoraValor> NotasFiscaisConsumidorEletronica
        {
            get { return GetProperty(() => NotasFiscaisConsumidorEletronica); }
            set { SetProperty(() => NotasFiscaisConsumidorEletronica, value); }
        }

        public IEnumerable<DataHoraValor> NotasManuais
        {
            get { return GetProperty(() => NotasManuais); }
            set { SetProperty(() => NotasManuais, value); }
        }

        public IEnumerable<DataHoraValor> Davs
        {
            get { return GetProperty(() => Davs); }
            set { SetProperty(() => Davs, value); }
        }

        public IEnumerable<DataHoraValor> DavsOs
        {
            get { return GetProperty(() => DavsOs); }
            set { SetProperty(() => DavsOs, value); }
        }

        public IEnumerable<DataHoraValor> PreVendas
        {
            get { return GetProperty(() => PreVendas); }
            set { SetProperty(() => PreVendas, value); }
        }

        public IEnumerable<DataHoraValor> RegistrosVenda
        {
            get { return GetProperty(() => RegistrosVenda); }
            set { SetProperty(() => RegistrosVenda, value); }
        }

        #endregion

        /// <summary>
        /// Every property is reassigned on each call, so data from an earlier call does not carry
        /// over. The stored values are deferred LINQ queries, so they run again against
        /// movimentacoes each time they are enumerated.
        /// </summary>
        public override void AtualizarGrafico(IEnumerable<MovimentacaoGraficoDto> movimentacoes)
        {
            // Keeps movements of this type whose Situacao equals 2. Grouping on
            // DataHoraEmissao.Date drops the time of day. For example, two notes issued at 09:00
            // and 17:30 on the same day with totals 100 and 50 become one point at that date's
            // midnight with value 150.
            NotasFiscaisEletronicasSaida = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.NotaFiscalEletronicaSaida && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            NotasFiscaisServico = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.NotaFiscalServico && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            CuponsFiscais = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.CupomFiscal && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            CuponsFiscaisEletronicos = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.CupomFiscalEletronico && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            NotasFiscaisConsumidorEletronica = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            NotasManuais = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.NotaManual && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            RegistrosVenda = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.RegistroVenda && m.Situacao == 2 && m.Situacao != 4).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            // Davs and DavsOs are filtered by type only, so movements in any Situacao are summed.
            Davs = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.Dav).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            DavsOs = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.DavOs).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
            // Pre-sales need Situacao equal to 2 but, unlike the fiscal document series above,
            // have no second condition on Situacao.
            PreVendas = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.PreVenda && m.Situacao == 2).GroupBy(m => m.DataHoraEmissao.Date).Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)));
        }
    }
}
