/*
 * Builds the Registro37 accounting record, which reports merchandise resale for companies under
 * the Simples Nacional regimes. Criar returns an empty builder, and ComDocumentoFiscal stores the
 * fiscal document and returns a fresh builder carrying it. CriarRegistro37 then reads the issuing
 * company's tax regime to decide whether a record is produced. For every other regime the result
 * is null, so callers must be ready to write no record.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro37Builder
    {
        /// ***************************************************************************************************
        /// <summary>
        /// Propriedades/Atributos    
        /// </summary>
        /// ***************************************************************************************************

        #region Propriedades/Atributos

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        #endregion Propriedades/Atributos

        /// ***************************************************************************************************
        /// <summary>
        /// Construtor    
        /// </summary>
        /// ***************************************************************************************************

        #region Construtor

        private Registro37Builder()
        {
        }

        /// <summary>
        /// Only Build uses this constructor, to copy the stored document into a new builder.
        /// </summary>
        private Registro37Builder(DocumentoFiscal documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
        }

        #endregion Construtor

        /// ***************************************************************************************************
        /// <summary>
        ///     Metodos Que Constroem o Objeto
        ///     Funciona como um reset de objeto, pois todas as propriedades sao atribuidas novamente
        /// </summary>
        /// ***************************************************************************************************

        #region Metodos

        protected virtual Registro37Builder Build()
        {
            return new Registro37Builder(DocumentoFiscal);
        }

        #endregion Metodos

        /// ***************************************************************************************************
        /// <summary>
        ///     Criar
        /// </summary>
        /// ***************************************************************************************************

        #region Criar

        public static Registro37Builder Criar()
        {
            return new Registro37Builder();
        }

        #endregion Criar

        /// ***************************************************************************************************
        /// <summary>
        ///     Funcoes para criar notas fiscal com alguns atributos pre definidos (oq é obrigatorio)
        /// </summary>
        /// ***************************************************************************************************

        #region Com

        public virtual Registro37Builder ComDocumentoFiscal(DocumentoFiscal documentofiscal)
        {
            // The field is also set on the current instance before Build returns a new builder
            // holding the same document.
            DocumentoFiscal = documentofiscal;
            return Build();
        }

        #endregion Com

        /// ***************************************************************************************************
        /// <summary>
        /// Construtor do Objeto    
        /// </summary>
        /// ***************************************************************************************************

        #region Construir Objeto

        public virtual Registro37 CriarRegistro37()
        {
            // DocumentoFiscal must be set and must have an Empresa. Calling this straight after
            // Criar dereferences a null document and throws NullReferenceException.
            switch (DocumentoFiscal.Empresa.RegimeTributario)
            {
                // The three type patterns share one branch, so MEI, ME and plain Simples Nacional
                // companies all get the same record. A null regime matches none of them.
                case SimplesNacionalMei _:
                case SimplesNacionalMe _:
                case SimplesNacional _:
                    // The document's TotalProdutos becomes the merchandise-resale amount; for
                    // example, a products total of 1500.00 is reported as 1500.00 of resale.
                    return Registro37.Criar()
                                     .ComRevendaMercadorias(DocumentoFiscal.TotalProdutos);
            }

            // Reached for any regime not listed above, including null, and means no Registro37 is
            // produced for this document.
            return null;
        }

        #endregion Construir Objeto
    }
}
