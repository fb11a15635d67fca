/*
 * Generates an inventory file for the caller's company and keeps the options used, per company, so
 * they can be shown again later. ObterArquivo can first save the submitted options through
 * AtualizarParametrosArquivoInventario. It then loads the company record and turns the DTO into
 * service-level generation parameters. It asks IInventarioService to build the inventory and
 * projects the result, together with the company, into an InventarioDto.
 * ObterParametrosArquivoInventarioDto reads the saved options back. Both it and the save locate
 * the stored record with the same by-company specification on the caller's company id.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Threading.Tasks;
using ParametrosArquivoInventario = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais.ParametrosArquivoInventario;
using ParametrosGeracaoInventario = MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario.ParametrosArquivoInventario;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// The two aliases above separate the persisted options record (ParametrosArquivoInventario)
    /// from the input type of the inventory service (ParametrosGeracaoInventario).
    /// </summary>
    public class GeradorArquivoInventarioAppService : IGeradorArquivoInventarioAppService
    {
        private readonly IInventarioService _inventarioService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryBaseWrite<ParametrosArquivoInventario> _parametrosArquivoInventarioRepositoryWrite;
        private readonly IRepositoryRead<ParametrosArquivoInventario> _parametrosArquivoInventarioRepositoryRead;

        public GeradorArquivoInventarioAppService(IInventarioService inventarioService,
                                                  IPessoaRepositoryRead pessoaRepositoryRead,
                                                  IRepositoryBaseWrite<ParametrosArquivoInventario> parametrosArquivoInventarioRepositoryWrite,
                                                  IRepositoryRead<ParametrosArquivoInventario> parametrosArquivoInventarioRepositoryRead)
        {
            _inventarioService = inventarioService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _parametrosArquivoInventarioRepositoryWrite = parametrosArquivoInventarioRepositoryWrite;
            _parametrosArquivoInventarioRepositoryRead = parametrosArquivoInventarioRepositoryRead;
        }

        public async Task<InventarioDto> ObterArquivo( GeradorArquivoInventarioDto geradorArquivoInventarioDto,
                                                       IUsuarioIdentity usuarioIdentity,
                                                       bool deveAtualizarParametrosArquivoInventario = true)
        {
            // The save runs before generation, and any failure in it is logged and swallowed, so
            // the file is still generated when persisting the options fails.
            if ( deveAtualizarParametrosArquivoInventario )
            {
                await AtualizarParametrosArquivoInventario ( geradorArquivoInventarioDto, usuarioIdentity );
            }
           

            // ObjectId.Parse throws on a company id that is not a valid ObjectId string. The
            // loaded company is used only by the projection below.
            var empresa = _pessoaRepositoryRead.GetById ( ObjectId.Parse ( usuarioIdentity.IdEmpresa ) );

            // The fluent builder copies the value basis, the reference date, the zero/negative
            // stock flag, the taxation types and the active-only flag from the DTO.
            var param = ParametrosGeracaoInventario.Criar()
                                                   .ComValorEscriturar ( geradorArquivoInventarioDto.ValorEscriturar )
                                                   .ComData ( geradorArquivoInventarioDto.Data )
                                                   .ComGerarEstoqueZeradoOuNegativo ( geradorArquivoInventarioDto
                                                                                         .GerarEstoqueZeradoOuNegativo )
                                                   .ComTipoTributacao ( geradorArquivoInventarioDto.TiposTributacao )
                                                    .ComMostrarSomenteProdutosAtivos(geradorArquivoInventarioDto.MostrarSomenteProdutosAtivos);

            // The service receives the company as a reference built from the same IdEmpresa
            // string, not the entity loaded above.
            var objectResult = _inventarioService.GerarArquivoInventario ( param, HelperObjectId.TryParseReferencia ( usuarioIdentity.IdEmpresa ) );

            // The projection combines the generated result with the company entity and runs on a
            // task started through Task.Factory.StartNew, which is awaited before returning.
            var arquivo =
                await Task.Factory.StartNew ( () => InventarioProjection.ProjectedAsDto ( objectResult, empresa ) );

            return arquivo;
        }

        /// <summary>
        /// Returns an empty DTO both when no record exists for the company and when any exception
        /// occurs. Callers therefore see the same result in both cases, and the exception is not
        /// logged here.
        /// </summary>
        public GeradorArquivoInventarioDto ObterParametrosArquivoInventarioDto( string idEmpresa )
        {
            try
            {
                var param = _parametrosArquivoInventarioRepositoryRead.FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoInventario>.PorEmpresa(idEmpresa));
                return param == null ? new GeradorArquivoInventarioDto() :
                            ParametrosArquivoInventarioProjection.ProjectedAsDto(param);
            }
            catch (Exception ex)
            {
                return new GeradorArquivoInventarioDto();
            }
        }

        private async Task AtualizarParametrosArquivoInventario( GeradorArquivoInventarioDto dto, IUsuarioIdentity usuarioIdentity )
        {
            try
            {
                // The stored record's Id is copied onto the incoming DTO, which also changes the
                // caller's object. This makes the mapped entity carry the existing Id, so
                // UpdateAsync targets that record. When nothing is stored, dto.Id stays as the
                // caller sent it.
                var paramBancoDados =
                    _parametrosArquivoInventarioRepositoryRead
                        .FindOne( EntityBaseEmpresaSpecification<ParametrosArquivoInventario>.PorEmpresa( usuarioIdentity.IdEmpresa ) );

                if(paramBancoDados != null)
                {
                    dto.Id = paramBancoDados.Id.ToString();
                }

                var param = ParametrosArquivoInventarioProjection.Morfar( dto, usuarioIdentity.IdEmpresa );
                await _parametrosArquivoInventarioRepositoryWrite.UpdateAsync( param );
            }
            catch (Exception ex)
            {
                // The error is only logged and not rethrown, so ObterArquivo continues to
                // generation.
                LoggerFactory.CreateLog().LogError("Falha ao Atualizar Parâmetros Arquivo Inventário", ex);
            }
        }
    }
}
