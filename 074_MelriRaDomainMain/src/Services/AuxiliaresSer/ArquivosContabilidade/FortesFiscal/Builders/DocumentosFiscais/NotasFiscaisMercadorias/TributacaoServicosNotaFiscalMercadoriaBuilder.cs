/*
 * Turns the service items of a fiscal document into Tsn records for a Fortes Fiscal accounting
 * file. Callers get the shared instance from GetInstance, set the document with
 * ComDocumentoFiscal, then call Build. Build maps each item that implements
 * IItemDocumentoFiscalServico to one Tsn and skips items of any other type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class TributacaoServicosNotaFiscalMercadoriaBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that, so a document set by one
        /// caller stays set for the next.
        /// </summary>
        private static TributacaoServicosNotaFiscalMercadoriaBuilder _instance;

        private TributacaoServicosNotaFiscalMercadoriaBuilder() { }

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        public static TributacaoServicosNotaFiscalMercadoriaBuilder GetInstance() =>
            _instance ?? (_instance = new TributacaoServicosNotaFiscalMercadoriaBuilder());

        public virtual TributacaoServicosNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual TributacaoServicosNotaFiscalMercadoriaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual IEnumerable<Tsn> Build()
        {
            return DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalServico>().Select(servico =>
            {
                // Subtotal takes the item's gross Total, while Servicos takes TotalLiquido. The
                // state comes from looking up the municipality by the item's IBGE occurrence code,
                // and that same code is passed as the municipality. Civil construction is fixed to
                // false, and nature and work code are null.
                var tsn = Tsn.Criar()
                    .ComSubtotal(servico.Total)
                    .ComConstrucaoCivil(false)
                    .ComAtividade(servico.Servico.CodigoAtividade.Codigo.ToString())
                    .ComTipoTributacaoIss(servico.ISS.TipoTributacaoIss)
                    .ComServicos(servico.TotalLiquido)
                    .ComUf(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(
                            servico.CodigoIbgeMunicipioOcorrencia).Uf.Sigla)
                    .ComMunicipio(servico.CodigoIbgeMunicipioOcorrencia)
                    .ComNaturezaServicos(null)
                    .ComCodigoServico(servico.ProdutoServico.CodigoInterno)
                    .ComCodigoObra(null);

                servico.ISS.ToDo<IISSNormal>(iss => tsn = tsn
                    .ComAliquota(iss.Percentual)
                    .ComReducaoIss(iss.PercentualReducaoBaseCalculo));

                return tsn;
            }).ToListEmptyWhenNull();
        }
    }
}
