/*
 * Exposes fuel-station operations to mobile clients: listing nozzles, listing fuelings, importing
 * or returning a fueling, issuing a fiscal document and emailing payment slips. Each public method
 * wraps its work in a try/catch that turns any exception into the message stored in
 * ApiData.Exception, leaving Data at its default, so callers must check Exception rather than rely
 * on thrown errors. Fueling state moves through the two repositories for RegistroAbastecimento:
 * Importar marks a record as being invoiced and Retornar unmarks it, each then publishing an event
 * so other listeners can update. Most methods run their synchronous repository work inside
 * Task.Factory.StartNew; EnviarEmail instead awaits its collaborators directly.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Holds no mutable state of its own; every field is injected once in the constructor and only
    /// read afterwards.
    /// </summary>
    public class PostoCombustivelMobileAppService : IPostoCombustivelMobileAppService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IEnvioEmailMobileService _envioEmailMobileService;
        private readonly ICupomFiscalEletronicoMobileService _cupomFiscalEletronicoMobileService;
        private readonly INotaFiscalConsumidorEletronicaMobileService _notaFiscalConsumidorEletronicaMobileService;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryBaseWrite<RegistroAbastecimento> _abastecimentoRepositoryWrite;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IGerarBoletoDePagar _gerarBoletoDePagar;

        private readonly IGeradorArquivoDocumentoFiscalEletronicoMobile _geradorArquivoDocumentoFiscalEletronicoMobile;
        /// <summary>
        /// Licensing data consulted to block MEI installations: per CNPJ in EmitirDocumentoFiscal,
        /// by a global flag in EnviarEmail.
        /// </summary>
        private readonly Habilitacao _habilitacao;

        /// <summary>
        /// Only stores the dependencies, with no null checks, so a missing one surfaces later as an
        /// exception captured in the ApiData of the method that uses it.
        /// </summary>
        public PostoCombustivelMobileAppService(IEventPublisher eventPublisher,
                                                ITanqueRepositoryRead tanqueRepositoryRead,
                                                IPessoaRepositoryRead pessoaRepositoryRead,
                                                IEnvioEmailMobileService envioEmailMobileService,
                                                ICupomFiscalEletronicoMobileService cupomFiscalEletronicoMobileService,
                                                INotaFiscalConsumidorEletronicaMobileService notaFiscalConsumidorEletronicaMobileService,
                                                IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
                                                IRepositoryBaseWrite<RegistroAbastecimento> abastecimentoRepositoryWrite,
                                                IContaRepositoryRead contaRepositoryRead,
                                                IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                IGerarBoletoDePagar gerarBoletoDePagar,
                                                IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile,
                                                Habilitacao habilitacao)
        {
            _eventPublisher = eventPublisher;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _envioEmailMobileService = envioEmailMobileService;
            _cupomFiscalEletronicoMobileService = cupomFiscalEletronicoMobileService;
            _notaFiscalConsumidorEletronicaMobileService = notaFiscalConsumidorEletronicaMobileService;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _abastecimentoRepositoryWrite = abastecimentoRepositoryWrite;
            _habilitacao = habilitacao;
            _contaRepositoryRead = contaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _gerarBoletoDePagar = gerarBoletoDePagar;
            _geradorArquivoDocumentoFiscalEletronicoMobile = geradorArquivoDocumentoFiscalEletronicoMobile;
        }

        public async System.Threading.Tasks.Task<ApiData<IEnumerable<BicoMobileDto>>> ObterBicos(IUsuarioIdentity usuarioIdentity)
        {
            // The repository query is synchronous, so StartNew moves it onto a thread-pool thread
            // and the caller awaits that task.
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var result = new ApiData<IEnumerable<BicoMobileDto>>();

                try
                {
                    // Flattens each active tank of the company into its pumps and each pump into
                    // its nozzles, carrying the tank and pump through an anonymous pair so every
                    // nozzle DTO can report both numbers.
                    var bicos = _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                                                .SelectMany(tanque => tanque.Bombas, (tanque, bomba) => new { tanque, bomba })
                                                .SelectMany(a => a.bomba.Bicos, (a, bico) => new BicoMobileDto
                                                {
                                                    EmpresaReferencia = a.tanque.EmpresaReferencia.ToStringEmptyWhenDefault(),
                                                    Numero = bico.Numero,
                                                    NumeroBomba = a.bomba.Numero,
                                                    NumeroTanque = a.tanque.Numero,
                                                    ProdutoEmpresaReferencia = bico.ProdutoEmpresaReferencia.ToStringEmptyWhenDefault(),
                                                    CombustivelDescricao = bico.ProdutoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                                                    PrecoUnitario = bico.ProdutoEmpresa.Preco.PrecoVendaVigente,
                                                    TabelaPrecoReferencia = bico.TabelaPrecoReferencia.ToStringEmptyWhenDefault()
                                                })
                                                .ToList()
                                                .OrderBy(x => x.Numero).ThenBy(x => x.NumeroBomba).ThenBy(x => x.NumeroTanque);

                    result.Data = bicos;
                }
                catch (Exception e)
                {
                    result.Exception = e.Message;
                }
                return result;
            });
        }

        #region Abastecimentos

        public async System.Threading.Tasks.Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> ObterAbastecimentos(
            string numeroBico, string codigoFrentista, IUsuarioIdentity usuarioIdentity)
        {
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var result = new ApiData<IEnumerable<AbastecimentoMobileDto>>();

                try
                {
                    // The base filter keeps only this company's fuelings whose status is
                    // AguardandoFaturamento and that are not flagged as being invoiced, so a
                    // record marked by Importar no longer appears here.
                    var specificationAbastecimento = AbastecimentoSpecifications.PorNaoEmFaturamento(
                                                  AbastecimentoSpecifications.PorStatus(
                                                        EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(usuarioIdentity.IdEmpresa),
                                                        StatusDoAbastecimento.AguardandoFaturamento));

                    // Null or empty arguments skip the filter; a non-numeric nozzle number makes
                    // Convert.ToInt32 throw, which ends in result.Exception.
                    if (!string.IsNullOrEmpty(numeroBico))
                    {
                        specificationAbastecimento = AbastecimentoSpecifications.PorNumeroBico(specificationAbastecimento, Convert.ToInt32(numeroBico));
                    }

                    if (!string.IsNullOrEmpty(codigoFrentista))
                    {
                        specificationAbastecimento = AbastecimentoSpecifications.PorCodigoFrentista(specificationAbastecimento, codigoFrentista);
                    }

                    // Only the inner Abastecimento of each record is projected, and
                    // ToListEmptyWhenNull yields an empty list rather than null when nothing is
                    // found.
                    var abastecimentos = _abastecimentoRepositoryRead.Find(specificationAbastecimento).Select(x => x.Abastecimento).ToListEmptyWhenNull();

                    // Newest fuelings first, by DataHora descending.
                    result.Data = abastecimentos.OrderByDescending(x => x.DataHora).ProjectedAsMobileCollectionDto();
                }
                catch (Exception e)
                {
                    result.Exception = e.Message;
                }
                return result;
            });
        }

        public async System.Threading.Tasks.Task<ApiData<Impressao>> EmitirDocumentoFiscal(string order, string numeroCaixa, IUsuarioIdentity usuarioIdentity)
        {
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var result = new ApiData<Impressao>();

                try
                {
                    // The order arrives as a JSON string and the cashier number as text; a
                    // malformed value for either throws and is reported through result.Exception.
                    var pedido = new JavaScriptSerializer().Deserialize<PedidoPostoMobileDto>(order);
                    var caixa = Convert.ToInt32(numeroCaixa);

                    // The cast uses as, so a person that is not an Emitente yields null and the
                    // dereference on the next line throws, which is caught like any other failure.
                    var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;

                    // Both flags come from the IBGE code of the state in the emitter's main
                    // national address; either match blocks emission below.
                    var ehMei = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge == 42;
                    var unidadeFederativa = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge == 23;

                    // The per-CNPJ MEI check runs before the state check, so an MEI emitter gets
                    // this message even when its state would also be rejected.
                    if (_habilitacao.DadosArquivoHabilitacao.IsMeiPorCnpj(emitente.CpfCnpj)) { throw new Exception("Função não suportada na versão MEI!"); }

                    if (ehMei || unidadeFederativa) { throw new Exception("Função não suportada na unidade federada!"); }

                    // Loads every Conta with no company filter, and passes them with the company's
                    // configuration into Morfar to build the order that the fiscal services
                    // consume.
                    var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.All());
                    var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

                    // Having any SAT equipment on the point of sale selects the electronic fiscal
                    // coupon, which also takes the cashier number; otherwise an NFC-e is produced
                    // and the cashier number is not used. Both are laid out for an 80 mm printer.
                    result.Data = emitente.PontoDeVenda.Sats.Any()
                        ? _cupomFiscalEletronicoMobileService.CriarCupomFiscalEletronico(
                            emitente, usuarioIdentity.NomeUsuario, pedido.Morfar(contas, configuracao), caixa, LarguraImpressoMobile.ImpressoraFiscal80MM)
                        : _notaFiscalConsumidorEletronicaMobileService.CriarNotaFiscalConsumidorEletronica(
                            emitente, usuarioIdentity, pedido.Morfar(contas, configuracao), LarguraImpressoMobile.ImpressoraFiscal80MM);
                }
                catch (Exception e)
                {
                    result.Exception = e.Message;
                }
                return result;
            });
        }

        /// <summary>
        /// Unlike the other methods there is no StartNew wrapper: the boleto lookup and the email
        /// send are awaited in sequence, and a failure in either leaves Data false.
        /// </summary>
        public async System.Threading.Tasks.Task<ApiData<bool>> EnviarEmail(string envioEmail, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<bool>();

            try
            {
                // This is the installation-wide MEI flag, not the per-CNPJ check used in
                // EmitirDocumentoFiscal.
                if (_habilitacao.DadosArquivoHabilitacao.IsMei) { throw new Exception("Função não suportada na versão MEI!"); }

                var dto = new JavaScriptSerializer().Deserialize<MovimentacaoMobileEnvioEmailDto>(envioEmail);
                // The boletos for the movement are generated first because their printout is
                // attached to the email sent on the next step.
                var impressao = await _gerarBoletoDePagar.ObterBoletos(dto.Id, usuarioIdentity, false);

                await _envioEmailMobileService.EnviarEmail(dto.Email, dto.Id, usuarioIdentity.IdEmpresa, impressao);

                result.Data = true;
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }

        #endregion

        #region Posto Combustível

        #region Importar Abastecimento

        public async System.Threading.Tasks.Task<ApiData<bool>> Importar(string idAbastecimento)
        {
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<bool>();

                try
                {
                    // Importing is only allowed while the record is still AguardandoFaturamento;
                    // an unknown id or any other status gives null and the error message.
                    var registroAbastecimento = _abastecimentoRepositoryRead.FindOne(AbastecimentoSpecifications.PorStatus(
                        AbastecimentoSpecifications.PorIdAbastecimento(EntityBaseSpecification<RegistroAbastecimento>.All(), idAbastecimento),
                        StatusDoAbastecimento.AguardandoFaturamento));

                    if (registroAbastecimento == null)
                    {
                        throw new Exception("Abastecimento não pode ser importado.");
                    }

                    // The record is persisted as being invoiced before the event is published, so
                    // if Publish throws the record stays marked while the caller still receives an
                    // error.
                    _abastecimentoRepositoryWrite.Update(registroAbastecimento.MarcarEmFaturamento());

                    // Tells subscribers to drop this fueling from their pending lists; the event
                    // carries the inner Abastecimento, not the stored record.
                    _eventPublisher.Publish(new RemoverAbastecimentosRequest(new List<IAbastecimento> { registroAbastecimento.Abastecimento }));

                    apiData.Data = true;
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }

                return apiData;
            });
        }
        #endregion

        #region Retornar Abastecimento

        public async System.Threading.Tasks.Task<ApiData<bool>> Retornar(string idAbastecimento)
        {
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<bool>();

                try
                {
                    // No status filter here, unlike Importar, so any existing record with this id
                    // can be returned; only an unknown id fails.
                    var registroAbastecimento = _abastecimentoRepositoryRead.FindOne(AbastecimentoSpecifications.PorIdAbastecimento(EntityBaseSpecification<RegistroAbastecimento>.All(), idAbastecimento));

                    if (registroAbastecimento == null)
                    {
                        throw new Exception("Abastecimento não pode ser retornado.");
                    }

                    // Clearing the invoicing flag lets ObterAbastecimentos list the fueling again
                    // when its status is still AguardandoFaturamento.
                    _abastecimentoRepositoryWrite.Update(registroAbastecimento.DesmarcarEmFaturamento());

                    // The counterpart of the Importar event: subscribers get only the fueling id
                    // and mark it pending again for mobile clients.
                    _eventPublisher.Publish(new TornarAbastecimentosPendentesMobileRequest(new List<string> { registroAbastecimento.Abastecimento.Id }));

                    apiData.Data = true;
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }

                return apiData;
            });
        }

        #endregion

        #endregion
    }
}
