/*
 * Models one fuel dispensing record read from a concentrator, with nozzle, pump and tank numbers,
 * price, litres, total and start and end totalizer readings. The main constructor re-derives
 * Litros from ValorTotal and PrecoUnitario, then sets EncerranteInicial to EncerranteFinal minus
 * Litros, so a negative start marks a totalizer that rolled over. GerarAbastecimentoViradaMilhao
 * splits such a record into a copied record covering the readings up to the rollover point, and
 * this record rewritten to start at zero. Other constructors derive a follow-on record from a
 * previous one or restore stored values as given.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class Abastecimento : IAbastecimento
    {
        protected Abastecimento() { }

        /// <summary>
        /// EncerranteInicial is never an input here but is derived from EncerranteFinal minus the
        /// adjusted litres, after every value it depends on is assigned.
        /// </summary>
        public Abastecimento(string numeroDoBico, DateTime dataHora, TimeSpan tempoAbastecimento, decimal precoUnitario, decimal litros,
            decimal valorTotal, decimal encerranteFinal, string cliente, string frentista, string numeroDoTanque = "", int numeroDaBomba = 0, string numeroDoSlave = "")
        {
            Id = Guid.NewGuid().ToString();

            NumeroDoBicoNoConcentrador = numeroDoBico;
            DataHora = dataHora;
            DataInclusao = DateTime.Now;
            TempoAbastecimento = tempoAbastecimento;
            PrecoUnitario = precoUnitario;
            Litros = litros;
            ValorTotal = valorTotal;

            EncerranteFinal = encerranteFinal;
            Cliente = cliente;
            Frentista = frentista;

            NumeroDoTanque = numeroDoTanque;
            NumeroDaBomba = numeroDaBomba;
            NumeroDoSlave = numeroDoSlave;

            InseridoNaBase = false;

            AjustarQuantidadeEncerranteInicial();

            // A start between -0.5 and 0 is cleared, so only a gap of half a litre or more sets
            // PossuiViradaMilhao; e.g. final 10.00 with 10.30 litres gives -0.30, which becomes 0.
            if (EncerranteInicial < 0 && EncerranteInicial > -0.5m)
                EncerranteInicial = 0;
        }

        /// <summary>
        /// E.g. EncerranteFinal 20 with Litros 30 gives a start of -10, the case
        /// GerarAbastecimentoViradaMilhao splits.
        /// </summary>
        public bool PossuiViradaMilhao => EncerranteInicial < 0;

        /// <summary>
        /// Litros must be replaced first, because the start reading is computed from it and then
        /// reduced to two decimals.
        /// </summary>
        private void AjustarQuantidadeEncerranteInicial()
        {
            Litros = CalcularQuantidadeParaValorTotal();
            EncerranteInicial = HelperDecimal.TruncarDuasCasasDecimais(EncerranteFinal - Litros);
        }

        /// <summary>
        /// Returns the current Litros unless a search finds a quantity whose product with
        /// PrecoUnitario, cut to two decimals, equals ValorTotal cut to two decimals.
        /// </summary>
        private decimal CalcularQuantidadeParaValorTotal()
        {
            if (PrecoUnitario <= 0 || ValorTotal <= 0)
                return Litros;

            var totalAlvo = HelperDecimal.TruncarValor(ValorTotal, 2);
            if (HelperDecimal.TruncarValor(Litros * PrecoUnitario, 2) == totalAlvo)
                return Litros;

            // Starts at ValorTotal / PrecoUnitario to three decimals and steps up by 0.001 for at
            // most 10 tries, stopping once the product overshoots. Example: price 5.99, total
            // 50.00, Litros 8.34 gives 49.95, no match; start 8.347 gives 49.99, then 8.348 gives
            // 50.00 and is returned.
            var precoTruncado = HelperDecimal.TruncarValor(ValorTotal / PrecoUnitario, 3);
            for (int tentativa = 0; tentativa < 10 && precoTruncado > 0; precoTruncado += 0.001m, tentativa++)
            {
                var total = HelperDecimal.TruncarValor(precoTruncado * PrecoUnitario, 2);
                if (total == totalAlvo)
                    return precoTruncado;

                if (total > totalAlvo)
                    break;
            }

            return Litros;
        }

        /// <summary>
        /// Follow-on record for the same nozzle starting at the source's EncerranteFinal, with a
        /// new Id, zero duration, empty Cliente and Frentista, and DataInclusao equal to dataHora.
        /// </summary>
        public Abastecimento(Abastecimento abastecimento, decimal volume, DateTime dataHora, decimal precoUnitario, bool manual)
        {
            Id = Guid.NewGuid().ToString();

            IdBico = abastecimento.IdBico;
            IdProduto = abastecimento.IdProduto;
            DescricaoProduto = abastecimento.DescricaoProduto;
            NumeroDoBicoNoSoftware = abastecimento.NumeroDoBicoNoSoftware;
            NumeroDoBicoNoConcentrador = abastecimento.NumeroDoBicoNoConcentrador;
            DataHora = dataHora;
            DataInclusao = dataHora;
            TempoAbastecimento = new TimeSpan(0, 0, 0, 0, 0);
            PrecoUnitario = precoUnitario;

            Litros = volume;
            ValorTotal = HelperDecimal.TruncarDuasCasasDecimais(volume * PrecoUnitario);

            EncerranteInicial = abastecimento.EncerranteFinal;
            // The adjustment below may still change Litros and move EncerranteInicial so the two
            // readings match the adjusted litres.
            EncerranteFinal = EncerranteInicial + HelperDecimal.TruncarValor(volume, 2);

            Cliente = string.Empty;
            Frentista = string.Empty;

            NumeroDoTanque = abastecimento.NumeroDoTanque;
            NumeroDaBomba = abastecimento.NumeroDaBomba;
            NumeroDoSlave = abastecimento.NumeroDoSlave;

            InseridoNaBase = false;
            Manual = manual;

            CapacidadeDoTanque = abastecimento.CapacidadeDoTanque;
            CaminhoImpressoraPista = abastecimento.CaminhoImpressoraPista;

            CodigoReferencia = abastecimento.CodigoReferencia;

            ImpressoComprovantePista = abastecimento.ImpressoComprovantePista;
            AjustarQuantidadeEncerranteInicial();
        }

        /// <summary>
        /// Restores stored values exactly, with no adjustment; NumeroDoBicoNoConcentrador is
        /// get-only and so stays null here.
        /// </summary>
        public Abastecimento(string id, string idBico, string idProduto, int numeroDoBicoNoSoftware, decimal litros, decimal encerranteInicial, decimal encerranteFinal, decimal preco, decimal total, int numeroBomba, string numeroTanque)
        {
            Id = id;
            IdBico = idBico;
            IdProduto = idProduto;
            NumeroDoBicoNoSoftware = numeroDoBicoNoSoftware;
            Litros = litros;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            PrecoUnitario = preco;
            ValorTotal = total;
            NumeroDaBomba = numeroBomba;
            NumeroDoTanque = numeroTanque;
        }

        public string Id { get; set; }
        public string IdBico { get; set; }
        public string IdProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public int NumeroDoBicoNoSoftware { get; set; }
        public string NumeroDoBicoNoConcentrador { get; }
        public DateTime DataHora { get; set; }
        public DateTime DataInclusao { get; set; }
        public TimeSpan TempoAbastecimento { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Litros { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal EncerranteInicial { get; set; }
        public decimal EncerranteFinal { get; set; }
        public string Cliente { get; set; }
        public string Frentista { get; set; }
        public string CaminhoImpressoraPista { get; set; }
        public string CodigoReferencia { get; set; }

        public string NumeroDoTanque { get; set; }
        public decimal CapacidadeDoTanque { get; set; }
        public int NumeroDaBomba { get; set; }
        public string NumeroDoSlave { get; set; }
        public bool InseridoNaBase { get; set; }
        public bool Manual { get; set; }

        public bool TemEstoque { get; set; }

        /// <summary>
        /// Only fills a price that is still zero; the total is then recomputed with the rounding
        /// helper instead of the truncating ones used elsewhere.
        /// </summary>
        public void SetarPrecoUnitario(decimal preco)
        {
            if (PrecoUnitario != 0)
                return;

            PrecoUnitario = preco;
            ValorTotal = HelperDecimal.ArredondarParaDuasCasasDecimais(preco * Litros);
        }

        /// <summary>
        /// Equal stock counts as enough: 100 in stock for 100 litres gives true.
        /// </summary>
        public void SetarTemEstoque(decimal quantidadeEstoque)
        {
            TemEstoque = ((quantidadeEstoque - Litros) >= 0);
        }

        /// <summary>
        /// EncerranteFinal minus Litros must lie strictly within 0.1 of EncerranteInicial; e.g.
        /// 1000.00 - 20.00 against 979.95 differs by 0.05 and passes.
        /// </summary>
        [XmlIgnore]
        public bool Valido => ((EncerranteFinal - Litros) - EncerranteInicial) < 0.1m && ((EncerranteFinal - Litros) - EncerranteInicial) > -0.1m;

        /// <summary>
        /// Example: previous end 999990, Litros 30, EncerranteFinal 20 gives a rollover point of
        /// 999990 + 30 - 20 = 1000000, so the new record holds 10 litres from 999990 to 1000000 and
        /// this one keeps 20 litres from 0 to 20.
        /// </summary>
        public IAbastecimento GerarAbastecimentoViradaMilhao(IAbastecimento ultimoAbastecimento)
        {
            decimal ultimoEncerrante = ultimoAbastecimento.EncerranteFinal;
            decimal encerranteMilhao = ultimoEncerrante + Litros - EncerranteFinal;
            decimal quantidadeAbastecimentoMilhao = encerranteMilhao - ultimoEncerrante;

            var abastecimentoMilhao = new Abastecimento(this, quantidadeAbastecimentoMilhao, ultimoEncerrante, encerranteMilhao);

            EncerranteInicial = 0;

            Litros = EncerranteFinal;
            ValorTotal = HelperDecimal.TruncarDuasCasasDecimais(Litros * PrecoUnitario);

            return abastecimentoMilhao;
        }

        /// <summary>
        /// A positive start leaves both readings untouched; otherwise the readings are reset to run
        /// from 0 to Litros.
        /// </summary>
        public void AtualizarEncerrantes()
        {
            if (EncerranteInicial > 0)
                return;

            EncerranteInicial = 0;
            EncerranteFinal = Litros;
        }

        /// <summary>
        /// Zero or negative starts are left as they are, and only a positive start is replaced by
        /// the previous end.
        /// </summary>
        public void AtualizarEncerranteInicial(decimal ultimoEncerranteFinal)
        {
            if (EncerranteInicial <= 0)
                return;

            if (EncerranteInicial == ultimoEncerranteFinal)
                return;

            EncerranteInicial = ultimoEncerranteFinal;
        }

        public string NomeFrentista { get; set; }
        public void PreencherNomeFrensita(string nomeFrentista)
        {
            NomeFrentista = nomeFrentista;
        }

        public bool ImpressoComprovantePista { get; set; }
        public void SetarImpressoComprovantePista()
        {
            ImpressoComprovantePista = true;
        }

        /// <summary>
        /// Dated one second before the source, so it comes first by DataHora and DataInclusao;
        /// unlike the public copy constructor, it keeps Cliente, Frentista, InseridoNaBase and
        /// TemEstoque and runs no adjustment.
        /// </summary>
        private Abastecimento(IAbastecimento abastecimento, decimal volume, decimal encerranteInicial, decimal encerranteFinal)
        {
            Id = Guid.NewGuid().ToString();
            IdBico = abastecimento.IdBico;
            IdProduto = abastecimento.IdProduto;
            DescricaoProduto = abastecimento.DescricaoProduto;
            NumeroDoBicoNoSoftware = abastecimento.NumeroDoBicoNoSoftware;
            NumeroDoBicoNoConcentrador = abastecimento.NumeroDoBicoNoConcentrador;
            DataHora = abastecimento.DataHora.AddSeconds(-1);
            DataInclusao = abastecimento.DataInclusao.AddSeconds(-1);
            TempoAbastecimento = abastecimento.TempoAbastecimento;
            PrecoUnitario = abastecimento.PrecoUnitario;

            Litros = volume;
            ValorTotal = HelperDecimal.TruncarDuasCasasDecimais(volume * abastecimento.PrecoUnitario);

            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;

            Cliente = abastecimento.Cliente;
            Frentista = abastecimento.Frentista;

            NumeroDoTanque = abastecimento.NumeroDoTanque;
            CapacidadeDoTanque = abastecimento.CapacidadeDoTanque;
            NumeroDaBomba = abastecimento.NumeroDaBomba;
            NumeroDoSlave = abastecimento.NumeroDoSlave;
            InseridoNaBase = abastecimento.InseridoNaBase;
            TemEstoque = abastecimento.TemEstoque;

            CaminhoImpressoraPista = abastecimento.CaminhoImpressoraPista;

            CodigoReferencia = abastecimento.CodigoReferencia;

            ImpressoComprovantePista = abastecimento.ImpressoComprovantePista;
        }
    }
}
