/*
 * Holds the data common to an unloaded fiscal document: an access key, a second barcode, a
 * redelivery flag, transport units, a total price and a gross weight. The abstract base validates
 * in its protected constructor. Subclasses in this file and the next exist only to give each
 * document kind its own type. A parameterless constructor sets nothing, which leaves ChaveAcesso
 * null and both totals at zero.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public abstract class DocumentoFiscalDescarregamento
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DocumentoFiscalDescarregamento(
            string chaveAcesso,
            string segundoCodigoBarras,
            bool indicadorReentrega,
            IEnumerable<UnidadeTransporte> unidadesTransporte,
            decimal preco,
            decimal peso)
        {

            // ChaveAcesso is the only argument checked. An empty string passes, as do a null
            // barcode, null transport units and zero or negative price and weight.
            AssertionConcern.AssertArgumentNotNull(
                    chaveAcesso,
                    string.Format(Messages.exception_NaoPodeSerNulo, "ChaveAcesso", GetType().Name));


            ChaveAcesso = chaveAcesso;
            SegundoCodigoBarras = segundoCodigoBarras;
            IndicadorReentrega = indicadorReentrega;
            UnidadesTransporte = unidadesTransporte;
            // The parameters preco and peso are stored as PrecoTotal and PesoBrutoTotal, so
            // callers pass totals rather than per-unit values.
            PrecoTotal = preco;
            PesoBrutoTotal = peso;
        }

        public virtual string ChaveAcesso { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string SegundoCodigoBarras { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual bool IndicadorReentrega { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal PrecoTotal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal PesoBrutoTotal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual IEnumerable<UnidadeTransporte> UnidadesTransporte { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Because the class is abstract, this constructor can only run through a subclass
        /// constructor, and it bypasses the ChaveAcesso check entirely.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoFiscalDescarregamento() { }
    }

    /// <summary>
    /// Adds no members of its own. Its type alone separates a CT-e document from the NF-e subclass,
    /// and the factory chooses between the two.
    /// </summary>
    public class DocumentoFiscalDescarregamentoCte : DocumentoFiscalDescarregamento
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoFiscalDescarregamentoCte(string chaveAcesso,
            string segundoCodigoBarras,
            bool indicadorReentrega,
            IEnumerable<UnidadeTransporte> unidadesTransporte,
            decimal preco,
            decimal peso) : base(chaveAcesso, segundoCodigoBarras, indicadorReentrega, unidadesTransporte, preco, peso)
        {
        }

        /// <summary>
        /// Chains implicitly to the base parameterless constructor, so no validation runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoFiscalDescarregamentoCte() { }
    }
}
