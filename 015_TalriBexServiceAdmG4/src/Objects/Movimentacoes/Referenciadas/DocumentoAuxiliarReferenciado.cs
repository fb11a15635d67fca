/*
 * A Referenciada holding an int NumeroDocumentoAuxiliar that cannot change after construction.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas
{
    public class DocumentoAuxiliarReferenciado : Referenciada
    {
        public DocumentoAuxiliarReferenciado(int numeroDocumentoAuxiliar)
        {
            NumeroDocumentoAuxiliar = numeroDocumentoAuxiliar;
        }

        public int NumeroDocumentoAuxiliar { get; }
    }
}
