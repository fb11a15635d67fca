/*
 * Models an MDC record and turns it into one text line. Creation is a fluent chain: Criar returns
 * an empty object, and each ComX call sets one value and returns a full copy made by Build.
 * ObterLinha writes the MDC code followed by this record's own fields in a fixed order. The Mdt
 * children held in Mdt are not part of that line, so whoever walks the collection must render
 * them.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.MovimentosDiariosCombustivel
{
    public class Mdc: IRegistro
    {
        #region Construtores      
        /// <summary>
        /// Empty instance used only as the starting point of the builder chain; every property
        /// keeps its default until a ComX call sets it.
        /// </summary>
        private Mdc()
        { }

        private Mdc(string estabelecimento, DateTime datamovimento, int codigoproduto, decimal valorunitario, IEnumerable<Mdt>mdt)
        {
            Estabelecimento = estabelecimento;
            DataMovimento = datamovimento;
            CodigoProduto = codigoproduto;
            ValorUnitario = valorunitario;
            Mdt = mdt;
        }
        #endregion

        #region Propriedades

        public string Tipo { get { return "MDC"; } }
        public string Estabelecimento { get; protected set; }
        public DateTime DataMovimento { get; protected set; }
        public int CodigoProduto { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        public IEnumerable<Mdt>Mdt { get; protected set; }
        #endregion

        #region Métodos

        /// <summary>
        /// The concatenation order and the widths passed to Formatos fix the column layout, so
        /// reordering these terms changes the output format.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                Formatos.FormatarData(DataMovimento) +
                Formatos.FormatarInteiro(CodigoProduto) +
                Formatos.FormatarNumerico(ValorUnitario, 2);
        }

        #endregion

        #region Implementação Builder

        public static Mdc Criar()
        {
            return new Mdc();
        }

        /// <summary>
        /// Copies every settable property into a new instance. A property added later must also be
        /// passed here, or the returned copy falls back to its default.
        /// </summary>
        protected Mdc Build()
        {
            return new Mdc(Estabelecimento, DataMovimento, CodigoProduto, ValorUnitario, Mdt);
        }

        /// <summary>
        /// Like every ComX method, this changes the current object and then returns a copy, so the
        /// receiver keeps the change too. After a = Criar() and b = a.ComEstabelecimento(x), both a
        /// and b hold x, but later calls on b no longer reach a.
        /// </summary>
        public Mdc ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;

            return Build();
        }

        public Mdc ComDataMovimento(DateTime datamovimento)
        {
            DataMovimento = datamovimento;

            return Build();
        }

        public Mdc ComCodigoProduto(int codigoproduto)
        {
            CodigoProduto = codigoproduto;

            return Build();
        }

        public Mdc ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;

            return Build();
        }

        /// <summary>
        /// Only the reference to the sequence is stored, and Build passes that same reference on,
        /// so every copy shares one Mdt collection.
        /// </summary>
        public Mdc ComMdt(IEnumerable<Mdt>mdt)
        {
            Mdt = mdt;

            return Build();
        }
        #endregion
    }
}
