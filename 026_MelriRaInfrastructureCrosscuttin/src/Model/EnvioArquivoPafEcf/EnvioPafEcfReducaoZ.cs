/*
 * Carries one Z reduction for the PAF-ECF upload. Its values are set through a fluent chain that
 * starts at Criar, and each Com method assigns one property and returns the same instance. All
 * setters are private, so only those methods change values. Totalizadores is never null: it starts
 * as an empty list and ComTotalizadores replaces null with a new empty one, so callers can
 * enumerate it directly.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf
{
    /// <summary>
    /// The data of one Z reduction that the PAF-ECF sends to the tax authority: the establishment's
    /// IE, the printer (model and fabrication number), its counters, dates, totals and partial
    /// totalizers.
    /// </summary>
    public class EnvioPafEcfReducaoZ
    {
        public string Ie { get; private set; }

        public string Modelo { get; private set; }

        public string NumeroFabricacao { get; private set; }

        public int Coo { get; private set; }

        public int Cro { get; private set; }

        public int Crz { get; private set; }

        public DateTime DataMovimento { get; private set; }

        public DateTime DataHora { get; private set; }

        public decimal GrandeTotal { get; private set; }

        public decimal VendaBruta { get; private set; }

        public IEnumerable<EnvioPafEcfTotalizador> Totalizadores { get; private set; } = new List<EnvioPafEcfTotalizador>();

        /// <summary>
        /// Starts every chain; until the Com methods run, the counters are zero, the dates
        /// DateTime.MinValue and the strings null.
        /// </summary>
        public static EnvioPafEcfReducaoZ Criar() => new EnvioPafEcfReducaoZ();

        public EnvioPafEcfReducaoZ ComIe(string ie) { Ie = ie; return this; }

        public EnvioPafEcfReducaoZ ComModelo(string modelo) { Modelo = modelo; return this; }

        public EnvioPafEcfReducaoZ ComNumeroFabricacao(string numeroFabricacao) { NumeroFabricacao = numeroFabricacao; return this; }

        public EnvioPafEcfReducaoZ ComCoo(int coo) { Coo = coo; return this; }

        public EnvioPafEcfReducaoZ ComCro(int cro) { Cro = cro; return this; }

        public EnvioPafEcfReducaoZ ComCrz(int crz) { Crz = crz; return this; }

        public EnvioPafEcfReducaoZ ComDataMovimento(DateTime dataMovimento) { DataMovimento = dataMovimento; return this; }

        public EnvioPafEcfReducaoZ ComDataHora(DateTime dataHora) { DataHora = dataHora; return this; }

        public EnvioPafEcfReducaoZ ComGrandeTotal(decimal grandeTotal) { GrandeTotal = grandeTotal; return this; }

        public EnvioPafEcfReducaoZ ComVendaBruta(decimal vendaBruta) { VendaBruta = vendaBruta; return this; }

        public EnvioPafEcfReducaoZ ComTotalizadores(IEnumerable<EnvioPafEcfTotalizador> totalizadores)
        {
            // A non-null sequence is stored as given, not copied, so a lazy query is re-run on
            // each enumeration of Totalizadores.
            Totalizadores = totalizadores ?? new List<EnvioPafEcfTotalizador>();
            return this;
        }
    }
}
