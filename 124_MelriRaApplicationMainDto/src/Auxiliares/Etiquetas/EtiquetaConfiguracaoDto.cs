/*
 * Groups a label layout: Descricao, CodigoOrigemDado, a PaginaDto with columns and margins, an
 * EtiquetaDto with height and width, and the CampoEtiquetaDto entries. Each reference member
 * starts as its Null object or as an empty list, so a new instance can be read without null
 * checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    [KnownType(typeof(EtiquetaConfiguracaoDtoNull))]
    public class EtiquetaConfiguracaoDto : EntityDto
    {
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

        private PaginaDto pagina = new PaginaDtoNull();
        public virtual PaginaDto Pagina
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

        private EtiquetaDto etiqueta = new EtiquetaDtoNull();
        public virtual EtiquetaDto Etiqueta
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
        /// An empty List&lt;CampoEtiquetaDtoNull&gt; fits this IEnumerable&lt;CampoEtiquetaDto&gt;
        /// through interface covariance; the setter stores whatever it is given, including null.
        /// </summary>
        private IEnumerable<CampoEtiquetaDto> campos = new List<CampoEtiquetaDtoNull>();
        public virtual IEnumerable<CampoEtiquetaDto> Campos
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
