/*
 * Turns the service items of one fiscal document into Tsc records for the accounting export.
 * Callers take the shared instance, set the parameters and the document with ComParametros and
 * ComDocumentosFiscais, then call Build. Both values live on the singleton, so they stay set
 * between uses and each caller overwrites them for the next.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class TributacaoServicosNotaFiscalVendaConsumidorBuilder
    {
        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private static TributacaoServicosNotaFiscalVendaConsumidorBuilder _instance;

        private TributacaoServicosNotaFiscalVendaConsumidorBuilder() { }

        public static TributacaoServicosNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            return _instance ?? (_instance = new TributacaoServicosNotaFiscalVendaConsumidorBuilder());
        }

        public virtual TributacaoServicosNotaFiscalVendaConsumidorBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual TributacaoServicosNotaFiscalVendaConsumidorBuilder ComDocumentosFiscais(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        /// <summary>
        /// DocumentoFiscal and Parametros must be set first, because Build dereferences both.
        /// </summary>
        public virtual IEnumerable<Tsc> Build()
        {
            // Items that are not IItemDocumentoFiscalServico are skipped, so a document with two
            // product items and one service item yields one Tsc.
            return DocumentoFiscal.Itens
                .OfType<IItemDocumentoFiscalServico>()
                .Select(a =>
                {
                    var tsc = Tsc.Criar()
                        .ComCodigoServico(a.Servico.CodigoInterno)
                        .ComSubtotal(a.Total)
                        .ComAtividade(a.Servico.CodigoAtividade.Codigo.ToString())
                        .ComTipoTributacaoIss(a.ISS.TipoTributacaoIss)
                        .ComUf(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(a.CodigoIbgeMunicipioOcorrencia).Uf.Sigla)
                        .ComMunicipio(a.CodigoIbgeMunicipioOcorrencia)
                        .ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                        .ComNaturezaServicos(null)
                        .ComCodigoObra(null);

                    a.ISS.ToDo<IISSNormal>(iss => tsc = tsc.ComValorServicoIss(iss.ValorIss).ComAliquota(iss.Percentual));

                    return tsc;
                })
                .ToListEmptyWhenNull();
        }
    }
}
