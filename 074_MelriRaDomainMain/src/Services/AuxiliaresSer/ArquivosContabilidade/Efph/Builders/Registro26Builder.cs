/*
 * Builds a Registro26 ISS summary record from one DocumentoFiscal. Criar starts an empty builder,
 * and ComDocumentoFiscal attaches the document. CriaRegistro26 then reads the document's
 * non-cancelled items, splitting them into service items and product items. It totals their ISS
 * values by ISS kind and fills the record through Registro26's fluent methods. A document with no
 * active service items yields null instead of a record.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro26Builder
    {
        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        /// <summary>
        /// Returns a new builder that holds the same DocumentoFiscal reference. The instance that
        /// ComDocumentoFiscal changed keeps that document too.
        /// </summary>
        protected virtual Registro26Builder Build()
        {
            return new Registro26Builder(DocumentoFiscal);
        }

        private Registro26Builder()
        { }

        private Registro26Builder(DocumentoFiscal documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
        }

        /// <summary>
        /// DocumentoFiscal stays null until ComDocumentoFiscal is called. CriaRegistro26 needs it
        /// set first.
        /// </summary>
        public static Registro26Builder Criar()
        {
            return new Registro26Builder();
        }

        public virtual Registro26Builder ComDocumentoFiscal(DocumentoFiscal documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
            return Build();
        }

        public virtual Registro26 CriaRegistro26()
        {
            // Both queries skip cancelled items and are deferred, so every Any, Sum and
            // FirstOrDefault below enumerates Itens again.
            var servicos =
                DocumentoFiscal.Itens.Where(item => !item.Cancelado)
                               .OfType<IItemDocumentoFiscalServico>();

            var produtos =
                DocumentoFiscal.Itens.Where(item => !item.Cancelado)
                               .OfType<IItemDocumentoFiscalProduto>();

            // Callers must handle null. This check also guarantees that the plain FirstOrDefault()
            // calls below return an item.
            if (!servicos.Any())
            {
                return null;
            }

            // Each sum adds zero for any service whose ISS conversion yields null. For example,
            // normal-ISS bases 100 and 50 beside one retained-ISS service give a base of 150.
            // Rates, municipality code and activity code come from the first matching service
            // only.
            var registro26 =
                Registro26.Criar()
                          .ComBaseCalculo(servicos.Sum(servico => servico.ISS.To<IISSNormal>()?.ValorBaseCalculo ?? decimal.Zero))
                          .ComAliquota(servicos.FirstOrDefault(servico => servico.ISS.Is<IISSNormal>())?.ISS.To<IISSNormal>().Percentual ?? decimal.Zero)
                          .ComValorIss(servicos.Sum(servico => servico.ISS.To<IISSNormal>()?.ValorIss ?? decimal.Zero))
                          .ComImpostoRetido(servicos.Sum(servico => servico.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero))
                          .ComSubstituicaoTributaria(servicos.Sum(servico => servico.ISS.To<IISSSubstituto>()?.ValorIss ?? decimal.Zero))
                          .ComMateriasAplicados(produtos.Sum(produto => produto.TotalLiquido))
                          .ComSubEmpreitadas(decimal.Zero)
                           .ComObservacoes(null)
                           .ComExecucaoForaMunicipio(DocumentoFiscal.IsServicoExecutadoForaDoMunicipio())
                           .ComExecucaoBensTerceiros(true)
                           .ComRetencaoNaoIncluidaAtrIIILc116(false)
                           .ComCodigoIbgeMunicipio(servicos.FirstOrDefault().CodigoIbgeMunicipioOcorrencia)
                           .ComCancelada(DocumentoFiscal.Situacao.Is<Cancelada>())
                               .ComAliquotaIssSubstituto(servicos.FirstOrDefault(servico => servico.ISS.Is<IISSSubstituto>())?.ISS.To<IISSSubstituto>().Percentual ?? decimal.Zero)
                               .ComComplementoCodigoAtividade(servicos.FirstOrDefault().Servico.CodigoAtividade.ToString());

            return registro26;
       }
    }
}
