/*
 * Models the daily closing of a product's stock movement and renders it as one fixed-width line.
 * Values are gathered through a chain that starts at Criar. Each Com method writes one property on
 * the current object and returns a fresh instance from Build carrying every value, so both the
 * receiver and the returned object end up holding it. The tank-level Registro81 children travel in
 * Registros81, but ObterLinha writes only this record's own fields.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Fechamento balanço da movimentação.
    /// </summary>
    public class Registro80 : IRegistro
    {
        #region Construtores
        /// <summary>
        /// Both constructors are private, so outside code gets instances only through Criar and the
        /// Com chain.
        /// </summary>
        private Registro80()
        { }
        /// <summary>
        /// Copies every argument as given with no checks, so a null product code or a null
        /// collection is stored unchanged.
        /// </summary>
        private Registro80(
            string codigoproduto,
            DateTime datafechamentomovimentacao,
            decimal estoqueiniciodia,
            decimal volumerecebidodia,
            decimal volumedisponivel,
            decimal volumesaidas,
            decimal estoqueescritural,
            decimal valorperda,
            decimal valorganho,
            decimal estoquefechamento,
            IEnumerable<Registro81> registros81)
        {
            this.CodigoProduto = codigoproduto;
            this.DataFechamentoMovimentacao = datafechamentomovimentacao;
            this.EstoqueInicioDia = estoqueiniciodia;
            this.VolumeRecebidoDia = volumerecebidodia;
            this.VolumeDisponivel = volumedisponivel;
            this.VolumeSaidas = volumesaidas;
            this.EstoqueEscritural = estoqueescritural;
            this.ValorPerda = valorperda;
            this.ValorGanho = valorganho;
            this.EstoqueFechamento = estoquefechamento;
            this.Registros81 = registros81;
        }

        #endregion
        
        #region Propriedades
        public string Tipo { get { return "80"; } }
        public string CodigoProduto { get; protected set; }
        public DateTime DataFechamentoMovimentacao { get; protected set; }
        public decimal EstoqueInicioDia { get; protected set; }
        public decimal VolumeRecebidoDia { get; protected set; }
        public decimal VolumeDisponivel { get; protected set; }
        public decimal VolumeSaidas { get; protected set; }
        public decimal EstoqueEscritural { get; protected set; }
        public decimal ValorPerda { get; protected set; }
        public decimal ValorGanho { get; protected set; }
        public decimal EstoqueFechamento { get; protected set; }
        /// <summary>
        /// Build passes this same reference on, so every copy produced along a chain shares one
        /// collection instance rather than a duplicate.
        /// </summary>
        public IEnumerable<Registro81> Registros81 { get; protected set; }
        #endregion

        #region Métodos
        public static Registro80 Criar()
        {
            return new Registro80();
        }
        /// <summary>
        /// Runs at the end of every Com method to snapshot all ten values plus the child collection
        /// into a new object. A property added to the class must also be passed here and to the
        /// constructor, or it is lost on the next Com call.
        /// </summary>
        protected Registro80 Build()
        {
            return new Registro80(
                this.CodigoProduto,
                this.DataFechamentoMovimentacao,
                this.EstoqueInicioDia,
                this.VolumeRecebidoDia,
                this.VolumeDisponivel,
                this.VolumeSaidas,
                this.EstoqueEscritural,
                this.ValorPerda,
                this.ValorGanho,
                this.EstoqueFechamento,
                this.Registros81);
        }
        public Registro80 ComCodigoProduto(string codigoproduto)
        {
            this.CodigoProduto = codigoproduto;
            return Build();
        }
        /// <summary>
        /// If this is never called, the default DateTime is copied by Build and still handed to the
        /// date formatter in ObterLinha.
        /// </summary>
        public Registro80 ComDataFechamentoMovimentacao(DateTime datafechamentomovimentacao)
        {
            this.DataFechamentoMovimentacao = datafechamentomovimentacao;
            return Build();
        }
        public Registro80 ComEstoqueInicioDia(decimal estoqueiniciodia)
        {
            this.EstoqueInicioDia = estoqueiniciodia;
            return Build();
        }
        public Registro80 ComVolumeRecebidoDia(decimal volumerecebidodia)
        {
            this.VolumeRecebidoDia = volumerecebidodia;
            return Build();
        }
        public Registro80 ComVolumeDisponivel(decimal volumedisponivel)
        {
            this.VolumeDisponivel = volumedisponivel;
            return Build();
        }
        public Registro80 ComVolumeSaidas(decimal volumesaidas)
        {
            this.VolumeSaidas = volumesaidas;
            return Build();
        }
        public Registro80 ComEstoqueEscritural(decimal estoqueescritural)
        {
            this.EstoqueEscritural = estoqueescritural;
            return Build();
        }
        public Registro80 ComValorPerda(decimal valorperda)
        {
            this.ValorPerda = valorperda;
            return Build();
        }
        public Registro80 ComValorGanho(decimal valorganho)
        {
            this.ValorGanho = valorganho;
            return Build();
        }
        public Registro80 ComEstoqueFechamento(decimal estoquefechamento)
        {
            this.EstoqueFechamento = estoquefechamento;
            return Build();
        }
        /// <summary>
        /// The collection is stored by reference, and later changes to it are seen by every copy in
        /// the chain.
        /// </summary>
        public Registro80 ComRegistros81(IEnumerable<Registro81> registros81)
        {
            this.Registros81 = registros81;
            return Build();
        }
        public string ObterLinha()
        {
            // Field order is the type code, the 14-position product code, the DDMMAAAA date, then
            // the eight quantities with arguments 3 and 12, then the blank filler. Counting the
            // type as 2 and the date as 8, the widths give 2+14+8+8×12+136 = 256, so widening one
            // field needs the filler reduced by the same amount.
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarAlfanumerico(this.CodigoProduto, 14);
            linha += Formatos.FormatarDataDDMMAAAA(this.DataFechamentoMovimentacao);
            linha += Formatos.FormatarNumerico(this.EstoqueInicioDia, 3, 12);
            linha += Formatos.FormatarNumerico(this.VolumeRecebidoDia, 3, 12);
            linha += Formatos.FormatarNumerico(this.VolumeDisponivel, 3, 12);
            linha += Formatos.FormatarNumerico(this.VolumeSaidas, 3, 12);
            linha += Formatos.FormatarNumerico(this.EstoqueEscritural, 3, 12);
            linha += Formatos.FormatarNumerico(this.ValorPerda, 3, 12);
            linha += Formatos.FormatarNumerico(this.ValorGanho, 3, 12);
            linha += Formatos.FormatarNumerico(this.EstoqueFechamento, 3, 12);
            linha += Formatos.FormatarAlfanumerico("", 136);
            return linha;
        }

        #endregion

    }
}
