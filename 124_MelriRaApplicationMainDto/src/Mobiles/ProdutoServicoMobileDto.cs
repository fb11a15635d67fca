/*
 * Carries a product or service sale price and gross weight for the mobile side, keyed by a company
 * reference string. The constructor sets that reference to empty so it never starts null, while
 * both decimals start at 0.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class ProdutoServicoMobileDto
    {
        #region Propertys

        [DataMember]
        public string ProdutoServicoEmpresaReferencia
        {
            get { return produto_servico_empresa_referencia; }
            set { produto_servico_empresa_referencia = value; }
        }

        [DataMember]
        public decimal PrecoVenda { get; set; }

        [DataMember]
        public decimal PesoBruto { get; set; }

        #endregion

        public ProdutoServicoMobileDto()
        {
            produto_servico_empresa_referencia = string.Empty;
        }

        #region Private

        private string produto_servico_empresa_referencia;

        #endregion
    }
}
