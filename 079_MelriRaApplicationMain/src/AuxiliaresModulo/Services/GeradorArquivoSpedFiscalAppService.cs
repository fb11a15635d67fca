/*
 * Produces the text lines of a SPED Fiscal file for the caller's company.
 * ObterLinhasParaGeracaoDoArquivo first settles which accountant (contabilista) the file refers
 * to. It then saves the submitted options for the company, loads the company and checks that the
 * chosen accountant is among the active ones. Next it maps every DTO option into a built
 * ParametrosGeracaoSpedFiscal and hands that to ISpedFiscalService on a task, passing the
 * inventory service along. ObterParametrosArquivoSpedFiscalDto reloads the saved options for the
 * company. The save follows the same best-effort pattern as the inventory service: its failures
 * are logged and do not stop generation.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ParametrosArquivoSpedFiscal = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais.ParametrosArquivoSpedFiscal;
using ParametrosGeracaoSpedFiscal = MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal.ParametrosArquivoSpedFiscal;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// The two aliases separate the persisted options record from the input type of the SPED
    /// generation service, which share the name ParametrosArquivoSpedFiscal.
    /// </summary>
    public class GeradorArquivoSpedFiscalAppService : IGeradorArquivoSpedFiscalAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly ISpedFiscalService _spedFiscal;
        /// <summary>
        /// This class never calls the inventory service directly. It is only forwarded to
        /// GerarSpedFiscal.
        /// </summary>
        private readonly IInventarioService _inventarioService;

        private readonly IRepositoryBaseWrite<ParametrosArquivoSpedFiscal>
            _parametrosArquivoSpedFiscalRepositoryWrite;

        private readonly IRepositoryRead<ParametrosArquivoSpedFiscal> _parametrosArquivoSpedFiscalRepositoryRead;

        public GeradorArquivoSpedFiscalAppService(IPessoaRepositoryRead pessoaRepositoryRead,
                                                  ISpedFiscalService spedFiscal, IInventarioService inventarioService,
                                                  IRepositoryBaseWrite<ParametrosArquivoSpedFiscal>
                                                      parametrosArquivoSpedFiscalRepositoryWrite,
                                                  IRepositoryRead<ParametrosArquivoSpedFiscal>
                                                      parametrosArquivoSpedFiscalRepositoryRead )
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;

            _spedFiscal = spedFiscal;
            _inventarioService = inventarioService;

            _parametrosArquivoSpedFiscalRepositoryWrite = parametrosArquivoSpedFiscalRepositoryWrite;
            _parametrosArquivoSpedFiscalRepositoryRead = parametrosArquivoSpedFiscalRepositoryRead;
        }

        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo( GeradorArquivoSpedFiscalDto parametrosDto,
                                                                                IUsuarioIdentity usuarioIdentity )
        {
            // Only active persons registered with the Contabilista type are loaded.
            // ToListEmptyWhenNull yields a list, so the Count, First and FirstOrDefault calls
            // below operate on a list.
            var contabilistas = _pessoaRepositoryRead.Find (
                PessoaSpecifications.AtivoPorTipoCadastro (
                    true, TipoPessoaCadastro.Contabilista ) ).ToListEmptyWhenNull();

            // When exactly one active accountant exists and none was sent, that one is chosen and
            // written into the DTO. With two active accountants and no reference, the reference
            // stays empty and the check below throws. With zero active accountants and no
            // reference, it also throws.
            if ( contabilistas.Count == 1 &&
                 parametrosDto.ContabilistaReferencia.IsNullOrEmpty() )
            {
                parametrosDto.ContabilistaReferencia = contabilistas.First().Id.ToString();
            }

            // This check comes before the save, so a request without an accountant never persists
            // its options.
            if ( parametrosDto.ContabilistaReferencia.IsNullOrEmpty() )
            {
                throw new Exception ( "Contabilista não informado nos parâmetros de geração." );
            }

            // Saving happens before the reference is parsed and matched against the active list.
            // An unknown or inactive accountant id, or an unparsable one, is therefore still
            // stored before the call fails below.
            await AtualizarParametrosArquivoSpedFiscal( parametrosDto, usuarioIdentity );

            // ObjectId.Parse throws on a company id that is not a valid ObjectId string.
            var empresa = _pessoaRepositoryRead.GetById ( ObjectId.Parse ( usuarioIdentity.IdEmpresa ) );
            // ObjectId.Parse throws for a reference that is not a valid ObjectId. A valid id that
            // is not in the active list gives null, which leads to the exception below.
            var contador = contabilistas.FirstOrDefault( x => x.Id.Equals ( ObjectId.Parse ( parametrosDto.ContabilistaReferencia ) ) );
            if ( contador == null )
            {
                throw new Exception ( "Contabilista informado não encontrado ou inativo." );
            }

            // Each DTO option is copied one-to-one into the builder. The company and accountant
            // entities loaded above are added, and Build finalizes the parameters. A new option on
            // the DTO only reaches the generator if a matching builder call is added here.
            var parametros = ParametrosGeracaoSpedFiscal.Criar()
                                                        .ComVersao ( parametrosDto.VersaoSpedFiscal )
                                                        .ComEmpresa ( empresa )
                                                        .ComContabilista ( contador )
                                                        .ComDataInicial ( parametrosDto.DataInicial )
                                                        .ComDataFinal ( parametrosDto.DataFinal )
                                                        .ComFinalidade ( parametrosDto.FinalidadeArquivoSpedFiscal )
                                                        .ComPerfil ( parametrosDto.PerfilArquivoSpedFiscal )
                                                        .ComModalidade ( parametrosDto.ModalidadeSpedFiscal )
                                                        .ComAtividadePreponderante ( parametrosDto.AtividadeSpedFiscal )
                                                        .ComEscriturarBlocoC ( parametrosDto.EscriturarBlocoC )
                                                        .ComEscriturarBlocoD ( parametrosDto.EscriturarBlocoD )
                                                        .ComEscriturarBlocoE ( parametrosDto.EscriturarBlocoE )
                                                        .ComEscriturarBlocoG ( parametrosDto.EscriturarBlocoG )
                                                        .ComCodigoReceita ( parametrosDto.CodigoReceita )
                                                        .ComEscriturarBloco1 ( parametrosDto.EscriturarBloco1 )
                                                        .ComRegistroC100C170 ( parametrosDto.RegistroC100C170 )
                                                        .ComEscriturarRegistroC176 ( parametrosDto.EscriturarRegistroC176 )
                                                        .ComEscriburarBlocoH ( parametrosDto.EscriturarBlocoH )
                                                        .ComDataInventario ( parametrosDto.DataInventario )
                                                        .ComMotivoInventario ( parametrosDto.MotivoInventarioSpedFiscal )
                                                        .ComContribuinteIpi ( parametrosDto.ContribuinteIpi )
                                                        .ComValorEscriturarInventario (
                                                            parametrosDto.ValorEscriturarInventario )
                                                        .ComZerarValoresIcmsEntradas (
                                                            parametrosDto.ZerarValoresIcmsEntradas )
                                                        .ComEscriturarRegistro1400 ( parametrosDto
                                                                                        .EscriturarRegistro1400 )
                                                        .ComEscriturarRegistro0221 ( parametrosDto
                                                                                        .EscriturarRegistro0221 )
                                                        .ComEscriturarRegistro1900 ( parametrosDto
                                                                                        .EscriturarRegistro1900 )
                                                        .ComIndicadorOutraOperacaoIcmsRegistro1900 ( parametrosDto
                                                                                                        .IndicadorOutraOperacaoIcmsRegistro1900 )
                                                        .ComDescricaoComplementarOutraOperacaoIcmsRegistro1900 (
                                                            parametrosDto.DescricaoComplementarOutraOperacaoIcmsRegistro1900
                                                        )
                                                        .ComCodigoAjustaSubApuracaoCreditoRegistro1921 (
                                                            parametrosDto.CodigoAjustaSubApuracaoCreditoRegistro1921 )
                                                        .ComCodigoAjustaSubApuracaoDebitoRegistro1921 ( parametrosDto
                                                                                                           .CodigoAjustaSubApuracaoDebitoRegistro1921 )
                                                        .ComClassificacaoContribuintesIPISpedFiscal ( parametrosDto
                                                                                                         .ClassificacaoContribuintesIPISpedFiscal )
                                                        .ComIndicadorTipoLayoutAdotadoBlocoK(parametrosDto.IndicadorTipoLayoutAdotadoBlocoK)
                                                        .ComValorSaldoCredorAnterior(parametrosDto.ValorSaldoCredorAnterior)
                                                        .ComDataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria(parametrosDto.DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria)
                                                        .ComDataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria(parametrosDto.DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria)
                                                        .ComEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria(parametrosDto.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria)
                                                        .ComEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado(parametrosDto.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado)
                                                        .ComEscriturarIcmsStNotaEmissaoPropria(parametrosDto.EscriturarIcmsStNotaEmissaoPropria)
                                                        .ComCstCsosnNaoEscriturarIcms(parametrosDto.CstCsosnNaoEscriturarIcms)
                                                        .ComEscriturarRegistroC130(parametrosDto.EscriturarRegistroC130)
                                                        .Build();


            // Generation runs on a task started through Task.Factory.StartNew and is awaited, so
            // exceptions from GerarSpedFiscal surface to the caller. The sequence of lines it
            // returns is passed back unchanged.
            var spedFiscal = await Task.Factory.StartNew(() =>
                _spedFiscal.GerarSpedFiscal(parametros, empresa, _inventarioService,usuarioIdentity));

            return spedFiscal;
        }

        /// <summary>
        /// Returns an empty DTO both when the company has no saved options and when any exception
        /// occurs. The exception is not logged here.
        /// </summary>
        public GeradorArquivoSpedFiscalDto ObterParametrosArquivoSpedFiscalDto( string idEmpresa )
        {
            try
            {
                var parametros = _parametrosArquivoSpedFiscalRepositoryRead.FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoSpedFiscal>.PorEmpresa(idEmpresa));
                return parametros == null
                    ? new GeradorArquivoSpedFiscalDto()
                    : ParametrosArquivoSpedFiscalProjection.ProjectedAsDto( parametros );
            }
            catch (Exception ex)
            {
                return new GeradorArquivoSpedFiscalDto();
            }
        }

        private async Task AtualizarParametrosArquivoSpedFiscal( GeradorArquivoSpedFiscalDto dto,
            IUsuarioIdentity usuarioIdentity )
        {
            try
            {
                // The stored record's Id is copied onto the incoming DTO, which also mutates the
                // caller's object, so the entity mapped by Morfar carries that Id and UpdateAsync
                // targets the existing record. Without a stored record, dto.Id keeps whatever the
                // caller sent.
                var paramBancoDados =
                    _parametrosArquivoSpedFiscalRepositoryRead.FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoSpedFiscal>.PorEmpresa(usuarioIdentity.IdEmpresa));
                if ( paramBancoDados != null )
                {
                    dto.Id = paramBancoDados.Id.ToString();
                }

                var parametros = ParametrosArquivoSpedFiscalProjection.Morfar ( dto,
                    usuarioIdentity.IdEmpresa );
                await _parametrosArquivoSpedFiscalRepositoryWrite.UpdateAsync ( parametros );
            }
            catch (Exception ex)
            {
                // The error is only logged, and ObterLinhasParaGeracaoDoArquivo goes on to
                // generate the file with the options it received.
                LoggerFactory.CreateLog().LogError("Falha ao Atualizar Parâmetros Arquivo Sped Fiscal", ex);
            }
        }
    }
}
