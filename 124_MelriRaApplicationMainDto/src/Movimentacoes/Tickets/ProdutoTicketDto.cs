/*
 * Carries the text fields shown for one ticket product: a reference, a barcode and a description.
 * Each starts as an empty string and has a setter that throws ArgumentNullException on null, so
 * readers can concatenate or compare the values without null checks.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Tickets
{
    public class ProdutoTicketDto
    {
        private string produtoServicoEmpresaReferencia = string.Empty;
        public string ProdutoServicoEmpresaReferencia 
        {
            get
            {
                return produtoServicoEmpresaReferencia;
            }
            set
            {
                // An absent value must be passed as an empty string; passing null fails at
                // assignment, not later when the ticket is read.
                produtoServicoEmpresaReferencia = value ?? throw new System.ArgumentNullException(nameof(ProdutoServicoEmpresaReferencia));
            }
        }
        private string codigoBarras = string.Empty;
        public string CodigoBarras 
        {
            get
            {
                return codigoBarras;
            }
            set
            {
                codigoBarras = value ?? throw new System.ArgumentNullException(nameof(CodigoBarras));
            }
        }
        private string descricao = string.Empty;
        public string Descricao 
        {
            get
            {
                return descricao;
            }
            set
            {
                descricao = value ?? throw new System.ArgumentNullException(nameof(Descricao));
            }
        }
    }
}
