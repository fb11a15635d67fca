/*
 * Holds the data of one document referenced by an electronic transport document: model, series,
 * number, dates, tax and product totals, weight, access key and origin type. Each value is set by
 * a matching Com method that assigns one property and returns the same instance, so calls can be
 * chained. The full constructor runs every Com method in a fixed order. The other route starts
 * with Criar, fills fields by chaining, then calls Build to get a separate instance through the
 * full constructor. No value is validated anywhere.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using System;

    public class ConhecimentoTransporteEletronicoNfe
    {
        /// <summary>
        /// Reachable only through Criar. It leaves every property at its default: null strings,
        /// zero numbers, DateTime.MinValue dates, false flags and the enum's zero value.
        /// </summary>
        private ConhecimentoTransporteEletronicoNfe()
        {
        }

        /// <summary>
        /// Each argument goes unchanged to its Com method. Those methods are virtual, so a subclass
        /// override runs here, before the subclass's own constructor body has executed.
        /// </summary>
        public ConhecimentoTransporteEletronicoNfe(
            string modelo, 
            string serie, 
            Int64 numero, 
            DateTime dataEmissao, 
            decimal valorBaseCalculoIcms, 
            decimal valorTotalIcms, 
            decimal valorBaseCalculoIcmsSt, 
            decimal valorTotalIcmsSt, 
            decimal valorTotalProdutos,
            decimal valorTotalNota, 
            int cfopPredominante, 
            decimal pesoTotal, 
            string chaveAcesso, 
            DateTime dataPrevistaEntrega, 
            string pinSuframa, 
            TipoDocumentoOriginario tipoDocumentoOriginario, 
            string descricaoOutros, 
            bool isOutros)
        {         
            this.ComModelo(modelo);
            this.ComSerie(serie);
            this.ComNumero(numero);
            this.ComDataEmissao(dataEmissao);
            this.ComValorBaseCalculoIcms(valorBaseCalculoIcms);
            this.ComValorTotalIcms(valorTotalIcms);
            this.ComValorBaseCalculoIcmsSt(valorBaseCalculoIcmsSt);
            this.ComValorTotalIcmsSt(valorTotalIcmsSt);
            this.ComValorTotalProdutos(valorTotalProdutos);
            this.ComValorTotalNota(valorTotalNota);
            this.ComCfopPredominante(cfopPredominante);
            this.ComPesoTotal(pesoTotal);
            this.ComChaveAcesso(chaveAcesso);
            this.ComDataPrevistaEntrega(dataPrevistaEntrega);
            this.ComPinSuframa(pinSuframa);
            this.ComTipoDocumentoOriginario(tipoDocumentoOriginario);
            this.ComDescricaoOutros(descricaoOutros);
            this.ComIsOutros(isOutros);
        }

        #region GetSets

        /// <summary>
        /// The setters are protected, so code outside the class or a subclass can change values
        /// only through the Com methods.
        /// </summary>
        public virtual string Modelo { get; protected set; }

        public virtual string Serie { get; protected set; }

        public virtual long Numero { get; protected set; }

        public virtual DateTime DataEmissao { get; protected set; }

        public virtual decimal ValorBaseCalculoIcms { get; protected set; }

        public virtual decimal ValorTotalIcms { get; protected set; }

        public virtual decimal ValorBaseCalculoIcmsSt { get; protected set; }

        public virtual decimal ValorTotalIcmsSt { get; protected set; }

        public virtual decimal ValorTotalProdutos { get; protected set; }

        public virtual decimal ValorTotalNota { get; protected set; }

        public virtual int CfopPredominante { get; protected set; }

        public virtual decimal PesoTotal { get; protected set; }

        public virtual string ChaveAcesso { get; protected set; }

        public virtual DateTime DataPrevistaEntrega { get; protected set; }

        public virtual string PinSuframa { get; protected set; }

        public virtual TipoDocumentoOriginario TipoDocumentoOriginario { get; protected set; }

        public virtual string DescricaoOutros { get; protected set; }

        /// <summary>
        /// Computed on every read and not stored. Changing Modelo through ComModelo changes the
        /// result at once.
        /// </summary>
        public virtual bool IsNFe
        {
            get
            {
                // Uses exact ordinal string equality: "55" gives true, while " 55", "055" or a
                // null Modelo give false.
                return this.Modelo == "55";
            }
        }

        /// <summary>
        /// Stored independently of TipoDocumentoOriginario and DescricaoOutros. Nothing here keeps
        /// these three consistent with each other.
        /// </summary>
        public virtual bool IsOutros { get; protected set; }

        #endregion GetSets

        #region CriarInstancia

        /// <summary>
        /// Returns an empty instance, the starting point for a chain of Com calls followed by
        /// Build.
        /// </summary>
        public static ConhecimentoTransporteEletronicoNfe Criar()
        {
            return new ConhecimentoTransporteEletronicoNfe();
        }

        #endregion CriarInstancia

        #region Modificar

        /// <summary>
        /// Every Com method follows this pattern: it assigns without any check and returns this. A
        /// chain such as Criar().ComModelo("55").ComSerie("1") therefore modifies one object, which
        /// ends with both values set and IsNFe true.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoNfe ComModelo(string modelo)
        {
            this.Modelo = modelo;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComSerie(string serie)
        {
            this.Serie = serie;
            return this;
        }

        /// <summary>
        /// Int64 and the long type of Numero are the same type, so no conversion takes place.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoNfe ComNumero(Int64 numero)
        {
            this.Numero = numero;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComDataEmissao(DateTime dataEmissao)
        {
            this.DataEmissao = dataEmissao;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComValorBaseCalculoIcms(decimal valorBaseCalculoIcms)
        {
            this.ValorBaseCalculoIcms = valorBaseCalculoIcms;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComValorTotalIcms(decimal valorTotalIcms)
        {
            this.ValorTotalIcms = valorTotalIcms;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComValorBaseCalculoIcmsSt(decimal valorBaseCalculoIcmsSt)
        {
            this.ValorBaseCalculoIcmsSt = valorBaseCalculoIcmsSt;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComValorTotalIcmsSt(decimal valorTotalIcmsSt)
        {
            this.ValorTotalIcmsSt = valorTotalIcmsSt;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComValorTotalProdutos(decimal valorTotalProdutos)
        {
            this.ValorTotalProdutos = valorTotalProdutos;
            return this;
        }

        /// <summary>
        /// ValorTotalNota is not derived from ValorTotalProdutos or the ICMS values. Each total is
        /// stored exactly as given.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoNfe ComValorTotalNota(decimal valorTotalNota)
        {
            this.ValorTotalNota = valorTotalNota;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComCfopPredominante(int cfopPredominante)
        {
            this.CfopPredominante = cfopPredominante;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComPesoTotal(decimal pesoTotal)
        {
            this.PesoTotal = pesoTotal;
            return this;
        }

        /// <summary>
        /// The access key is stored as given. IsNFe does not use it; only Modelo decides that flag.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoNfe ComChaveAcesso(string chaveAcesso)
        {
            this.ChaveAcesso = chaveAcesso;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComDataPrevistaEntrega(DateTime dataPrevistaEntrega)
        {
            this.DataPrevistaEntrega = dataPrevistaEntrega;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComPinSuframa(string pinSuframa)
        {
            this.PinSuframa = pinSuframa;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComTipoDocumentoOriginario(TipoDocumentoOriginario tipoDocumentoOriginario)
        {
            this.TipoDocumentoOriginario = tipoDocumentoOriginario;
            return this;
        }

        public virtual ConhecimentoTransporteEletronicoNfe ComDescricaoOutros(string descricaoOutros)
        {
            this.DescricaoOutros = descricaoOutros;
            return this;
        }

        /// <summary>
        /// Called last by the full constructor, so IsOutros is the final property assigned during
        /// construction.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoNfe ComIsOutros(bool isOutros)
        {
            this.IsOutros = isOutros;
            return this;
        }

        #endregion Modificar

        /// <summary>
        /// Builds a new object by passing every current property to the full constructor, in the
        /// same order as its parameter list. Later Com calls on the source instance do not affect
        /// the returned one. Because the constructor calls the virtual Com methods again, any
        /// override also applies to the copy.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoNfe Build()
        {
            return new ConhecimentoTransporteEletronicoNfe(
                this.Modelo, 
                this.Serie, 
                this.Numero, 
                this.DataEmissao, 
                this.ValorBaseCalculoIcms, 
                this.ValorTotalIcms, 
                this.ValorBaseCalculoIcmsSt, 
                this.ValorTotalIcmsSt, 
                this.ValorTotalProdutos, 
                this.ValorTotalNota, 
                this.CfopPredominante, 
                this.PesoTotal, 
                this.ChaveAcesso, 
                this.DataPrevistaEntrega, 
                this.PinSuframa, 
                this.TipoDocumentoOriginario, 
                this.DescricaoOutros, 
                this.IsOutros);
        }
    }
}
