/*
 * Models an MDT record held in the Mdt collection of an Mdc. It carries CodigoTanque, eight
 * decimal volume and stock fields, and a nested Vdt collection. Criar returns an empty object, and
 * each ComX call assigns on the current instance and returns a full copy from Build. ObterLinha
 * writes the MDT code, the tank code and the eight decimals in a fixed order. The Vdt children are
 * not part of the line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.MovimentosDiariosCombustivel
{
    public class Mdt: IRegistro
    {
        #region Construtores

        private Mdt()
        { }

        /// <summary>
        /// Parameters are positional and eight of them are decimals, so swapping two of them in
        /// Build still compiles but moves values into the wrong fields.
        /// </summary>
        private Mdt(int codigotanque, decimal estoqueinicial, decimal volumerecebido, decimal volumedisponivel, decimal volumesaidas,
            decimal estoqueescritural, decimal valorperda, decimal valorganho, decimal estoquefechamento, IEnumerable<Vdt>vdt)
        {
            CodigoTanque = codigotanque;
            EstoqueInicial = estoqueinicial;
            VolumeRecebido = volumerecebido;
            VolumeDisponivel = volumedisponivel;
            VolumeSaidas = volumesaidas;
            EstoqueEscritural = estoqueescritural;
            ValorPerda = valorperda;
            ValorGanho = valorganho;
            EstoqueFechamento = estoquefechamento;
            Vdt = vdt;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "MDT"; } }
        public int CodigoTanque { get; protected set; }
        public decimal EstoqueInicial { get; protected set; }
        public decimal VolumeRecebido { get; protected set; }
        /// <summary>
        /// VolumeDisponivel, EstoqueEscritural, ValorPerda, ValorGanho and EstoqueFechamento are
        /// stored exactly as supplied. Nothing here derives them from the other volumes or checks
        /// that they agree, so the caller must pass consistent figures.
        /// </summary>
        public decimal VolumeDisponivel { get; protected set; }
        public decimal VolumeSaidas { get; protected set; }
        public decimal EstoqueEscritural { get; protected set; }
        public decimal ValorPerda { get; protected set; }
        public decimal ValorGanho { get; protected set; }
        public decimal EstoqueFechamento { get; protected set; }
        public IEnumerable<Vdt> Vdt { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Each decimal goes through FormatarNumerico with 2 as the second argument, one segment
        /// per field after the MDT code. The order of these terms fixes the column order of the
        /// line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarInteiro(CodigoTanque) +
                Formatos.FormatarNumerico(EstoqueInicial, 2) +
                Formatos.FormatarNumerico(VolumeRecebido, 2) +
                Formatos.FormatarNumerico(VolumeDisponivel, 2) +
                Formatos.FormatarNumerico(VolumeSaidas, 2) +
                Formatos.FormatarNumerico(EstoqueEscritural, 2) +
                Formatos.FormatarNumerico(ValorPerda, 2) +
                Formatos.FormatarNumerico(ValorGanho, 2) +
                Formatos.FormatarNumerico(EstoqueFechamento, 2);
        }

        #endregion

        #region Implementação Builder
        public static Mdt Criar()
        {
            return new Mdt();
        }

        /// <summary>
        /// Rebuilds from all ten settable properties. Any property left out here would revert to
        /// its default in the returned copy, and the argument order must match the private
        /// constructor.
        /// </summary>
        protected Mdt Build() 
        {
            return new Mdt(CodigoTanque, EstoqueInicial, VolumeRecebido, VolumeDisponivel, VolumeSaidas, EstoqueEscritural,
                ValorPerda, ValorGanho, EstoqueFechamento, Vdt);
        }

        /// <summary>
        /// Assigns on the current object and then returns a copy, so the receiver also holds the
        /// new tank code; later calls on the copy no longer affect the receiver.
        /// </summary>
        public Mdt ComCodigoTanque(int codigotanque)
        {
            CodigoTanque = codigotanque;

            return Build();
        }

        public Mdt ComEstoqueInicial(decimal estoqueinicial)
        {
            EstoqueInicial = estoqueinicial;

            return Build();
        }

        public Mdt ComVolumeRecebido(decimal volumerecebido)
        {
            VolumeRecebido = volumerecebido;

            return Build();
        }

        public Mdt ComVolumeDisponivel(decimal volumedisponivel)
        {
            VolumeDisponivel = volumedisponivel;

            return Build();
        }

        public Mdt ComVolumeSaidas(decimal volumesaidas)
        {
            VolumeSaidas = volumesaidas;

            return Build();
        }

        public Mdt ComEstoqueEscritural(decimal estoqueescritural)
        {
            EstoqueEscritural = estoqueescritural;

            return Build();
        }

        public Mdt ComValorPerda(decimal valorperda)
        {
            ValorPerda = valorperda;

            return Build();
        }

        public Mdt ComValorGanho(decimal valorganho)
        {
            ValorGanho = valorganho;

            return Build();
        }

        public Mdt ComEstoqueFechamento(decimal estoquefechamento)
        {
            EstoqueFechamento = estoquefechamento;

            return Build();
        }

        /// <summary>
        /// Stores only the reference to the sequence, so the Mdt returned here and every later copy
        /// share the same Vdt collection.
        /// </summary>
        public Mdt ComVdt(IEnumerable<Vdt>vdt)
        {
            Vdt = vdt;

            return Build();
        }
        #endregion
    }
}
