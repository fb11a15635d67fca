/*
 * Mobile counterpart of EtiquetaConfiguracaoDto, holding the same layout data built from the
 * Mobile page, label and field types plus an EmpresaReferencia string. Reference members start as
 * Null objects or empty collections, and KnownType registers the Null subclass for data-contract
 * serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    [KnownType(typeof(EtiquetaConfiguracaoMobileDtoNull))]
    public class EtiquetaConfiguracaoMobileDto : EntityDto
    {
        /// <summary>
        /// Empty by default rather than null; this member has no counterpart in
        /// EtiquetaConfiguracaoDto.
        /// </summary>
        private string empresaReferencia = string.Empty;
        public virtual string EmpresaReferencia
        {
            get
            {
                return empresaReferencia;
            }
            set
            {
                empresaReferencia = value;
            }
        }

        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get
            {
                return descricao;
            }
            set
            {
                descricao = value;
            }
        }

        public virtual int CodigoOrigemDado { get; set; }

        private PaginaMobileDto pagina = new PaginaMobileDtoNull();
        public virtual PaginaMobileDto Pagina
        {
            get
            {
                return pagina;
            }
            set
            {
                pagina = value;
            }
        }

        private EtiquetaMobileDto etiqueta = new EtiquetaMobileDtoNull();
        public virtual EtiquetaMobileDto Etiqueta
        {
            get
            {
                return etiqueta;
            }
            set
            {
                etiqueta = value;
            }
        }

        /// <summary>
        /// Starts as an empty List&lt;CampoEtiquetaMobileDtoNull&gt;, accepted as
        /// IEnumerable&lt;CampoEtiquetaMobileDto&gt; by covariance, so enumerating a new instance
        /// yields zero fields instead of throwing.
        /// </summary>
        private IEnumerable<CampoEtiquetaMobileDto> campos = new List<CampoEtiquetaMobileDtoNull>();
        public virtual IEnumerable<CampoEtiquetaMobileDto> Campos
        {
            get
            {
                return campos;
            }
            set
            {
                campos = value;
            }
        }
    }
}
