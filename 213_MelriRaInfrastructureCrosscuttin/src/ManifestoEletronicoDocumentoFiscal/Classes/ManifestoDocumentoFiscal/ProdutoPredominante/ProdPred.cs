/*
 * Models the predominant product of the manifest: ProdPred carries the cargo type, description,
 * EAN, NCM and an optional InfLotacao, which in turn pairs a loading location and an unloading
 * location. Both classes use the same fluent style, where each Com method sets one property on the
 * current instance and returns a copy built by Build, so the original and the copy hold the same
 * values and the same nested object references.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante
{
    /// <summary>
    /// Groups the loading and unloading location objects nested under infLotacao; either one stays
    /// null, and is then left out of the XML, when its Com method is never called.
    /// </summary>
    public class InfLotacao
    {

        private InfLotacao()
        {

        }

        private InfLotacao(InfLocalCarrega inflocalcarrega, InfLocalDescarrega inflocaldescarrega)
        {
            InfLocalCarrega = inflocalcarrega;
            InfLocalDescarrega = inflocaldescarrega;
        }

        [XmlElement(ElementName = "infLocalCarrega")]
        public InfLocalCarrega InfLocalCarrega { get; set; }
        [XmlElement(ElementName = "infLocalDescarrega")]
        public InfLocalDescarrega InfLocalDescarrega { get; set; }


        protected InfLotacao Build()
        {
            return new InfLotacao(
                InfLocalCarrega,
                InfLocalDescarrega
                );
        }

        public static InfLotacao Criar() => new InfLotacao();

        public InfLotacao ComInfLocalCarrega(InfLocalCarrega inflocalcarrega) => new Func<InfLotacao>(() =>
        {
            InfLocalCarrega = inflocalcarrega;
            return Build();
        })();

        public InfLotacao ComInfLocalDescarrega(InfLocalDescarrega inflocaldescarrega) => new Func<InfLotacao>(() =>
        {
            InfLocalDescarrega = inflocaldescarrega;
            return Build();
        })();
    } //InfLotacao

    public class ProdPred
    {

        private ProdPred()
        {

        }

        private ProdPred(
            int tipocargacodigo,
            string descricao,
            string ean,
            string ncm,
            InfLotacao infLotacao
            )
        {
            TipoCargaCodigo = tipocargacodigo;
            Descricao = descricao;
            Ean = ean;
            Ncm = ncm;
            this.InfLotacao = infLotacao;
        }

        /// <summary>
        /// Ignored by the serializer; the numeric code reaches XML only through TipoCarga.
        /// </summary>
        [XmlIgnore]
        public int TipoCargaCodigo { get; set; }
        [XmlElement(ElementName = "tpCarga")]
        public string TipoCarga
        {
            // Always written with at least two digits, even when unset: 0 becomes "00" and 5
            // becomes "05", unlike tpValePed in Disp, which is omitted at 0.
            get => TipoCargaCodigo.ToString("00");
            // Reading uses Convert.ToInt32, so "05" gives 5 and a null string gives 0.
            set => TipoCargaCodigo = Convert.ToInt32(value);
        }
        [XmlElement(ElementName = "xProd")]
        public string Descricao { get; set; }
        [XmlElement(ElementName = "cEAN")]
        public string Ean { get; set; }
        [XmlElement(ElementName = "NCM")]
        public string Ncm { get; set; }
        [XmlElement(ElementName = "infLotacao")]
        public InfLotacao InfLotacao { get; set; }


        protected ProdPred Build()
        {
            return new ProdPred(
                TipoCargaCodigo,
                Descricao,
                Ean,
                Ncm,
                InfLotacao
                );
        }

        public static ProdPred Criar() => new ProdPred();

        public ProdPred ComTipoCargaCodigo(int tipocargacodigo) => new Func<ProdPred>(() =>
        {
            TipoCargaCodigo = tipocargacodigo;
            return Build();
        })();

        public ProdPred ComDescricao(string descricao) => new Func<ProdPred>(() =>
        {
            Descricao = HelperString.LimparEspacos(descricao);
            return Build();
        })();

        public ProdPred ComEan(string ean) => new Func<ProdPred>(() =>
        {
            Ean = HelperString.LimparEspacos(ean);
            return Build();
        })();

        public ProdPred ComNcm(string ncm) => new Func<ProdPred>(() =>
        {
            Ncm = HelperString.LimparEspacos(ncm);
            return Build();
        })();

        public ProdPred ComInfLotacao(InfLotacao infLotacao) => new Func<ProdPred>(() =>
        {
            InfLotacao = infLotacao;
            return Build();
        })();
    } //ProdPred
}
