// ReSharper disable ArrangeThisQualifier
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;


    /// <summary>
    /// Holds one company's settings for producing a Sintegra fiscal file: which record types are
    /// written, how the inventory and ICMS values are handled, and the file's purpose and state. It
    /// is stored under the collection name given in this attribute, and it implements
    /// IEntityEmpresa so that it is tied to a single company through EmpresaReferencia.
    /// </summary>
    [CollectionName("ParametrosArquivoSintegra")]
    public class ParametrosArquivoSintegra : EntityBase, IEntityEmpresa
    {
        #region Construtores
        ///<summary>
        ///Construtor
        ///</summary>
        public ParametrosArquivoSintegra(
            ObjectId empresaReferencia,
            Finalidade finalidadeArquivo,
            bool escriturarRegistro60D,
            bool escriturarRegistro60R,
            bool escriturarRegistro60I,
            bool escriturarNotaFiscalConsumidor,
            bool escriturarExportacaoRegistro85E86,
            bool escriturarRegistro51,
            bool escriturarRegistro53,
            bool escriturarRegistro88Ean,
            bool gerarInventario,
            ValorEscriturarInventario valorEscriturarInventario,
            bool adicionarProdutosComEstoqueZeradoOuNegativo,
            UF ufArquivo,
            bool zerarValoresIcmsEntradas,
            bool escriturarReducaoComoIsentoNaoTributado,
            bool gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61,
            bool escriturarFcpNoRegistro54,
            bool escriturarPisCofinsNoRegistro54,
            string tipoGeracaoArquivo,
            ObjectId id = new ObjectId()) : base(id)
        {

            // The company reference is the only argument that is checked: a default or empty
            // ObjectId fails the assertion. The message names the field and this class. The other
            // arguments are not checked, so tipoGeracaoArquivo may be null or any text, and the
            // enum values are not range-checked.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "EmpresaReferencia", this.GetType().Name));
            // Assigned only after the check passes, so an entity built with this constructor
            // always has a usable company reference.
            EmpresaReferencia = empresaReferencia;

            // The remaining values are copied straight from the arguments. No step depends on
            // another, so the order of these assignments does not matter.
            FinalidadeArquivo = finalidadeArquivo;
            EscriturarRegistro60D = escriturarRegistro60D;
            EscriturarRegistro60R = escriturarRegistro60R;
            EscriturarRegistro60I = escriturarRegistro60I;
            EscriturarNotaFiscalConsumidor = escriturarNotaFiscalConsumidor;
            EscriturarExportacaoRegistro85E86 = escriturarExportacaoRegistro85E86;
            EscriturarRegistro53 = escriturarRegistro53;
            EscriturarRegistro88Ean = escriturarRegistro88Ean;
            EscriturarRegistro51 = escriturarRegistro51;
            // GerarInventario and ValorEscriturarInventario are stored independently. The
            // inventory value option is kept even when inventory generation is off.
            GerarInventario = gerarInventario;
            ValorEscriturarInventario = valorEscriturarInventario;
            AdicionarProdutosComEstoqueZeradoOuNegativo = adicionarProdutosComEstoqueZeradoOuNegativo;
            UFArquivo = ufArquivo;
            ZerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            EscriturarReducaoComoIsentoNaoTributado = escriturarReducaoComoIsentoNaoTributado;
            GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;
            EscriturarFcpNoRegistro54 = escriturarFcpNoRegistro54;
            EscriturarPisCofinsNoRegistro54 = escriturarPisCofinsNoRegistro54;
            TipoGeracaoArquivo = tipoGeracaoArquivo;
            
        }
        ///<summary>
        /// Empty constructor (for serialization)
        ///</summary>
        public ParametrosArquivoSintegra()
        {
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Declares an index on the company reference, which is the field the settings are looked
        /// up by for each company.
        /// </summary>
        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        /// <summary>
        /// Every property has a protected setter. After construction, only this class or a subclass
        /// can change the values; outside code can only read them.
        /// </summary>
        public virtual Finalidade FinalidadeArquivo { get; protected set; }
        public virtual bool EscriturarRegistro60D { get; protected set; }
        public virtual bool EscriturarRegistro60R { get; protected set; }
        public virtual bool EscriturarRegistro60I { get; protected set; }
        public virtual bool EscriturarNotaFiscalConsumidor { get; protected set; }
        public virtual bool EscriturarExportacaoRegistro85E86 { get; protected set; }
        public virtual bool EscriturarRegistro51 { get; protected set; }
        public virtual bool EscriturarRegistro53 { get; protected set; }
        public virtual bool EscriturarRegistro88Ean { get; protected set; }
        public virtual bool GerarInventario { get; protected set; }
        /// <summary>
        /// Stores the inventory valuation choice as a ValorEscriturarInventario value. It is used
        /// together with GerarInventario and AdicionarProdutosComEstoqueZeradoOuNegativo.
        /// </summary>
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }
        public virtual bool AdicionarProdutosComEstoqueZeradoOuNegativo { get; protected set; }
        /// <summary>
        /// The state (UF) the file is generated for. It is kept as a UF value object rather than as
        /// a code string.
        /// </summary>
        public virtual UF UFArquivo { get; protected set; }
        public virtual bool ZerarValoresIcmsEntradas { get; protected set; }
        public virtual bool EscriturarReducaoComoIsentoNaoTributado { get; protected set; }

        public virtual bool GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 { get; protected set; }
        public virtual bool EscriturarFcpNoRegistro54 { get; protected set; }
        public virtual bool EscriturarPisCofinsNoRegistro54 { get; protected set; }
        /// <summary>
        /// The generation mode is plain text with no format imposed here, so any consumer must
        /// handle unexpected or null values.
        /// </summary>
        public virtual string TipoGeracaoArquivo { get; protected set; }
        #endregion
    }
}
