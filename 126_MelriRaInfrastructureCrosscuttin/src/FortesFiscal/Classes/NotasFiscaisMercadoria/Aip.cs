/*
 * Builds the "AIP" record of the fiscal export as one text line. The line is the record type
 * followed by each field passed through a Formatos routine with the width or precision argument
 * shown. An instance comes from Criar and is filled by chained Com calls. Each Com call writes its
 * value into the current object and then returns a new Aip holding every field, so the chain's
 * result is the last copy returned.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Aip : IRegistro
    {
        /// <summary>
        /// Kept apart from the public properties so that ItemPedido can turn an empty value into
        /// null when it is read.
        /// </summary>
        private string _itemPedido = null;

        /// <summary>
        /// Only Build calls this; it copies every field, including the raw _itemPedido rather than
        /// the filtered ItemPedido, into a new instance.
        /// </summary>
        private Aip(string numeroadicao, string codigofabricante, decimal valordesconto, string numeropedido, string itempedido, string numerodrawback)
        {
            NumeroAdicao = numeroadicao;
            CodigoFabricante = codigofabricante;
            ValorDesconto = valordesconto;
            NumeroPedido = numeropedido;
            _itemPedido = itempedido;
            NumeroDrawback = numerodrawback;
        }

        private Aip()
        {

        }

        public string Tipo
        {
            get
            {
                return "AIP";
            }
        }

        public string NumeroAdicao { get; protected set; }

        public string CodigoFabricante { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public string NumeroPedido { get; protected set; }

        /// <summary>
        /// Returns null instead of the stored text whenever HelperString.IsNullOrEmpty reports it
        /// empty, so "" and null reach FormatarAlfanumerico in the same way.
        /// </summary>
        public string ItemPedido
        {
            get
            {
                if (!HelperString.IsNullOrEmpty(_itemPedido))
                    return _itemPedido;
                return null;
            }
        }

        public string NumeroDrawback { get; protected set; }

        /// <summary>
        /// The order of the terms is the order of the fields in the line, so moving or removing one
        /// term shifts every field after it.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(NumeroAdicao, 3) +
                   Formatos.FormatarAlfanumerico(CodigoFabricante, 60) +
                   Formatos.FormatarNumerico(ValorDesconto, 2) +
                   Formatos.FormatarAlfanumerico(NumeroPedido, 15) +
                   Formatos.FormatarAlfanumerico(ItemPedido, 6) +
                   Formatos.FormatarAlfanumerico(NumeroDrawback, 11);
        }

        #region Metodos Set

        /// <summary>
        /// Copies the current values into a fresh object; every Com setter ends here.
        /// </summary>
        protected Aip Build()
        {
            return new Aip(NumeroAdicao, CodigoFabricante, ValorDesconto, NumeroPedido, _itemPedido, NumeroDrawback);
        }

        /// <summary>
        /// Both constructors are private, so this is the only way to get a starting instance, with
        /// null strings and a zero discount.
        /// </summary>
        public static Aip Criar()
        {
            return new Aip();
        }

        /// <summary>
        /// Assigns on this instance and then returns a copy from Build; callers should chain on the
        /// returned object.
        /// </summary>
        public Aip ComNumeroAdicao(string numeroadicao)
        {
            NumeroAdicao = numeroadicao;
            return Build();
        }

        public Aip ComCodigoFabricante(string codigofabricante)
        {
            CodigoFabricante = codigofabricante;
            return Build();
        }

        public Aip ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Aip ComNumeroPedido(string numeropedido)
        {
            NumeroPedido = numeropedido;
            return Build();
        }

        public Aip ComItemPedido(string itempedido)
        {
            _itemPedido = itempedido;
            return Build();
        }

        public Aip ComNumeroDrawback(string numerodrawback)
        {
            NumeroDrawback = numerodrawback;
            return Build();
        }

        #endregion Metodos Set
    }
}
