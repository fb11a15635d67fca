/*
 * Builds the IIV record line for one product in inventory: quantity, unit, unit value, inventory
 * reason, ICMS rate and income-tax value, plus a pair of tax situation codes. A private flag
 * decides which pair reaches the line. With Simples Nacional set, the CSOSN pair is filled and the
 * CST pair is empty; otherwise it is the reverse. The ICMS base and value are not stored but
 * computed from quantity, unit value and rate each time they are read. As in the other records,
 * each ComXxx sets its value on the current instance and returns a new copy from Build.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    using System;
    using Helper;
    using Interfaces;
    using Types;

    public class Iiv : IRegistro
    {
        /// <summary>
        /// The four codes are kept as integers and turned into text only by the getters below,
        /// after the Simples Nacional flag is checked. Build copies all five of these fields.
        /// </summary>
        private int _csta;
        private int _cstb;
        private int _codigoSituacaoTributariaCsosn;
        private int _csosn;
        private bool _simplesNacional;

        #region Builder

        private Iiv() { }
        private Iiv(
            int csta,
            int cstb,
            int codigoSituacaoTributariaCsosn,
            int csosn,
            bool simplesNacional,
            string estabelecimento,
            DateTime data,
            int produto, 
            decimal quantidade,
            string unidadeMedida, 
            decimal valorUnitario, 
            string motivoInventario, 
            decimal aliquotaIcms,
            decimal valorImpostoRenda)
        {
            _csta = csta;
            _cstb = cstb;
            _codigoSituacaoTributariaCsosn = codigoSituacaoTributariaCsosn;
            _csosn = csosn;
            _simplesNacional = simplesNacional;
            Estabelecimento = estabelecimento;
            Data = data;
            Produto = produto;
            Quantidade = quantidade;
            UnidadeMedida = unidadeMedida;
            ValorUnitario = valorUnitario;
            MotivoInventario = motivoInventario;
            AliquotaIcms = aliquotaIcms;
            ValorImpostoRenda = valorImpostoRenda;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "IIV"; } }
        public string Estabelecimento { get; protected set; }
        public DateTime Data { get; protected set; }
        public int Produto { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public string UnidadeMedida { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        public string MotivoInventario { get; protected set; }
        /// <summary>
        /// Csta is written as plain digits, while Cstb goes through ToStringLeftZero(2). Both
        /// become empty strings when _simplesNacional is true, so any values set through ComCsta or
        /// ComCstb are then ignored.
        /// </summary>
        public string Csta { get { return _simplesNacional ? string.Empty : _csta.ToString(); } }
        public string Cstb { get { return _simplesNacional ? string.Empty : _cstb.ToStringLeftZero(2); } }
        /// <summary>
        /// Computed on every read. For example, ValorUnitario 2.50 and Quantidade 4 give 10.00.
        /// </summary>
        public decimal BaseCalculoIcms { get { return ValorUnitario * Quantidade; } }
        public decimal AliquotaIcms { get; protected set; }
        /// <summary>
        /// The rate multiplies the base directly, with no division by 100. With a base of 10.00, an
        /// AliquotaIcms of 0.18 gives 1.80 while 18 gives 180.00, so the scale of the rate passed
        /// to ComAliquotaIcms decides the result.
        /// </summary>
        public decimal ValorIcms { get { return BaseCalculoIcms * AliquotaIcms; } }
        public decimal ValorImpostoRenda { get; protected set; }
        /// <summary>
        /// The mirror of Csta and Cstb: these are filled only when _simplesNacional is true, and
        /// Csosn goes through ToStringLeftZero(3).
        /// </summary>
        public string CodigoSituacaoTributariaCsosn { get { return _simplesNacional ? _codigoSituacaoTributariaCsosn.ToString() : string.Empty; } }
        public string Csosn { get { return _simplesNacional ? _csosn.ToStringLeftZero(3) : string.Empty; } }

        #endregion

        /// <summary>
        /// The code pair that does not apply to the current regime is still written, as an empty
        /// string handed to FormatarAlfanumerico with its size.
        /// </summary>
        public string ObterLinha()
        {
            return (Tipo
                    + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
                   + Formatos.FormatarData(Data)
                   + Formatos.FormatarInteiro(Produto)
                   + Formatos.FormatarNumerico(Quantidade, 2)
                   + Formatos.FormatarAlfanumerico(UnidadeMedida, 6)
                   + Formatos.FormatarNumerico(ValorUnitario, 2)
                   + Formatos.FormatarAlfanumerico(MotivoInventario, 2)
                   + Formatos.FormatarAlfanumerico(Csta, 1)
                   + Formatos.FormatarAlfanumerico(Cstb, 2)
                   + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
                   + Formatos.FormatarNumerico(AliquotaIcms, 2)
                   + Formatos.FormatarNumerico(ValorIcms, 2)
                   + Formatos.FormatarNumerico(ValorImpostoRenda, 2)
                   + Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)
                   + Formatos.FormatarAlfanumerico(Csosn, 3));
        }

        public static Iiv Criar()
        {
            return new Iiv();
        }

        protected Iiv Build()
        {
            return new Iiv(
                _csta,
                _cstb,
                _codigoSituacaoTributariaCsosn, 
                _csosn,
                _simplesNacional,
                Estabelecimento,
                Data,
                Produto,
                Quantidade,
                UnidadeMedida,
                ValorUnitario,
                MotivoInventario,
                AliquotaIcms,
                ValorImpostoRenda);
        }

        public Iiv ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Iiv ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Iiv ComProduto(int produto)
        {
            Produto = produto;
            return Build();
        }

        public Iiv ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Iiv ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }

        public Iiv ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public Iiv ComMotivoInventario(MotivoInventario motivoinventario)
        {
            // The enum's numeric value becomes text here through ToStringLeftZero(2), so
            // renumbering the enum changes what is written to the line.
            MotivoInventario = ((int)motivoinventario).ToStringLeftZero(2);
            return Build();
        }

        public Iiv ComCsta(int csta)
        {
            _csta = csta;
            return Build();
        }

        public Iiv ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }
        
        public Iiv ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Iiv ComValorImpostoRenda(decimal valorimpostorenda)
        {
            ValorImpostoRenda = valorimpostorenda;
            return Build();
        }
        public Iiv ComCodigoSituacaoTributariaCsosn(int codigosituacaotributariacsosn)
        {
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            return Build();
        }

        public Iiv ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        /// <summary>
        /// The flag is read only when the line is produced, so it can be set before or after the
        /// codes in the chain.
        /// </summary>
        public Iiv ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }
    }
}
