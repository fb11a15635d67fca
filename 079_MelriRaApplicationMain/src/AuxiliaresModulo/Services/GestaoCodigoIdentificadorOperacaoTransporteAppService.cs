/*
 * Looks up, cancels and closes transport operation identifier records for the user's company,
 * pairing each listed record with its electronic manifest. The listing query filters by company
 * and inclusion date, fetches the referenced manifests in one batch and copies their number and
 * issue time onto the projected DTOs. Cancelar and Encerrar share one sequence: load the record,
 * company and server settings, build a Configuracao through ObterConfiguracao, call MdfeService
 * with the combined operation identifier, and write the updated record back only when the reply
 * carries an accepted protocol.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GestaoCodigoIdentificadorOperacaoTransporteAppService : IGestaoCodigoIdentificadorOperacaoTransporteAppService
    {
        private readonly IRepositoryRead<CodigoIdentificadorOperacaoTransporte> _codigoIdentificadorOperacaoTransporteRepositoryRead;
        private readonly IRepositoryWrite<CodigoIdentificadorOperacaoTransporte> _codigoIdentificadorOperacaoTransporteRepositoryWrite;
        private readonly IRepositoryRead<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

        public GestaoCodigoIdentificadorOperacaoTransporteAppService(IRepositoryRead<CodigoIdentificadorOperacaoTransporte> codigoIdentificadorOperacaoTransporteRepositoryRead, IRepositoryWrite<CodigoIdentificadorOperacaoTransporte> codigoIdentificadorOperacaoTransporteRepositoryWrite, IRepositoryRead<ManifestoEletronicoDocumentoFiscal> manifestoEletronicoDocumentoFiscalRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
        {
            _codigoIdentificadorOperacaoTransporteRepositoryRead = codigoIdentificadorOperacaoTransporteRepositoryRead;
            _codigoIdentificadorOperacaoTransporteRepositoryWrite = codigoIdentificadorOperacaoTransporteRepositoryWrite;
            _manifestoEletronicoDocumentoFiscalRepositoryRead = manifestoEletronicoDocumentoFiscalRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
        }

        public async Task<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The company specification is built first and then wrapped by the date-range
            // specification, so both filters apply to the same query.
            var codigosIdentificadoresOperacoesTransporte = await _codigoIdentificadorOperacaoTransporteRepositoryRead.FindAsync(CodigoIdentificadorOperacaoTransporteSpecifications.PorDataInclusao(CodigoIdentificadorOperacaoTransporteSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal));
            var mdfeReferencias = codigosIdentificadoresOperacoesTransporte.Select(x => { return HelperObjectId.TryParseReferencia(x.ManifestoEletronicoDocumentoFiscalReferencia); });
            // All referenced manifests are fetched in one call instead of one query per record;
            // the loop below matches them in memory.
            var mdfes = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetIn(x => x.Id, mdfeReferencias);
            // Records are sorted newest first by Id before projection, and the result is
            // materialized so the assignments in the loop stay on the objects that are returned.
            var codigosIdentificadoresOperacoesTransporteDto = GestaoCodigoIdentificadorOperacaoTransporteProjection.ProjectedAsCollectionDto(codigosIdentificadoresOperacoesTransporte.OrderByDescending(x => x.Id)).ToListEmptyWhenNull();

            foreach (var codigoIdentificadorOperacaoTransporte in codigosIdentificadoresOperacoesTransporteDto)
            {
                // This is a linear search over the fetched manifests for each DTO, re-parsing the
                // DTO's reference each time; with 50 records and 50 manifests that is up to 2,500
                // comparisons.
                var mdfe = mdfes.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(codigoIdentificadorOperacaoTransporte.ManifestoEletronicoDocumentoFiscalReferencia)));

                // When no manifest matches, NumeroMdfe and DataMdfe keep whatever the projection
                // set.
                if (mdfe.IsNotNull())
                {
                    codigoIdentificadorOperacaoTransporte.NumeroMdfe = mdfe.Numero;
                    codigoIdentificadorOperacaoTransporte.DataMdfe = mdfe.DataHoraEmissao;
                }
            }

            return codigosIdentificadoresOperacoesTransporteDto;
        }

        public async Task<Result<PefCancelamentoResponseDto>> Cancelar(string codigoIdentificadorOperacaoTransporteReferencia, string motivo, IUsuarioIdentity usuarioIdentity)
        {
            var codigoIdentificadorOperacaoTransporte = _codigoIdentificadorOperacaoTransporteRepositoryRead.GetById(HelperObjectId.TryParseReferencia(codigoIdentificadorOperacaoTransporteReferencia));
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var configuracao = ObterConfiguracao(empresa, configuracaoServidor);
            // The identifier sent is IdOperacaoTransporte followed directly by CodigoVerificador
            // with no separator, so "123" and "4" become "1234".
            var result = await new MdfeService().CancelarCiotMdfeAsync(configuracao, $"{codigoIdentificadorOperacaoTransporte.IdOperacaoTransporte}{codigoIdentificadorOperacaoTransporte.CodigoVerificador}", CancellationToken.None, motivo);

            // A null reply value is replaced with an empty DTO so the protocol check below reads
            // an object instead of dereferencing null.
            if (result.Value.IsNull())
                result.Value = new PefCancelamentoResponseDto();

            // Only a non-empty protocol that does not start with "E" goes on to change the stored
            // record; any other reply is returned to the caller unchanged and nothing is written.
            if (result.Value.Protocolo.IsNullOrEmpty() || result.Value.Protocolo.StartsWith("E"))
                return result;

            // The object returned by ComDadosCancelamento, not the originally loaded record, is
            // what gets passed to Update, along with the reason the caller supplied.
            var codigoIdentificadorOperacaoTransporteCancelado = codigoIdentificadorOperacaoTransporte.ComDadosCancelamento(
                                                                            result.Value.CodigoIdentificacaoOperacao, 
                                                                            result.Value.DataCancelamento.TryToDateTime(), 
                                                                            result.Value.Protocolo, 
                                                                            result.Value.Codigo,
                                                                            motivo);

            _codigoIdentificadorOperacaoTransporteRepositoryWrite.Update(codigoIdentificadorOperacaoTransporteCancelado);

            return result;
        }

        /// <summary>
        /// Builds the service settings from the company's main national address state IBGE code,
        /// its CPF/CNPJ reduced to digits, the environment type, the certificate thumbprint and the
        /// proxy; a TipoEmissaoMDFe value of 1 selects normal emission and any other value selects
        /// contingency.
        /// </summary>
        private Configuracao ObterConfiguracao(Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            return Configuracao.Criar(
                 empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,
                 empresa.CpfCnpj.ApenasNumeros(),
                 configuracaoServidor.NFe.TipoAmbiente.Tipo,
                 configuracaoServidor.NFe.TipoEmissaoMDFe.Valor == 1 ?
                 TipoEmissao.tenEmissaoNormal :
                 TipoEmissao.tenEmissaoCOntigencia,
                 TipoDocumento.MDFe,
                 CertificadoDigital.Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor),
                 configuracaoServidor.Geral.ObterProxy());
        }

        public async Task<Result<PefEncerramentoResponseDto>> Encerrar(string codigoIdentificadorOperacaoTransporteReferencia, PefEncerramentoRequestDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var codigoIdentificadorOperacaoTransporte = _codigoIdentificadorOperacaoTransporteRepositoryRead.GetById(HelperObjectId.TryParseReferencia(codigoIdentificadorOperacaoTransporteReferencia));
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var configuracao = ObterConfiguracao(empresa, configuracaoServidor);
            // Same flow as Cancelar, except the request DTO is passed to the service in place of a
            // reason.
            var result = await new MdfeService().EncerrarCiotMdfeAsync(configuracao, $"{codigoIdentificadorOperacaoTransporte.IdOperacaoTransporte}{codigoIdentificadorOperacaoTransporte.CodigoVerificador}", CancellationToken.None, dto);

            if (result.Value.IsNull())
                result.Value = new PefEncerramentoResponseDto();

            // The same protocol rule applies: null, empty or "E"-prefixed protocols return early
            // without persisting the closing data.
            if (result.Value.Protocolo.IsNullOrEmpty() || result.Value.Protocolo.StartsWith("E"))
                return result;

            // No reason is stored here; the closing record receives the operation code, closing
            // date, protocol and Codigo from the reply.
            var codigoIdentificadorOperacaoTransporteEncerrado = codigoIdentificadorOperacaoTransporte.ComDadosEncerramento(
                                                                            result.Value.CodigoIdentificacaoOperacao, 
                                                                            result.Value.DataEncerramento.TryToDateTime(), 
                                                                            result.Value.Protocolo, 
                                                                            result.Value.Codigo);

            _codigoIdentificadorOperacaoTransporteRepositoryWrite.Update(codigoIdentificadorOperacaoTransporteEncerrado);

            return result;
        }
    }
}
