/*
 * Holds a CodigoResponsavel and DocumentoResponsavel pair, set through the public constructor or
 * fluently from Criar. Its Com methods mutate and return the same instance, unlike Contratante,
 * whose Com methods return copies.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class ContaFrete
    {
        public virtual string CodigoResponsavel { get; protected set; }
        public virtual string DocumentoResponsavel { get; protected set; }

        private ContaFrete() { }
        public ContaFrete(string codigoresponsavel, string documentoresponsavel)
        {
            CodigoResponsavel = codigoresponsavel;
            DocumentoResponsavel = documentoresponsavel;
        }

        public static ContaFrete Criar()
        {
            return new ContaFrete();
        }

        public virtual ContaFrete ComCodigoResponsavel(string codigoresponsavel)
        {
            this.CodigoResponsavel = codigoresponsavel;
            return this;
        }

        public virtual ContaFrete ComDocumentoResponsavel(string documentoresponsavel)
        {
            this.DocumentoResponsavel = documentoresponsavel;
            return this;
        }

        /// <summary>
        /// Returns a detached copy of the two current values; the builder itself stays usable and
        /// mutable after this call.
        /// </summary>
        public virtual ContaFrete Build()
        {
            return new ContaFrete(this.CodigoResponsavel, this.DocumentoResponsavel);
        }
    }
}
