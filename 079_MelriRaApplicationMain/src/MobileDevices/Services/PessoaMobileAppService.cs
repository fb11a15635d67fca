/*
 * Serves mobile requests for people records: card administrators, extra information, pending
 * receivable installments, client search by phone, paged listing and client saving. Every public
 * operation runs inside a try/catch and returns an ApiData, so failures reach the caller as the
 * exception message in Exception rather than as a thrown error. Client results are enriched by
 * SetarValorAtraso, which queries each person's pending installments to derive remaining credit
 * and overdue amount. PreencherValorAtraso applies it to a whole list. SalvarCliente either
 * updates an existing record or, for a new one, first runs VerificarDuplicidadeDocumento, which
 * may return an authorization for a repeated document or abort the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Flags;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Application service behind IPessoaMobileAppService that turns repository entities into
    /// mobile DTOs wrapped in ApiData.
    /// </summary>
    public class PessoaMobileAppService : IPessoaMobileAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IOutrasInformacoesService _outrasInformacoesService;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        /// <summary>
        /// Its DadosArquivoHabilitacao.IsMei flag changes which people the paged Obter returns and
        /// which of them get credit balances.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        private readonly IPessoaAppService _pessoaAppService;

        public PessoaMobileAppService(IPessoaRepositoryRead pessoaRepositoryRead,
                                      IPessoaRepositoryWrite pessoaRepositoryWrite,
                                      IUsuarioRepositoryRead usuarioRepositoryRead,
                                      IOutrasInformacoesService outrasInformacoesService,
                                      IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
                                      Habilitacao habilitacao,
                                      IPessoaAppService pessoaAppService)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _outrasInformacoesService = outrasInformacoesService;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _habilitacao = habilitacao;
            _pessoaAppService = pessoaAppService;
        }

        public async Task<ApiData<IEnumerable<AdministradoraCartaoMobileDto>>> ObterAministradorasCartao()
        {
            var result = new ApiData<IEnumerable<AdministradoraCartaoMobileDto>>();

            try
            {
                // Specifications are composed by wrapping: the card-administrator filter is
                // narrowed to active records before the query runs.
                var administradoras = await _pessoaRepositoryRead.FindAsync(PessoaSpecifications.PorAtivo(PessoaSpecifications.AdministradoraCartao()));
                result.Data = AdministradoraCartaoMobileProjection.ProjectedAsAdministradoraCartaoMobileCollectionDto(administradoras);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public async Task<ApiData<PessoaOutrasInformacoesDto>> ObterOutrasInformacoes(string pessoaReferencia)
        {
            var result = new ApiData<PessoaOutrasInformacoesDto>();

            try
            {
                // The outras-informacoes service call is synchronous, so it is started on a
                // separate task that this method can await.
                var task = Task.Factory.StartNew(() => _outrasInformacoesService.ObterOutrasInformacoes(pessoaReferencia));
                var outrasInformacoes = await task;
                result.Data = PessoaOutrasInformacoesProjection.ProjectedAsDto(outrasInformacoes);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public async Task<ApiData<IEnumerable<ParcelaMobileDto>>> ObterRecebimentosPendentes(string pessoaReferencia)
        {
            ApiData<IEnumerable<ParcelaMobileDto>> result = new ApiData<IEnumerable<ParcelaMobileDto>>();

            try
            {
                // The filter is built inside out: active installments, then those of this person,
                // then only those still pending.
                var specification = ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaReferencia));
                IEnumerable<ParcelaRecebimento> recebimentos = await _parcelaRecebimentoRepositoryRead.FindAsync(specification);
                // Sorted by due date so the earliest installment comes first in the mobile list.
                result.Data = ParcelaMobileProjection.ProjectedAsMobileCollectionDto(recebimentos.OrderBy(parcela => parcela.Vencimento));
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public async Task<ApiData<IEnumerable<PessoaMobileDto2>>> ObterClientesPorTelefone(string telefone)
        {
            var result = new ApiData<IEnumerable<PessoaMobileDto2>>();

            try
            {
                // Only active clients are searched, using the phone reduced to its digits as the
                // search text, page 1 with at most 100 records; further matches are not returned.
                var pages = await _pessoaRepositoryRead.Find(PessoaSpecifications.PorTipoCadastro(EntitySpecification<Pessoa>.Ativo(), TipoPessoaCadastro.Cliente), telefone.ApenasNumeros(), 1, 100);
                var data = Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection.ProjectedAsCollectionMobileDto(pages.Lista).ToListEmptyWhenNull();

                // Runs one installment query per client found, so the cost grows with the number
                // of results.
                PreencherValorAtraso(data);

                result.Data = data;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public ApiData<PessoaMobileDto2> Obter(string pessoaReferencia, TipoPessoaCadastro tipoCadastro)
        {
            var result = new ApiData<PessoaMobileDto2>();

            try
            {
                var dto = Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection.ProjectedAsMobileDto(_pessoaRepositoryRead.FindOne(PessoaSpecifications.PorTipoCadastro(PessoaSpecifications.PorId(pessoaReferencia), tipoCadastro)));

                // Credit balances only make sense for clients, so other registration types come
                // back without them.
                if (tipoCadastro == TipoPessoaCadastro.Cliente)
                {
                    SetarValorAtraso(dto);
                }

                result.Data = dto;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public async Task<ApiData<IEnumerable<PessoaMobileDto2>>> Obter(short pagina, int registros, TimeSpan versao, TipoPessoaCadastro tipoCadastro)
        {
            var result = new ApiData<IEnumerable<PessoaMobileDto2>>();

            try
            {
                var specification = PessoaSpecifications.PorTipoCadastro(EntitySpecification<Pessoa>.Ativo(), tipoCadastro);
                // A zero or negative version means a full load of active records. A positive one
                // switches to an incremental load of all records, inactive included, whose version
                // is greater, so deactivations also reach the device.
                if (versao > TimeSpan.Zero)
                {
                    specification = PessoaSpecifications.PorTipoCadastro(PessoaSpecifications.VersaoMaior(EntitySpecification<Pessoa>.All(), versao), tipoCadastro);
                }
                var page = await _pessoaRepositoryRead.Find(specification, string.Empty, pagina, registros);
                var dtos = Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection.ProjectedAsCollectionMobileDto(page.Lista).ToListEmptyWhenNull();

                // In MEI mode a client listing also appends the non-emitente active people that
                // have no registration type, using the same page and size, so one page can hold up
                // to twice registros entries.
                if (_habilitacao.DadosArquivoHabilitacao.IsMei && tipoCadastro == TipoPessoaCadastro.Cliente)
                {
                    var outros = await _pessoaRepositoryRead.Find(PessoaSpecifications.PorSemTipoCadatro(PessoaSpecifications.ExcetoEmitente(EntitySpecification<Pessoa>.Ativo())), string.Empty, pagina, registros);
                    var lista = Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection.ProjectedAsCollectionMobileDto(outros.Lista).ToListEmptyWhenNull();
                    dtos.AddRange(lista);
                }

                // In MEI mode only DTOs flagged IsCliente get balances, whatever tipoCadastro was
                // asked. Otherwise balances are filled only when clients were requested.
                if (_habilitacao.DadosArquivoHabilitacao.IsMei)
                {
                    PreencherValorAtraso(dtos.Where(x => x.IsCliente));
                }
                else if (tipoCadastro == TipoPessoaCadastro.Cliente)
                {
                    PreencherValorAtraso(dtos);
                }

                result.Data = dtos;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        private void PreencherValorAtraso(IEnumerable<PessoaMobileDto2> dtos)
        {
            foreach (var dto in dtos)
            {
                SetarValorAtraso(dto);
            }
        }

        private void SetarValorAtraso(PessoaMobileDto2 dto)
        {
            var parcelas = _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), dto.Id))).ToListEmptyWhenNull();
            // Example: limit 1000 with pending installments of 300 and 200 gives a balance of 500;
            // if only the 200 one is late, ValorAtraso is 200. The balance goes negative when
            // pending installments exceed the limit.
            dto.SaldoLimiteCredito = dto.LimiteCredito - parcelas.Sum(x => x.Valor);
            dto.ValorAtraso = parcelas.Where(a => a.Atrasada).Sum(x => x.Valor);
        }

        public async Task<ApiData<PessoaMobileDto2>> SalvarCliente(PessoaMobileDto2 dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<PessoaMobileDto2>();

            try
            {
                // The lookup is by id alone, without an active filter, so an inactive record is
                // found here and rejected below instead of being added again.
                var pessoaDaBase = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorId(dto.Id));
                if (pessoaDaBase.IsNotNull())
                {
                    if (!pessoaDaBase.Ativo)
                    {
                        // Thrown messages are caught below and returned to the device as the
                        // ApiData exception text.
                        throw new Exception("Cadastro desativado no servidor.");
                    }

                    if (pessoaDaBase.Is<Emitente>())
                    {
                        throw new Exception("Cadastro de emitente só pode ser alterado pelo sistema.");
                    }

                    // The record is updated as Juridica or Fisica according to the stored record's
                    // kind, not the DTO. The DTO is first turned into an entity with no
                    // authorization.
                    pessoaDaBase = pessoaDaBase.IsJuridica ? pessoaDaBase.To<Juridica>().AtualizarPessoa(PessoaMobileProjection.Morfar(dto, null)) : pessoaDaBase.To<Fisica>().AtualizarPessoa(PessoaMobileProjection.Morfar(dto, null));

                    await _pessoaRepositoryWrite.UpdateAsync(pessoaDaBase);
                    result.Data = Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection.ProjectedAsMobileDto(pessoaDaBase);
                    // The update path returns early, so the duplicate-document check runs only
                    // when a new record is created.
                    return result;
                }

                // Yields null when the document is unused, or an authorization when the user may
                // repeat it; it throws otherwise, which stops the insert.
                var autorizacao = VerificarDuplicidadeDocumento(dto, usuarioIdentity);

                var cliente = PessoaMobileProjection.Morfar(dto, autorizacao);

                await _pessoaRepositoryWrite.AddAsync(cliente);
                result.Data = Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection.ProjectedAsMobileDto(cliente);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        private Autorizacao VerificarDuplicidadeDocumento(PessoaMobileDto2 dto, IUsuarioIdentity usuarioIdentity)
        {
            Autorizacao autorizacao;
            // A null CpfCnpj becomes an empty string before the comparison.
            var documento = dto.CpfCnpj.ToStringEmptyWhenNull();

            // Each call loads the full document list from the repository and checks it against the
            // value after RemoveCaracteresAlfanumerico.
            if (!_pessoaRepositoryRead.ObterDocumentos().Contains(documento.RemoveCaracteresAlfanumerico()))
            {
                return null;
            }

            // The user is found by the identity's name, and the right is tested for the identity's
            // company in the Pessoa module.
            var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorNome(usuarioIdentity.NomeUsuario));
            if (usuario.TestarDireito(usuarioIdentity.IdEmpresa, new Infrastructure.Crosscutting.Module.Pessoa(), new PermitirDocumentoDuplicado()))
            {
                autorizacao = ObterAutorizacaoDocumentoDuplicado(usuarioIdentity.NomeUsuario);
            }
            else
            {
                // The message names the client and shows the document as typed, before
                // RemoveCaracteresAlfanumerico.
                throw new Exception(string.Format("Cliente '{0}': documento {1} já cadastrado em outra pessoa!", dto.Nome, documento));
            }

            return autorizacao;
        }

        private static Autorizacao ObterAutorizacaoDocumentoDuplicado(string nomeUsuario)
        {
            // The authorization records the user name, the current local time and the
            // PermitirDocumentoDuplicado right that allowed the repeat.
            return AutorizacaoFactory.Init()
                                     .SetarNomeUsuario(nomeUsuario)
                                     .SetarData(DateTime.Now)
                                     .SetarDireito(new PermitirDocumentoDuplicado())
                                     .Criar();
        }
    }
}
