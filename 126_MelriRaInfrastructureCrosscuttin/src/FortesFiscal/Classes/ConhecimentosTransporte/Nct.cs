/*
 * Represents a transport document record tagged NCT and writes it as one pipe-delimited line.
 * Values are set through Criar and the chained Com methods; each updates the current instance and
 * returns a copy carrying every stored field. Especie is not stored: it is worked out from Modelo
 * whenever it is read, so it follows the latest ComModelo.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Nct : IRegistro
    {
        private Nct()
        {
        }

        private Nct(string modelo, string serie, string subserie, string numero, DateTime dataemissao, decimal valortotal, string chaveeletronica)
        {
            Modelo = modelo;
            Serie = serie;
            Subserie = subserie;
            Numero = numero;
            DataEmissao = dataemissao;
            ValorTotal = valortotal;
            ChaveEletronica = chaveeletronica;
        }

        public string Tipo => "NCT";

        public string Modelo { get; protected set; }

        /// <summary>
        /// Read on each access, so Build does not need to pass it along.
        /// </summary>
        public string Especie => HelperEspecies.ObterEspecie(Modelo);

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public string Numero { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public string ChaveEletronica { get; protected set; }

        public string ObterLinha()
        {
            // Fields appear in a fixed order and are cut to the shown widths, e.g. a 12-character
            // number keeps its first 9 characters. A DataEmissao never set stays DateTime.MinValue
            // and comes out as an empty field. Modelo itself is not written; only the Especie
            // derived from it is.
            return $""
                    + $"{Tipo}"
                    + $"{Especie.FormatarAlfanumerico(5)}"
                    + $"{Serie.FormatarAlfanumerico(3)}"
                    + $"{Subserie.FormatarAlfanumerico(3)}"
                    + $"{Numero.FormatarAlfanumerico(9)}"
                    + $"{DataEmissao.FormatarData()}"
                    + $"{ValorTotal.FormatarNumerico()}"
                    + $"{ChaveEletronica.FormatarAlfanumerico(44)}"
                ;
        }

        protected Nct Build()
        {
            // Any new field must be passed here and in the private constructor, or every Com call
            // will drop it from the returned copy.
            return new Nct(Modelo, Serie, Subserie, Numero, DataEmissao, ValorTotal, ChaveEletronica);
        }

        public static Nct Criar()
        {
            return new Nct();
        }

        public Nct ComModelo(string modelo)
        {
            Modelo = modelo;
            return Build();
        }

        public Nct ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Nct ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public Nct ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }

        public Nct ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Nct ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Nct ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }
    }
}
