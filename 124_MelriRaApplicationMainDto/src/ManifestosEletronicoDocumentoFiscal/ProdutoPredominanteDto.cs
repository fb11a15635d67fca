/*
 * Describes the predominant product of a load: cargo type, description, EAN, NCM and a load-lot
 * object. Every string and object property starts non-null and rejects null in its setter, so
 * reads never return null. The members are virtual so that ProdutoPredominanteDtoNull can replace
 * them with fixed empty values.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept a ProdutoPredominanteDtoNull instance where a
    /// ProdutoPredominanteDto is declared; without it, serializing the null subclass fails.
    /// </summary>
    [KnownType(typeof(ProdutoPredominanteDtoNull))]
    public class ProdutoPredominanteDto
    {
        /// <summary>
        /// The cargo type is set explicitly to ProdutosPerigosos instead of being left at the
        /// enum's zero value.
        /// </summary>
        public virtual TipoCargaEnum TipoCarga { get; set; } = TipoCargaEnum.ProdutosPerigosos;

        /// <summary>
        /// Each string backing field starts as string.Empty, and its setter throws
        /// ArgumentNullException on null, so the value is always a string, possibly empty.
        /// </summary>
        private string descricaoField = string.Empty;
        public virtual string Descricao
        {
            get
            {
                return descricaoField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                descricaoField = value;
            }
        }

        private string eanField = string.Empty;
        public virtual string Ean
        {
            get
            {
                return eanField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                eanField = value;
            }
        }

        private string ncmField = string.Empty;
        public virtual string Ncm
        {
            get
            {
                return ncmField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                ncmField = value;
            }
        }

        /// <summary>
        /// Starts as a CargaLotacaoDtoNull instance, so CargaLotacao.Something never hits a null
        /// reference even when no load lot was assigned.
        /// </summary>
        private CargaLotacaoDto cargaLotacaoField = new CargaLotacaoDtoNull();
        public virtual CargaLotacaoDto CargaLotacao
        {
            get
            {
                return cargaLotacaoField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                cargaLotacaoField = value;
            }
        }
    }
}
