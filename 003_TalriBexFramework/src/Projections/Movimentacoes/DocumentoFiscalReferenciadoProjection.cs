/*
 * Maps each framework referenced fiscal document to a domain IDocumentoFiscalReferenciado by
 * filling one DocumentoFiscalReferenciadoFactory. Morfar creates the factory and hands the same
 * source to three setters in a fixed order. Each setter type-tests the source with as and returns
 * early unless it is a coupon, an access-key reference or a rural-producer note, so only the
 * matching setter writes values. Criar runs after all three setters, so a source of none of those
 * types reaches Criar with nothing set on the factory.
 */
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas;
using TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.DocumentosFiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Modelos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using CupomFiscalReferenciado = TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.DocumentosFiscais.CupomFiscalReferenciado;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class DocumentoFiscalReferenciadoProjection
    {
        /// <summary>
        /// This method takes an IList rather than any IEnumerable, and ToArray builds the resulting
        /// array eagerly.
        /// </summary>
        public static IDocumentoFiscalReferenciado[] MorfarCollection(this IList<DocumentoFiscalReferenciado> documentosFiscaisReferenciados)
            => documentosFiscaisReferenciados.Select(Morfar).ToArray();

        private static IDocumentoFiscalReferenciado Morfar(DocumentoFiscalReferenciado documentoFiscalReferenciado)
        {
            // The factory is created here and passed to each setter, which add their values to it
            // before Criar is called below.
            var documentoFiscalReferenciadoFactory = FluentFactory<DocumentoFiscalReferenciadoFactory>.Init();

            SetarCupomFiscalReferenciado(documentoFiscalReferenciadoFactory, documentoFiscalReferenciado);

            SetarChaveAcessoReferenciado(documentoFiscalReferenciadoFactory, documentoFiscalReferenciado);

            SetarNotaFiscalDeProdutorRuralReferenciado(documentoFiscalReferenciadoFactory, documentoFiscalReferenciado);

            return documentoFiscalReferenciadoFactory.Criar();
        }

        private static void SetarCupomFiscalReferenciado(DocumentoFiscalReferenciadoFactory documentoFiscalReferenciadoFactory, DocumentoFiscalReferenciado documentoFiscalReferenciado)
        {
            // Because of the alias at the top of the file, CupomFiscalReferenciado here is the
            // framework's coupon type and not a domain type of the same name.
            var cfr = documentoFiscalReferenciado as CupomFiscalReferenciado;

            if (cfr == null)
                return;

            documentoFiscalReferenciadoFactory
                .SetarNumeroEcf(cfr.NumeroEcf)
                .SetarNumeroCoo(cfr.NumeroCoo)
                .SetarNumeroFabricacao(cfr.NumeroFabricacaoEcf)
                .SetarDataEmissao(cfr.DataEmissaoCupomFiscal);
        }

        private static void SetarChaveAcessoReferenciado(DocumentoFiscalReferenciadoFactory documentoFiscalReferenciadoFactory, DocumentoFiscalReferenciado documentoFiscalReferenciado)
        {
            var nfr = documentoFiscalReferenciado as ChaveAcessoReferenciado;

            if (nfr == null)
                return;

            documentoFiscalReferenciadoFactory.
                SetarChaveAcesso(nfr.ChaveAcesso);
        }

        private static void SetarNotaFiscalDeProdutorRuralReferenciado(DocumentoFiscalReferenciadoFactory documentoFiscalReferenciadoFactory, DocumentoFiscalReferenciado documentoFiscalReferenciado)
        {
            var nfpReferenciado = documentoFiscalReferenciado as NotaFiscalProdutoRuralReferenciado;

            if (nfpReferenciado == null)
                return;

            documentoFiscalReferenciadoFactory
                .SetarUf(UFValueObjectService.ObterPorCodigoIbge(nfpReferenciado.UfCodigoIbge))
                .SetarDataEmissao(nfpReferenciado.DataEmissao)
                .SetarSerie(nfpReferenciado.Serie)
                .SetarNumero(nfpReferenciado.Numero)
                .SetarCnpj(nfpReferenciado.Cnpj)
                .SetarCpf(nfpReferenciado.Cpf)
                .SetarIe(nfpReferenciado.Ie)
                .SetarModelo(ModelosDocumentoFiscal.Dados.FirstOrDefault(m => m.Modelo == nfpReferenciado.Modelo))
                .SetarChaveAcessoCte(nfpReferenciado.ChaveDeAcessoCte);

        }
    }
}
