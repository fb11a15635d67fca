/*
 * Runs Farmácia Popular transactions for a company. A FarmaciaPopular entity is built from a DTO,
 * an authorization is requested from IFarmaciaPopularService, and the result is stored. Later
 * calls reload that entity to confirm the authorization and the receipt, or to reverse it. Each
 * service call sends credentials assembled from the company's Emitente record and the seller's
 * UsuarioFarmaciaPopular record. Adding and updating both re-run the full solicitation, so an
 * update contacts the service again rather than only saving fields. The search methods filter by
 * the caller's company and, in some cases, by situation code, and return DTO projections.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.FarmaciasPopulares;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class FarmaciaPopularAppService : IFarmaciaPopularAppService
        , IPesquisaAtivosEmpresaAppService
        , IAdicionarEmpresaAppService<FarmaciaPopularDto>
        , IAtualizarEmpresaAppService<FarmaciaPopularDto>
    {
        private readonly IRepositoryRead<Usuario> _usuarioRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IFarmaciaPopularIdentificacaoService _farmaciaPopularIdentificacaoService;
        private readonly IFarmaciaPopularService _farmaciaPopularService;
        private readonly IRepositoryWrite<FarmaciaPopular> _farmaciaPopularRepositoryWrite;
        private readonly IRepositoryRead<FarmaciaPopular> _farmaciaPopularRepositoryRead;

        public FarmaciaPopularAppService(IRepositoryRead<Usuario> usuarioRepositoryRead
            , IRepositoryRead<Pessoa> pessoaRepositoryRead
            , IFarmaciaPopularIdentificacaoService farmaciaPopularIdentificacaoService
            , IFarmaciaPopularService farmaciaPopularService
            , IRepositoryWrite<FarmaciaPopular> farmaciaPopularRepositoryWrite
            , IRepositoryRead<FarmaciaPopular> farmaciaPopularRepositoryRead)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _farmaciaPopularIdentificacaoService = farmaciaPopularIdentificacaoService;
            _farmaciaPopularService = farmaciaPopularService;
            _farmaciaPopularRepositoryWrite = farmaciaPopularRepositoryWrite;
            _farmaciaPopularRepositoryRead = farmaciaPopularRepositoryRead;
        }

        public async Task<FarmaciaPopularDto> Adicionar(FarmaciaPopularDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var farmaciaPopular = ExecutarSolicitacao(dto, usuarioIdentity.IdEmpresa);

            await _farmaciaPopularRepositoryWrite.AddAsync(farmaciaPopular);

            return farmaciaPopular.ProjectedAsDto();
        }

        /// <summary>
        /// Shared by Adicionar and Atualizar. It requests a solicitation identification from the
        /// company, patient, prescriber and prescription data, maps the DTO with it, and calls the
        /// service with the seller's credentials and the company's configured environment. It
        /// returns the entity with the authorization attached.
        /// </summary>
        private FarmaciaPopular ExecutarSolicitacao(FarmaciaPopularDto dto, string empresaReferencia)
        {
            // In the test environment, the DTO's EmpresaCnpj is overwritten with a fixed value
            // before the identification request, so the caller's CNPJ is not sent.
            if (AmbienteTeste.IsValid) dto.EmpresaCnpj = "09178868000150";

            // The company is looked up by the caller's IdEmpresa and cast to Emitente, whose
            // Farmacia settings supply the login, password and environment.
            var empresa = _pessoaRepositoryRead.GetById(empresaReferencia.TryParseReferencia()) as Emitente;

            var solicitacao = _farmaciaPopularIdentificacaoService.ObterIdentificacaoSolicitacao(dto.EmpresaCnpj, dto.PacienteCpf, dto.PrescritorCrm, dto.PrescritorUf, dto.DataPrescricao);

            var farmaciaPopular = dto.Morfar(empresaReferencia, solicitacao);

            // The seller is taken from the DTO's UsuarioReferencia, not from the logged-in
            // identity.
            var usuarioFarmacia = ObterUsuarioFarmaciaPopular(dto.UsuarioReferencia.TryParseReferencia(), empresa);

            var autorizacao = _farmaciaPopularService.ExecutarSolicitacao(farmaciaPopular.Solicitacao, usuarioFarmacia, empresa.Farmacia.Ambiente);

            return farmaciaPopular.AdicionarAutorizacao(autorizacao);
        }

        /// <summary>
        /// Combines two credential pairs into one UsuarioFarmacia: the company's Farmacia login and
        /// password, and the seller's Login and SenhaFarmaciaPopular.
        /// </summary>
        private UsuarioFarmacia ObterUsuarioFarmaciaPopular(MongoDB.Bson.ObjectId usuarioReferencia, Emitente empresa)
        {
            var usuarioFarmaciaPopular = _usuarioRepositoryRead.GetById(usuarioReferencia) as UsuarioFarmaciaPopular;

            // Throws a user-facing message when the emitente has no Farmacia settings or they are
            // not marked as configured; this check runs before any credential is read.
            if (empresa.Farmacia.IsNull() || !empresa.Farmacia.FarmaciaPopularConfigurada)
                throw new Exception("Configure o login da Farmácia Popular no cadastro do emitente");

            return UsuarioFarmacia.Criar()
                .SetarUsuarioFarmacia(empresa.Farmacia.Login)
                .SetarSenhaFarmacia(empresa.Farmacia.Senha)
                .SetarUsuarioVendedor(usuarioFarmaciaPopular.Login)
                .SetarSenhaVendedor(usuarioFarmaciaPopular.SenhaFarmaciaPopular);
        }

        /// <summary>
        /// Identical to Adicionar except for UpdateAsync. The solicitation is executed again, so
        /// updating obtains a fresh authorization from the service.
        /// </summary>
        public async Task<FarmaciaPopularDto> Atualizar(FarmaciaPopularDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var farmaciaPopular = ExecutarSolicitacao(dto, usuarioIdentity.IdEmpresa);

            await _farmaciaPopularRepositoryWrite.UpdateAsync(farmaciaPopular);

            return farmaciaPopular.ProjectedAsDto();
        }

        public async Task<IEnumerable<FarmaciaPopularDto>> PesquisarPreAutorizados(IUsuarioIdentity usuarioIdentity, string informacao)
        {
            // Page 1 with size int.MaxValue returns every matching record in a single page, sorted
            // ascending and limited to the caller's company and the given situation code.
            var resultado = await _farmaciaPopularRepositoryRead.Find(
                FarmaciaPopularSpecification.PorCodigoSituacao(EntityBaseEmpresaSpecification<FarmaciaPopular>.PorEmpresa(usuarioIdentity.IdEmpresa), "00S"),
                informacao,
                1,
                int.MaxValue,
                SortType.Ascending);

            return FarmaciaPopularProjection.ProjectedAsCollectionDto(resultado.Lista);
        }

        /// <summary>
        /// Makes two service round trips in order: it confirms the authorization for the given
        /// number and then, if the entity allows it, confirms the receipt.
        /// </summary>
        public async Task<IEnumerable<string>> ConfirmarAutorizacao(long numero, string idFarmaciaPopular)
        {
            var farmaciaPopular = _farmaciaPopularRepositoryRead.GetById(idFarmaciaPopular.TryParseReferencia());

            var confirmacao = farmaciaPopular.GerarConfirmacao(numero);
            var empresa = _pessoaRepositoryRead.GetById(farmaciaPopular.EmpresaReferencia) as Emitente;
            var vendedor = ObterUsuarioFarmaciaPopular(farmaciaPopular.UsuarioReferencia, empresa);

            var confirmacaoAutorizacao = _farmaciaPopularService.ConfirmarAutorizacao(confirmacao, vendedor, empresa.Farmacia.Ambiente);
            // The authorization answer is recorded on the entity before any check, so the finally
            // block persists it even when the receipt step is refused.
            farmaciaPopular.AdicionarConfirmacaoAutorizacao(confirmacaoAutorizacao);

            // The finally block saves the entity whether the method returns or throws, so the
            // service answers recorded so far are kept in both cases.
            try
            {
                // A refused authorization throws with the service's error description, and no
                // receipt request is sent.
                if (!farmaciaPopular.PodeConfirmarRecebimento())
                    throw new Exception(farmaciaPopular.ConfirmacaoAutorizacao.DescricaoMensagemErro);

                var recebimento = farmaciaPopular.GerarRecebimento();
                var confirmacaoRecebimento = _farmaciaPopularService.ConfirmarRecebimento(recebimento, vendedor, empresa.Farmacia.Ambiente);
                farmaciaPopular.AdicionarConfirmacaoRecebimento(confirmacaoRecebimento);

                if (!farmaciaPopular.RecebimentoConfirmado)
                    throw new Exception(farmaciaPopular.ConfirmacaoRecebimento.MensagemRetorno);

                // The linked coupon text is returned in segments split on '@'; for example, "a@b"
                // yields "a" and "b".
                return confirmacaoRecebimento.CupomVinculado.Split('@');
            }
            finally
            {
                await _farmaciaPopularRepositoryWrite.UpdateAsync(farmaciaPopular);
            }
        }

        public async Task<FarmaciaPopularDto> EstornarRecebimento(string idFarmaciaPopular)
        {
            // The reversal is persisted only when EstornoConfirmado is true; a refused reversal
            // throws before UpdateAsync, so its answer is not saved.
            var farmaciaPopular = _farmaciaPopularRepositoryRead.GetById(idFarmaciaPopular.TryParseReferencia());

            Estorno estorno = farmaciaPopular.GerarEstorno();
            var empresa = _pessoaRepositoryRead.GetById(farmaciaPopular.EmpresaReferencia) as Emitente;
            var vendedor = ObterUsuarioFarmaciaPopular(farmaciaPopular.UsuarioReferencia, empresa);

            var confirmacaoEstorno = _farmaciaPopularService.ExecutarEstorno(estorno, vendedor, empresa.Farmacia.Ambiente);

            farmaciaPopular.AdicionarConfirmacaoEstorno(confirmacaoEstorno);

            if (!farmaciaPopular.EstornoConfirmado)
                throw new Exception(farmaciaPopular.ConfirmacaoEstorno.DescricaoMensagemErro);

            await _farmaciaPopularRepositoryWrite.UpdateAsync(farmaciaPopular);

            return farmaciaPopular.ProjectedAsDto();
        }

        public async Task<IEnumerable<MinisterioSaudeDto>> PesquisarAutorizacoesRecebidas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The specifications wrap each other from the inside out: company, then inclusion date
            // between dataInicial and dataFinal, then the given situation code, then only records
            // with no installment generated yet.
            var resultado = await _farmaciaPopularRepositoryRead.FindAsync(FarmaciaPopularSpecification.
                SemParcelaGerada(FarmaciaPopularSpecification.PorCodigoSituacao(FarmaciaPopularSpecification.PorDataInclusao(EntityBaseEmpresaSpecification<FarmaciaPopular>
                .PorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), "00R")));

            return FarmaciaPopularProjection.ProjectedAsCollectionMinisterioSaudeDto(resultado);
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            // Unlike PesquisarPreAutorizados, this pages with the caller's pagina and tamanho
            // (defaults 1 and 30) and sorts by Id descending; PaginaProjection wraps the projected
            // items in the page envelope.
            var resultado = await _farmaciaPopularRepositoryRead.Find(EntityBaseEmpresaSpecification<FarmaciaPopular>.PorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho, SortType.Descending, x => x.Id);

            return PaginaProjection.ProjectedAsDto(resultado, FarmaciaPopularProjection.ProjectedAsCollectionDto(resultado.Lista));
        }
    }
}
