/*
 * Describes a delivery record: its control reference, date, responsible person and items, plus a
 * text label for the date. RegistroEntregaDtoNull is its null-object form and is registered
 * through KnownType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(RegistroEntregaDtoNull))]
    public class RegistroEntregaDto
    {
        private string _controleEntregaReferencia = string.Empty;
        public virtual string ControleEntregaReferencia
        {
            get { return _controleEntregaReferencia; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _controleEntregaReferencia = value;
            }
        }

        /// <summary>
        /// Unlike the import declaration's dates, this starts at DateTime.MinValue, the same value
        /// the null object reports.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.MinValue;

        private string _responsavel = string.Empty;
        public virtual string Responsavel
        {
            get { return _responsavel; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _responsavel = value;
            }
        }

        /// <summary>
        /// An empty sequence of the null item type fits here through covariance, giving a non-null
        /// default.
        /// </summary>
        private IEnumerable<ControleEntregaItemDto> _itens = Enumerable.Empty<ControleEntregaItemDtoNull>();
        public virtual IEnumerable<ControleEntregaItemDto> Itens
        {
            get { return _itens; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _itens = value;
            }
        }
        /// <summary>
        /// Not virtual, but it reads Data through the virtual getter, so on RegistroEntregaDtoNull
        /// it formats DateTime.MinValue whatever was assigned.
        /// </summary>
        public string DataToText
        {
            get
            {
                return $"Data da entrega: {HelperDate.FormatarData(Data, FormatoData.DataHora)}";
            }
        }
    }

    /// <summary>
    /// The getter-only overrides leave the base setters in place, but reads return these fixed
    /// values.
    /// </summary>
    public class RegistroEntregaDtoNull : RegistroEntregaDto
    {
        public override string ControleEntregaReferencia => string.Empty;
        public override DateTime Data => DateTime.MinValue;
        public override string Responsavel => string.Empty;
        public override IEnumerable<ControleEntregaItemDto> Itens => Enumerable.Empty<ControleEntregaItemDtoNull>();
    }
}
