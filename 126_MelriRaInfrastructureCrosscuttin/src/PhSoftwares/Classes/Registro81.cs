/*
 * Models the closing figures of one tank and renders them as a fixed-width line, with the
 * nozzle-level Registro82 children carried alongside. Like the sibling records, it is built by
 * chaining from Criar. Each Com method sets a property on the receiver and returns a new copy
 * produced by Build. Unlike Registro80, the loss and gain figures here are held as text rather
 * than numbers.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Fechamento dos tanques.
    /// </summary>
    public class Registro81 : IRegistro
    {
        #region Construtores
        private Registro81()
        { }
        /// <summary>
        /// ValorPerda and ValorGanho arrive as strings, so they keep exactly the text the caller
        /// passes.
        /// </summary>
        private Registro81(
            int numerotanque,
            decimal estoqueiniciodia,
            decimal volumerecebido,
            decimal volumedisponivel,
            decimal volumesaidas,
            decimal estoqueescritural,
            string valorperda,
            string valorganho,
            decimal estoquefechamento,
            IEnumerable<Registro82> registros82)
        {
            this.NumeroTanque = numerotanque;
            this.EstoqueInicioDia = estoqueiniciodia;
            this.VolumeRecebido = volumerecebido;
            this.VolumeDisponivel = volumedisponivel;
            this.VolumeSaidas = volumesaidas;
            this.EstoqueEscritural = estoqueescritural;
            this.ValorPerda = valorperda;
            this.ValorGanho = valorganho;
            this.EstoqueFechamento = estoquefechamento;
            this.Registros82 = registros82;
        }

        #endregion
        
        #region Propriedades
        public string Tipo { get { return "81"; } }
        public int NumeroTanque { get; protected set; }
        public decimal EstoqueInicioDia { get; protected set; }
        public decimal VolumeRecebido { get; protected set; }
        public decimal VolumeDisponivel { get; protected set; }
        public decimal VolumeSaidas { get; protected set; }
        public decimal EstoqueEscritural { get; protected set; }
        /// <summary>
        /// Because this is text, ObterLinha sends it through the alphanumeric formatter with width
        /// 12 instead of the numeric formatter used for the other quantities. The caller therefore
        /// controls its digits, sign and decimal places.
        /// </summary>
        public string ValorPerda { get; protected set; }
        public string ValorGanho { get; protected set; }
        public decimal EstoqueFechamento { get; protected set; }
        public IEnumerable<Registro82> Registros82 { get; protected set; }
        #endregion

        #region Métodos
        public static Registro81 Criar()
        {
            return new Registro81();
        }
        /// <summary>
        /// Snapshots all nine values and the Registros82 reference into a new object, and the new
        /// copy shares that same collection instance.
        /// </summary>
        protected Registro81 Build()
        {
            return new Registro81(
                this.NumeroTanque,
                this.EstoqueInicioDia,
                this.VolumeRecebido,
                this.VolumeDisponivel,
                this.VolumeSaidas,
                this.EstoqueEscritural,
                this.ValorPerda,
                this.ValorGanho,
                this.EstoqueFechamento,
                this.Registros82);
        }
        public Registro81 ComNumeroTanque(int numerotanque)
        {
            this.NumeroTanque = numerotanque;
            return Build();
        }
        public Registro81 ComEstoqueInicioDia(decimal estoqueiniciodia)
        {
            this.EstoqueInicioDia = estoqueiniciodia;
            return Build();
        }
        public Registro81 ComVolumeRecebido(decimal volumerecebido)
        {
            this.VolumeRecebido = volumerecebido;
            return Build();
        }
        public Registro81 ComVolumeDisponivel(decimal volumedisponivel)
        {
            this.VolumeDisponivel = volumedisponivel;
            return Build();
        }
        public Registro81 ComVolumeSaidas(decimal volumesaidas)
        {
            this.VolumeSaidas = volumesaidas;
            return Build();
        }
        public Registro81 ComEstoqueEscritural(decimal estoqueescritural)
        {
            this.EstoqueEscritural = estoqueescritural;
            return Build();
        }
        /// <summary>
        /// The string is stored unchanged, so a figure such as 1.5 must already be turned into the
        /// text wanted in the file before this call.
        /// </summary>
        public Registro81 ComValorPerda(string valorperda)
        {
            this.ValorPerda = valorperda;
            return Build();
        }
        public Registro81 ComValorGanho(string valorganho)
        {
            this.ValorGanho = valorganho;
            return Build();
        }
        public Registro81 ComEstoqueFechamento(decimal estoquefechamento)
        {
            this.EstoqueFechamento = estoquefechamento;
            return Build();
        }
        public Registro81 ComRegistros82(IEnumerable<Registro82> registros82)
        {
            this.Registros82 = registros82;
            return Build();
        }

        /// <summary>
        /// Writes only this tank's own fields, and the Registros82 entries are not included. The
        /// widths are 2 for the type, 10 for the tank, five quantities at 12, loss and gain at 12
        /// each, closing stock at 12 and 148 blanks: 2+10+60+24+12+148 = 256.
        /// </summary>
        public string ObterLinha()
        {
            var linha = string.Empty;
            linha += this.Tipo;
            // Uses the overload taking a value and a single width of 10, with no decimal-place
            // argument, since the tank number is an int.
            linha += Formatos.FormatarNumerico(this.NumeroTanque, 10);
            linha += Formatos.FormatarNumerico(this.EstoqueInicioDia, 3, 12);
            linha += Formatos.FormatarNumerico(this.VolumeRecebido, 3, 12);
            linha += Formatos.FormatarNumerico(this.VolumeDisponivel, 3, 12);
            linha += Formatos.FormatarNumerico(this.VolumeSaidas, 3, 12);
            linha += Formatos.FormatarNumerico(this.EstoqueEscritural, 3, 12);
            linha += Formatos.FormatarAlfanumerico(this.ValorPerda, 12);
            linha += Formatos.FormatarAlfanumerico(this.ValorGanho, 12);
            linha += Formatos.FormatarNumerico(this.EstoqueFechamento, 3, 12);
            linha += Formatos.FormatarAlfanumerico("", 148);
            return linha;
        }

        #endregion

    }
}
