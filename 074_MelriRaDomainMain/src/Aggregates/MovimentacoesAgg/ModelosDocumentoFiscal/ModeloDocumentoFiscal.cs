/*
 * Abstract base that holds a document model's numeric Codigo, Descricao and model string.
 * Subclasses fix all three through the protected constructor, and the protected setters keep them
 * read-only outside the hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    using MongoDB.Bson.Serialization.Attributes;

    public abstract class ModeloDocumentoFiscal
    {
        public virtual int Codigo { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual string Modelo { get; protected set; }
        
        /// <summary>
        /// Nothing is assigned here, so Codigo stays 0 and both strings stay null.
        /// </summary>
        public ModeloDocumentoFiscal()
        {
        }

        protected ModeloDocumentoFiscal(int codigo, string descricao, string modelo)
        {
            this.Codigo = codigo;
            this.Descricao = descricao;
            this.Modelo = modelo;
        }
    }
}
