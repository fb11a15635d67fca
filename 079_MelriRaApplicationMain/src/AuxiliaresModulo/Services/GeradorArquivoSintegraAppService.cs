/*
 * Saves the Sintegra form values per company, then builds the domain parameters and generates the
 * file's lines on a separate task. The domain parameters are the period, the purpose, the file's
 * UF and the switches that turn individual record types on or off. The class also lists the UFs
 * offered for the file: recipient UFs taken from the company's movements in a period, plus the
 * company's own UF. ObterParametrosArquivoSintegraDto reloads the saved values so the form can be
 * refilled. As in the EFD service, saving is best-effort and runs before generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using ParametrosArquivoSintegra = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais.ParametrosArquivoSintegra;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GeradorArquivoSintegraAppService : IGeradorArquivoSintegraAppService
    {
        private readonly ISintegraService _sintegraService;
        /// <summary>
        /// The movement and person repositories are used only by ObterUFsDestinatarioMovimentacao.
        /// Generation itself reads its data through the domain Sintegra service.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryBaseWrite<ParametrosArquivoSintegra> _parametrosArquivoSintegraRepositoryWrite;
        private readonly IRepositoryRead<ParametrosArquivoSintegra> _parametrosArquivoSintegraRepositoryRead;

        public GeradorArquivoSintegraAppService(ISintegraService sintegraService,
                                                IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                IRepositoryRead<Pessoa> pessoaRepositoryRead,
                                                IRepositoryBaseWrite<ParametrosArquivoSintegra> parametrosArquivoSintegraRepositoryWrite,
                                                IRepositoryRead<ParametrosArquivoSintegra> parametrosArquivoSintegraRepositoryRead)

        {
            _sintegraService = sintegraService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;

            _parametrosArquivoSintegraRepositoryWrite = parametrosArquivoSintegraRepositoryWrite;
            _parametrosArquivoSintegraRepositoryRead = parametrosArquivoSintegraRepositoryRead;
        }

        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo(GeradorArquivoSintegraDto geradorArquivoSintegraDto, IUsuarioIdentity usuarioIdentity)
        {
            // Save failures are logged inside and swallowed, so generation always proceeds with
            // the values as submitted.
            await AtualizarParametrosArquivoSintegra(geradorArquivoSintegraDto, usuarioIdentity);

            // The DTO and builder names differ, so the mapping is not by name. For example,
            // EscriturarNotaFiscalConsumidor drives register 61 and GerarInventario drives
            // register 74. The chain has no Build call, and the value returned by the last Com
            // method is assigned directly as the parameter object.
            MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra.ParametrosArquivoSintegra parametros = MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra.ParametrosArquivoSintegra.Criar()
                .ComDataInicial(geradorArquivoSintegraDto.DataInicial)
                .ComDataFinal(geradorArquivoSintegraDto.DataFinal)
                .ComFinalidade(geradorArquivoSintegraDto.FinalidadeArquivo)
                .ComUFArquivo(UFProjection.Morfar(geradorArquivoSintegraDto.UFArquivo))
                .ComGerarRegistro51(geradorArquivoSintegraDto.EscriturarRegistro51)
                .ComGerarRegistro53(geradorArquivoSintegraDto.EscriturarRegistro53)
                .ComGerarRegistro60D(geradorArquivoSintegraDto.EscriturarRegistro60D)
                .ComGerarRegistro60R(geradorArquivoSintegraDto.EscriturarRegistro60R)
                .ComGerarRegistro60I(geradorArquivoSintegraDto.EscriturarRegistro60I)
                .ComGerarRegistro61(geradorArquivoSintegraDto.EscriturarNotaFiscalConsumidor)
                .ComGerarRegistro85e86(geradorArquivoSintegraDto.EscriturarExportacaoRegistro85E86)
                .ComGerarRegistro88Ean(geradorArquivoSintegraDto.EscriturarRegistro88Ean)
                .ComGerarRegistro74(geradorArquivoSintegraDto.GerarInventario)
                .ComValorEscriturarRegistro74(geradorArquivoSintegraDto.ValorEscriturarInventario)
                .ComDataRegistro74(geradorArquivoSintegraDto.DataInventario)
                .ComGerarProdutosEstoqueZeradoNegativoRegistro74(geradorArquivoSintegraDto.AdicionarProdutosComEstoqueZeradoOuNegativo)
                .ComZerarValoresIcmsEntradas(geradorArquivoSintegraDto.ZerarValoresIcmsEntradas)
                .ComEscriturarReducaoComoIsentoNaoTributado(geradorArquivoSintegraDto.EscriturarReducaoComoIsentoNaoTributado)
                .ComGerarValorTotalDiarioComoIsentoNaoTributadoRegistro61(geradorArquivoSintegraDto.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61)
                .ComEscriturarFcpNoRegistro54(geradorArquivoSintegraDto.EscriturarFcpNoRegistro54)
                .ComEscriturarPisCofinsNoRegistro54(geradorArquivoSintegraDto.EscriturarPisCofinsNoRegistro54);

            // GerarSintegra returns the lines synchronously, so it runs inside
            // Task.Factory.StartNew and is awaited.
            IEnumerable<string> gerarSintegra = await Task.Factory.StartNew(() =>
            {
                return _sintegraService.GerarSintegra(parametros, usuarioIdentity);
            });

            return gerarSintegra;
        }

        /// <summary>
        /// Filters the company's movements to those that are Concluido, Cancelado or Denegado. The
        /// date test depends on the movement type: NotaFiscalCompra is matched by entry/exit
        /// date-time, and every other type by issue date, both within dataInicial to dataFinal. The
        /// repository returns the recipient UFs of the matching movements, and the result is
        /// materialised as a List so the company's own UF can be appended.
        /// </summary>
        public IEnumerable<UFDto> ObterUFsDestinatarioMovimentacao(IUsuarioIdentity usuarioIdentity, DateTime dataInicial, DateTime dataFinal)
        {
            List<UF> ufsObtidas = _movimentacaoRepositoryRead
                .ObterUFsDestinatarioMovimentacao(
                    EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)
                    .And(
                        MovimentacaoSpecification.PorSituacao<Concluido>()
                            .Or(MovimentacaoSpecification.PorSituacao<Cancelado>()
                                .Or(MovimentacaoSpecification.PorSituacao<Denegado>())
                            )
                        .And(
                            MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(
                                MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)
                            ).Or(MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>(
                                MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal)
                            ))))).ToListEmptyWhenNull();

            // The company Id doubles as the Id of a Pessoa whose main national address gives the
            // emitter's UF. Nothing is caught here, so an Id that is not a valid ObjectId, or a
            // missing address chain, makes the call throw.
            UF ufEmitente = _pessoaRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(usuarioIdentity.IdEmpresa)).Carteira.EnderecoPrincipalNacional.Municipio.Uf;

            // Duplicates are detected by CodigoIbge rather than by object identity. For example,
            // with recipients in SP and RJ and a company in MG, the result is SP, RJ, MG. A
            // company in SP gives SP, RJ. The list is therefore never empty.
            if (!ufsObtidas.Any(x => x.CodigoIbge.Equals(ufEmitente.CodigoIbge)))
            {
                ufsObtidas.Add(ufEmitente);
            }

            return UFProjection.ProjectedAsCollectionDto(ufsObtidas);
        }

        /// <summary>
        /// A missing record and a failed lookup both yield an empty DTO, so the form starts blank
        /// in either case.
        /// </summary>
        public GeradorArquivoSintegraDto ObterParametrosArquivoSintegraDto(string idEmpresa)
        {
            try
            {
                ParametrosArquivoSintegra parametrosArquivoSintegra = _parametrosArquivoSintegraRepositoryRead
                    .FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoSintegra>.PorEmpresa(idEmpresa));

                if (parametrosArquivoSintegra == null)
                    return new GeradorArquivoSintegraDto();

                return ParametrosArquivoSintegraProjection.ProjectedAsDto(parametrosArquivoSintegra);
            }
            catch (Exception) { return new GeradorArquivoSintegraDto(); }
        }

        /// <summary>
        /// Copies the existing record's Id onto the DTO, which also changes the caller's object, so
        /// that Morfar and UpdateAsync write over the company's single stored record. Without an
        /// existing record, the DTO's own Id is kept.
        /// </summary>
        private async Task AtualizarParametrosArquivoSintegra(GeradorArquivoSintegraDto dto, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                ParametrosArquivoSintegra parametrosSintegraExistente = _parametrosArquivoSintegraRepositoryRead
                    .FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoSintegra>.PorEmpresa(usuarioIdentity.IdEmpresa));
                if (parametrosSintegraExistente != null)
                {
                    dto.Id = parametrosSintegraExistente.Id.ToString();
                }

                ParametrosArquivoSintegra parametrosSintegra = ParametrosArquivoSintegraProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
                await _parametrosArquivoSintegraRepositoryWrite.UpdateAsync(parametrosSintegra);
            }
            catch (Exception e)
            {
                // The failure is only logged and never rethrown. The logging namespace is written
                // out in full because this file has no using for it.
                Infrastructure.Crosscutting.Logging.LoggerFactory.CreateLog().LogError("Falha ao Atualizar Parâmetros Arquivo Sintegra", e);
            }
        }
    }
}
