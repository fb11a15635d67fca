/*
 * Builds the substitution-tax (Snm) records of a fiscal document for the Fortes Fiscal accounting
 * file. Callers get one shared builder from GetInstance, set the document and parameters through
 * the chained Com methods, then call Build. These values are kept in fields of the shared
 * instance, so Build uses whatever was set last, and both must be set before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class SubstituicaoTributariaNotaFiscalMercadoriaBuilder
    {
        /// <summary>
        /// Holds the shared instance that GetInstance returns.
        /// </summary>
        private static SubstituicaoTributariaNotaFiscalMercadoriaBuilder SubstituicaoTributariaNotaFiscalMercadoriaBuilderSingleton;

        private DocumentoFiscal documentoFiscal;
        private ParametrosArquivoContabilidade parametros;

        private SubstituicaoTributariaNotaFiscalMercadoriaBuilder() { }

        /// <summary>
        /// The setters are protected, so outside callers set these values only through
        /// ComDocumentoFiscal and ComParametros.
        /// </summary>
        public virtual DocumentoFiscal DocumentoFiscal { get { return documentoFiscal; } protected set { documentoFiscal = value; } }
        public virtual ParametrosArquivoContabilidade Parametros { get { return parametros; } protected set { parametros = value; } }

        public static SubstituicaoTributariaNotaFiscalMercadoriaBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return SubstituicaoTributariaNotaFiscalMercadoriaBuilderSingleton ??
                   (SubstituicaoTributariaNotaFiscalMercadoriaBuilderSingleton =
                       new SubstituicaoTributariaNotaFiscalMercadoriaBuilder());
        }

        public virtual SubstituicaoTributariaNotaFiscalMercadoriaBuilder ComDocumentoFiscal(
            DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual SubstituicaoTributariaNotaFiscalMercadoriaBuilder ComParametros(
            ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual IEnumerable<Snm> Build()
        {
            // Output movements and documents with a zero substitution-tax total yield an empty
            // sequence, so Parametros is never read for them.
            if (HelperObject.Is<IMovimentacaoSaida>(DocumentoFiscal)
                || DocumentoFiscal.TotalSubstituicaoTributaria == decimal.Zero)
            {
                return Enumerable.Empty<Snm>();
            }

            // Only product items whose Percentual is a substitution-tax percentage are counted.
            // Items with the same modality code, MVA percentage and ICMS percentage merge into one
            // record whose base and ST values are summed. For example, two matching items with
            // bases 100 and 50 give one record with base 150.
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>()
                .Select(item => item.Percentual).OfType<IPercentualSubstituicaoTributaria>()
                .GroupBy(
                    p =>
                        new
                        {
                            p.ModalidadeBaseCalculoSt.Codigo,
                            p.PercentualMva,
                            p.PercentualIcms
                        })
                .Select(g =>
                    Snm.Criar().ComCodigoModalidadeBaseCalculoSt(g.Key.Codigo)
                        .ComAgregacao(g.Key.PercentualMva)
                        .ComBaseCalculo(g.Sum(st => st.ValorBaseCalculoSt))
                        .ComAliquota(g.Key.PercentualIcms)
                        .ComCreditoOrigem(g.Sum(st => st.ValorSt))
                        .ComCalculaFecopDecreto29560De08(Parametros.FortesFiscal.CalculaFecop)));
        }
    }
}
