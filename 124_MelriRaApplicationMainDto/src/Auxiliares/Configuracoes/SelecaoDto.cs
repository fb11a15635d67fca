/*
 * Holds a selection as two strings, Referencia and DescricaoReferencia, both empty on a new
 * object; SelecaoDtoNull is registered as a known type for data-contract serialization of
 * SelecaoDto.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof (SelecaoDtoNull))]
    public class SelecaoDto : TipoDto
    {
        private string referencia = string.Empty;
        private string descricaoReferencia = string.Empty;

        /// <summary>
        /// Virtual, so a subtype can override it; the setter stores whatever it is given, including
        /// null.
        /// </summary>
        public virtual string Referencia
        {
            get
            {
                return referencia;
            }
            set
            {
                referencia = value;
            }
        }

        public virtual string DescricaoReferencia
        {
            get
            {
                return descricaoReferencia;
            }
            set
            {
                descricaoReferencia = value;
            }
        }
    }
}
