/*
 * Application service for people records: it saves and loads people as DTOs and keeps their image
 * and document attachments in folders beside the executable. On every add or update, the base CRUD
 * write runs first and the attachments for the resulting id are written after it. Read methods
 * project entities to DTOs and enrich them with lookups: accounts, custom types, service names and
 * a credit-limit balance worked out from the person's pending receivable installments. Other
 * members cover movement, commission and contract history, mobile endpoints that return an ApiData
 * carrying either data or an exception message, customer credit and cashback ledgers, and
 * anonymization. No mutable state is shared between calls beyond the injected repositories and the
 * attachment folders on disk.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Comissoes;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// People service built on the generic CRUD service. The base class receives the person read
    /// and write repositories and exposes them as _repositoryRead and _repositoryWrite. Every other
    /// dependency is held in a readonly field for the lookups and ledger writes below.
    /// </summary>
    public class PessoaAppService :
        CrudAppService<Pessoa, PessoaDto>, IPessoaAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<TipoPersonalizado> _tipoPersonalizadoRepositoryRead;
        /// <summary>
        /// Receivable installments, read to compute each client's pending and overdue totals and to
        /// find installments to cancel.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private readonly IRepositoryRead<Comissao> _comissaoRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        /// <summary>
        /// Writes the customer store-credit ledger. Balances are the sum of item values, so zeroing
        /// a balance is done by adding a debit item rather than deleting entries.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCliente> _itemDebitoCreditoRepositoryWrite;
        private readonly IRepositoryRead<ItemCreditoDebitoCliente> _itemDebitoCreditoRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryRead;
        /// <summary>
        /// Writes the cashback ledger, which follows the same additive rule as the customer credit
        /// ledger.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IOutrasInformacoesService _outrasInformacoesService;
        /// <summary>
        /// Licensing data for the head office (Matriz), used to overwrite an emitente's name, state
        /// registration, phone and address on update.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        /// <summary>
        /// Persists the receivable installments that are generated, or cancelled, for store credit.
        /// </summary>
        private readonly IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;
        private readonly IRepositoryRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;

        /// <summary>
        /// Directory of the running process's main module, so attachment folders sit beside the
        /// executable and not in the current working directory. It is recomputed on each access.
        /// </summary>
        private string PastaExecutavel
        {
            get
            {
                return Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            }
        }
        /// <summary>
        /// Folder holding person images, each saved as "{id}-{n}.png".
        /// </summary>
        private string PastaImagens
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Anexos", "Pessoas", "Imagens");
            }
        }
        /// <summary>
        /// Folder holding other person files, each saved as "{id}-{original name}".
        /// </summary>
        private string PastaArquivos
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Anexos", "Pessoas", "Arquivos");
            }
        }

        /// <summary>
        /// Receives every repository and service by injection and forwards the person read and
        /// write repositories to the CRUD base class.
        /// </summary>
        public PessoaAppService(IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<TipoPersonalizado> tipoPersonalizadoRepository,
            IPessoaRepositoryWrite pessoaRepositoryWrite, IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IGestaoContratoRepositoryRead gestaoContratoRepositoryRead, IRepositoryRead<Comissao> comissaoRepositoryRead, IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IRepositoryBaseWrite<ItemCreditoDebitoCliente> itemDebitoCreditoRepositoryWrite, IRepositoryRead<ItemCreditoDebitoCliente> itemDebitoCreditoRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead, IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryRead,
            IRepositoryBaseWrite<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryWrite, IOutrasInformacoesService outrasInformacoesService,
            Habilitacao habilitacao, IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead, IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite, IRepositoryRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead) : base(pessoaRepositoryRead, pessoaRepositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            _relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _tipoPersonalizadoRepositoryRead = tipoPersonalizadoRepository;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _gestaoContratoRepositoryRead = gestaoContratoRepositoryRead;
            _comissaoRepositoryRead = comissaoRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _itemDebitoCreditoRepositoryWrite = itemDebitoCreditoRepositoryWrite;
            _itemDebitoCreditoRepositoryRead = itemDebitoCreditoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _itemDebitoCreditoCashbackRepositoryRead = itemDebitoCreditoCashbackRepositoryRead;
            _itemDebitoCreditoCashbackRepositoryWrite = itemDebitoCreditoCashbackRepositoryWrite;
            _outrasInformacoesService = outrasInformacoesService;
            _habilitacao = habilitacao;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
        }

        #region Crud

        /// <summary>
        /// A new person may not be flagged as emitente. The assertion throws before anything is
        /// stored.
        /// </summary>
        public override async Task<PessoaDto> Adicionar(PessoaDto pessoaDto)
        {
            AssertionConcern.AssertArgumentFalse(pessoaDto.Juridica.Emitente.IsEmitente, string.Format(Messages.exception_Invalido, "Pessoa"));
            // The base add runs first. Its result carries the stored id, which is needed to name
            // the attachment files.
            var result = await base.Adicionar(pessoaDto);
            // Rebuilds the domain entity from the saved DTO so its Adicionar step runs on
            // persisted data.
            var pessoa = PessoaProjection.Morfar(result, true);
            pessoa.Adicionar();
            // Attachments are written after the person is stored. Failures on individual files are
            // logged inside the attachment helpers and are not thrown.
            SalvarAnexos(pessoaDto, pessoa.Id.ToStringEmptyWhenDefault());
            return result;
        }

        public override async Task<PessoaDto> Atualizar(PessoaDto pessoaDto)
        {
            // Must run before the base update, because it can rewrite name, modules, MEI flag,
            // state registration, phone and address in the DTO that is then saved.
            ValidarEmitente(pessoaDto);
            var result = await base.Atualizar(pessoaDto);
            var pessoa = PessoaProjection.Morfar(result, true);
            pessoa.Atualizar();
            SalvarAnexos(pessoaDto, pessoa.Id.ToStringEmptyWhenDefault());
            return result;
        }

        #endregion

        #region Metodo outros

        /// <summary>
        /// Sums every ledger item of the person and records one manual debit item for that total.
        /// With items 100, 50 and -30, the total is 120 and a debit of 120 is added. The work runs
        /// on a pool thread and any error is logged and swallowed, so the caller never sees a
        /// failure. A person with no items gets no entry.
        /// </summary>
        public async Task ZerarCreditosCliente(string pessoaReferencia)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    var creditos = _itemDebitoCreditoRepositoryRead.GetByFields(x => x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)));

                    if (!creditos.Any())
                    {
                        return;
                    }

                    var totalCreditos = creditos.Sum(x => x.Valor);

                    var itemDebito = new ItemDebitoClienteManual(HelperObjectId.TryParseReferencia(pessoaReferencia), totalCreditos);

                    _itemDebitoCreditoRepositoryWrite.Add(itemDebito);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao zerar o total de créditos. Pessoa ID {pessoaReferencia}", ex);
                }
            });

        }

        /// <summary>
        /// Marks one customer credit item as already having produced an account movement. A missing
        /// item is ignored, and errors are logged and swallowed.
        /// </summary>
        public async Task AtualizarMovimentoContaCreditosCliente(string creditoReferencia)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    var itemCreditoCliente = _itemDebitoCreditoRepositoryRead.GetByFields(
                        x => x.Id.Equals(HelperObjectId.TryParseReferencia(creditoReferencia))).FirstOrDefault();

                    if (!HelperObject.IsNotNull(itemCreditoCliente))
                    {
                        return;
                    }

                    itemCreditoCliente.MovimentoConta = true;

                    _itemDebitoCreditoRepositoryWrite.Update(itemCreditoCliente);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao atualizar o crédito cliente. Credito ID {creditoReferencia}", ex);
                }
            });
        }

        /// <summary>
        /// Runs for updates only: a null or transient DTO skips every check. The stored record
        /// decides the rules, so the incoming DTO cannot turn an existing emitente into a regular
        /// person, and it must keep the stored CNPJ.
        /// </summary>
        private void ValidarEmitente(PessoaDto pessoaDto)
        {
            if (HelperObject.IsNull(pessoaDto) || pessoaDto.IsTransient())
            {
                return;
            }

            var pessoaOld = _pessoaRepositoryRead.GetById(ObjectId.Parse(pessoaDto.Id));

            var emitente = pessoaOld as Emitente;

            // Neither the stored record nor the DTO is an emitente, so there is nothing to
            // enforce.
            if (HelperObject.IsNull(emitente) && !pessoaDto.Juridica.Emitente.IsEmitente)
            {
                return;
            }

            AssertionConcern.AssertArgumentTrue(pessoaDto.Juridica.Emitente.IsEmitente,
                string.Format(Messages.exception_Invalido, "Pessoa"));

            AssertionConcern.AssertArgumentTrue(pessoaDto.Juridica.Cnpj.Equals(emitente.Cnpj),
                string.Format(Messages.exception_Invalido, "Pessoa"));

            // Name, additional modules and the MEI flag always come from the stored emitente, so
            // values edited in the DTO for these fields are discarded.
            pessoaDto.Nome = emitente.Nome;

            pessoaDto.Juridica.Emitente.ModulosAdicionais = emitente.ModulosAdicionais.ToListEmptyWhenNull();

            pessoaDto.Juridica.Emitente.HabilitadoMei = emitente.ObterHabilitadoMEI();

            // An 11-character head-office document is the length of a CPF. In that case the state
            // registration number is taken from the licensing data, replacing a null-object IE
            // with a real instance first.
            if (_habilitacao.DadosArquivoHabilitacao.Matriz.Cnpj.RemoveCaracteresAlfanumerico().Length == 11)
            {
                if (pessoaDto.Ie is IEDtoNull)
                {
                    pessoaDto.Ie = new IEDto();
                }

                pessoaDto.Ie.Numero = _habilitacao.DadosArquivoHabilitacao.Matriz.InscricaoEstadual;
            }

            // Only an emitente that the licensing data reports as MEI by this document gets its
            // name, phone and address replaced from the head office below.
            if (!_habilitacao.DadosArquivoHabilitacao.IsMeiPorCnpj(emitente.CpfCnpj))
            {
                return;
            }

            pessoaDto.Nome = _habilitacao.DadosArquivoHabilitacao.Matriz.RazaoSocial;

            // Null-object DTOs are swapped for real instances before their fields are written.
            if (pessoaDto.TelefonePrincipal is TelefoneDtoNull)
            {
                pessoaDto.TelefonePrincipal = new TelefoneDto();
            }

            pessoaDto.TelefonePrincipal.Numero = _habilitacao.DadosArquivoHabilitacao.Matriz.Telefone;

            if (pessoaDto.EnderecoPrincipal is EnderecoDtoNull)
            {
                pessoaDto.EnderecoPrincipal = new EnderecoDto();
            }

            pessoaDto.EnderecoPrincipal.Bairro = _habilitacao.DadosArquivoHabilitacao.Matriz.Endereco.Bairro.ToStringEmptyWhenNull();
            pessoaDto.EnderecoPrincipal.Cep = _habilitacao.DadosArquivoHabilitacao.Matriz.Endereco.Cep.ToStringEmptyWhenNull();
            pessoaDto.EnderecoPrincipal.Complemento = _habilitacao.DadosArquivoHabilitacao.Matriz.Endereco.Complemento.ToStringEmptyWhenNull();
            pessoaDto.EnderecoPrincipal.Logradouro = _habilitacao.DadosArquivoHabilitacao.Matriz.Endereco.Logradouro.ToStringEmptyWhenNull();
            pessoaDto.EnderecoPrincipal.Numero = _habilitacao.DadosArquivoHabilitacao.Matriz.Endereco.Numero.ToStringEmptyWhenNull();

            // The municipality is resolved from the head office's IBGE code, and the country comes
            // from that municipality's state.
            var municipio = MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(_habilitacao.DadosArquivoHabilitacao.Matriz.Endereco.CodigoIbgeMunicipio);
            pessoaDto.EnderecoPrincipal.Municipio = municipio.ProjectedAsDto();
            pessoaDto.EnderecoPrincipal.Pais = municipio.Uf.Pais.ProjectedAsDto();
        }

        /// <summary>
        /// Builds a blank DTO with all lookup lists filled, for a new-person form. No user identity
        /// is passed.
        /// </summary>
        public async Task<PessoaDto> ObterDto()
        {
            return await AtualizarDto(null, new PessoaDto());
        }

        /// <summary>
        /// Prepares a DTO for editing. For a stored person, the incoming DTO is replaced by a fresh
        /// projection from the repository, so any unsaved edits in it are dropped. Lookups such as
        /// accounts, documents and custom types are then attached, and the credit balance is
        /// computed where it applies.
        /// </summary>
        public async Task<PessoaDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, PessoaDto pessoaDto)
        {
            AssertionConcern.AssertArgumentNotNull(pessoaDto, "PessoaDto");
            AssertionConcern.AssertArgumentFalse(pessoaDto is PessoaDtoNull, string.Format(Messages.exception_Invalido, "PessoaDto"));

            if (!pessoaDto.IsTransient())
            {
                pessoaDto = PessoaProjection.ProjectedAsDto(_pessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(ObjectId.Parse(pessoaDto.Id))));

                // Fetches all referenced services in one query, then links each service credit to
                // its matching service DTO by id. A credit whose service is not found gets a null
                // Servico.
                if (pessoaDto.CreditosServicos.Any())
                {
                    var servicos = pessoaDto.CreditosServicos.Select(x => HelperObjectId.TryParseReferencia(x.ServicoReferencia));

                    var produtosServicos = _produtoServicoRepositoryRead.GetIn(servico => servico.Id, servicos.ToList()).ProjectedAsCollectionDto();

                    foreach (var pessoaDtoCreditosServico in pessoaDto.CreditosServicos)
                    {
                        pessoaDtoCreditosServico.Servico = produtosServicos.FirstOrDefault(x => x.Id.Equals(pessoaDtoCreditosServico.ServicoReferencia));
                    }
                }
            }

            AtualizarClienteConsumidor(usuarioIdentity, pessoaDto);

            PreencherContas(pessoaDto);

            pessoaDto.Documentos = _pessoaRepositoryRead.ObterDocumentos();

            // A null-object Personalizado is replaced so that the Tipos list can be assigned. Only
            // active custom types of module 10 or module 0 are offered.
            pessoaDto.Personalizado = HelperObject.Is<PersonalizadoDtoNull>(pessoaDto.Personalizado) ? new PersonalizadoDto() : pessoaDto.Personalizado;
            pessoaDto.Personalizado.Tipos = _tipoPersonalizadoRepositoryRead.Find(TipoPersonalizadoSpecification.And(
                EntitySpecification<TipoPersonalizado>.Ativo(),
                TipoPersonalizadoSpecification.Or(TipoPersonalizadoSpecification.PorModulo(10), TipoPersonalizadoSpecification.PorModulo(0)))
                ).ProjectedAsCollectionDto();

            // The balance is skipped for the system-reserved consumer and for card administrators.
            // A missing Juridica or AdministradoraCartao counts as "not an administrator".
            if (!pessoaDto.ConsumidorReservadoSistema && (pessoaDto.Juridica?.AdministradoraCartao?.Is<AdministradoraCartaoDtoNull>() ?? true))
            {
                AtualizarSaldoLimiteCredito(pessoaDto.Cliente, pessoaDto.Id);
            }

            // For an industry collaborator, only the employer's name is resolved for display.
            if (!string.IsNullOrWhiteSpace(pessoaDto.Fisica.ColaboradorIndustria.EmpresaReferencia))
            {
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pessoaDto.Fisica.ColaboradorIndustria.EmpresaReferencia));
                pessoaDto.Fisica.ColaboradorIndustria.Empresa = empresa.Nome;
            }

            // The DTO is already complete at this point. The task only wraps it.
            return await Task.Factory.StartNew(() => pessoaDto);
        }

        /// <summary>
        /// Offers every active account. If the client's own linked account is not among them, for
        /// example because it is inactive, it is fetched by id and appended, so the current
        /// selection can still be shown.
        /// </summary>
        private void PreencherContas(PessoaDto pessoaDto)
        {
            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()).ToListEmptyWhenNull();

            var contaReferencia = pessoaDto.Cliente.ContaReferencia;

            if (!string.IsNullOrEmpty(contaReferencia) && contas.All(x => !x.Id.ToStringEmptyWhenDefault().Equals(contaReferencia)))
            {
                var conta = _contaRepositoryRead.GetById(contaReferencia.TryParseReferencia());

                if (conta.IsNotNull())
                {
                    contas.Add(conta);
                }
            }

            pessoaDto.Contas = contas.ProjectedAsCollectionDto();
        }

        /// <summary>
        /// The system-reserved consumer gets the address of the user's company. This dereferences
        /// usuarioIdentity and parses its IdEmpresa.
        /// </summary>
        private void AtualizarClienteConsumidor(IUsuarioIdentity usuarioIdentity, PessoaDto pessoaDto)
        {
            if (!pessoaDto.ConsumidorReservadoSistema)
            {
                return;
            }

            var pessoaEmpresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));

            pessoaDto.EnderecoPrincipal = EnderecoProjection.ProjectedAsDto(pessoaEmpresa.Carteira.EnderecoPrincipalNacional);
        }

        /// <summary>
        /// Computes the available credit as LimiteCredito minus all pending installments, and the
        /// amount overdue as the sum of those flagged Atrasada. With a limit of 1000 and pending
        /// installments of 300 and 200, where the 200 is overdue, SaldoLimiteCredito is 500 and
        /// ValorEmAtraso is 200. An empty reference leaves the DTO untouched.
        /// </summary>
        private void AtualizarSaldoLimiteCredito(ClienteDto clienteDto, string pessoaReferencia)
        {
            if (string.IsNullOrEmpty(pessoaReferencia))
            {
                return;
            }

            var valorTotalRecebimentosPendentes = ObterValorTotalRecebimentosPendentesPorPessoa(pessoaReferencia);

            if (valorTotalRecebimentosPendentes == null)
            {
                return;
            }

            clienteDto.SaldoLimiteCredito = clienteDto.LimiteCredito - valorTotalRecebimentosPendentes.Sum(x => x.Valor);

            clienteDto.ValorEmAtraso = valorTotalRecebimentosPendentes.Where(a => a.Atrasada).Sum(x => x.Valor);
        }

        /// <summary>
        /// Returns only the client part of a person. Card administrators are returned without a
        /// balance. A person without any registration type whose client is exactly the null object
        /// gets a new ClienteDto, so a balance can still be shown.
        /// </summary>
        public ClienteDto ObterClienteDto(string pessoaReferencia)
        {
            var pessoa = _pessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(ObjectId.Parse(pessoaReferencia)));

            var clienteDto = pessoa.Cliente.ProjectedAsDto();

            if (pessoa.IsJuridica && pessoa.To<Juridica>().AdministradoraCartao.IsNotNull())
            {
                return clienteDto;
            }

            if (clienteDto.IsNot<ClienteDtoNull>())
            {
                AtualizarSaldoLimiteCredito(clienteDto, pessoaReferencia);
            }

            if (clienteDto.IsExactlyObject<ClienteDtoNull>() && pessoa.PessoaSemTipoCadastro)
            {
                clienteDto = new ClienteDto();
                AtualizarSaldoLimiteCredito(clienteDto, pessoaReferencia);
            }

            return clienteDto;
        }

        /// <summary>
        /// Same rules as ObterClienteDto, applied to the full person DTO. An empty reference
        /// returns a PessoaDtoNull instead of querying.
        /// </summary>
        public PessoaDto ObterPessoaPorId(string pessoaReferencia)
        {
            if (pessoaReferencia.IsNullOrEmpty())
            {
                return new PessoaDtoNull();
            }

            var pessoa = _pessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(ObjectId.Parse(pessoaReferencia)));
            var pessoaDto = pessoa.ProjectedAsDto();

            if (pessoa.IsJuridica && pessoa.To<Juridica>().AdministradoraCartao.IsNotNull())
            {
                return pessoaDto;
            }

            if (pessoaDto.Cliente.IsNot<ClienteDtoNull>())
            {
                AtualizarSaldoLimiteCredito(pessoaDto.Cliente, pessoaReferencia);
            }

            if (pessoaDto.Cliente.IsExactlyObject<ClienteDtoNull>() && pessoa.PessoaSemTipoCadastro)
            {
                pessoaDto.Cliente = new ClienteDto();
                AtualizarSaldoLimiteCredito(pessoaDto.Cliente, pessoaReferencia);
            }

            return pessoaDto;
        }

        /// <summary>
        /// Looks up an active person by document after the document text passes through
        /// RemoveCaracteresAlfanumerico.
        /// </summary>
        public PessoaDto ObterPessoaPorDocumento(string documento)
        {
            return _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorDocumento(EntitySpecification<Pessoa>.Ativo(),
                HelperString.RemoveCaracteresAlfanumerico(documento))).ProjectedAsDto();
        }

        /// <summary>
        /// Despite its name, returns the pending active installments themselves and not a total.
        /// Callers do the summing.
        /// </summary>
        private IEnumerable<ParcelaRecebimento> ObterValorTotalRecebimentosPendentesPorPessoa(string pessoaReferencia)
        {
            return _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaReferencia))).ToListEmptyWhenNull();
        }

        /// <summary>
        /// The search payload carries a PesquisaPessoaDto. Its registration type narrows the query,
        /// and its own Informacao is the search text.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa)
        {
            var pesquisaDto = pesquisa.Informacao as PesquisaPessoaDto;

            return await Pesquisar(PessoaSpecifications.PorTipoCadastro(EntitySpecification<Pessoa>.Ativo(), pesquisaDto.TipoPessoaCadastro), pesquisaDto.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// With no search text, the repository sorts by name. The current page is then ordered
        /// locally: by name when the text is blank, otherwise with names starting with the text,
        /// ignoring case, placed first. For the text "ana", "Ana Lima" comes before "Mariana".
        /// Whitespace-only text gets no repository sort but is still ordered by name locally.
        /// </summary>
        protected async override Task<PaginaEntityDto> Pesquisar(ISpecification<Pessoa> specification, string informacao, short pagina, short tamanho)
        {
            Expression<Func<Pessoa, object>> sortPropertySelector = null;

            if (string.IsNullOrEmpty(informacao))
            {
                sortPropertySelector = (pessoa => pessoa.Nome);
            }

            var page = await _repositoryRead.Find(specification, informacao, pagina, tamanho, sortPropertySelector: sortPropertySelector);

            var lista = string.IsNullOrWhiteSpace(informacao)
                ? page.Lista.OrderBy(a => a.Nome)
                : page.Lista.OrderByDescending(a => a.Nome.ToLower().StartsWith(informacao.ToLower()));

            return PaginaProjection.ProjectedAsDto(page, Projetar(lista));
        }

        /// <summary>
        /// Same as PesquisarAtivos but restricted to inactive people.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa)
        {
            var pesquisaDto = pesquisa.Informacao as PesquisaPessoaDto;

            return await Pesquisar(PessoaSpecifications.PorTipoCadastro(EntitySpecification<Pessoa>.Inativo(), pesquisaDto.TipoPessoaCadastro), pesquisaDto.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Returns people matching the primary-address filter. The repository query runs before the
        /// task starts, and only the projection runs inside it.
        /// </summary>
        public async Task<IEnumerable<PessoaDto>> PesquisarAtivosPorEnderecoPrincipal(string informacao)
        {
            IEnumerable<Pessoa> resultado = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEnderecoPrincipal(informacao));

            return await Task.Factory.StartNew(() => PessoaProjection.ProjectedAsCollectionDto(resultado));
        }

        /// <summary>
        /// Lists every person matched as emitente, meaning the companies.
        /// </summary>
        public async Task<IEnumerable<PessoaDto>> ObterEmpresas()
        {
            IEnumerable<Pessoa> resultado = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente());

            return await Task.Factory.StartNew(() => PessoaProjection.ProjectedAsCollectionDto(resultado));
        }

        #endregion

        /// <summary>
        /// Both CRUD directions delegate to the projection classes. The second argument of Morfar
        /// is the same flag used by Adicionar and Atualizar above.
        /// </summary>
        protected override Pessoa Morfar(PessoaDto dto)
        {
            return PessoaProjection.Morfar(dto, true);
        }

        protected override PessoaDto Projetar(Pessoa objeto)
        {
            return objeto.ProjectedAsDto();
        }

        protected override IEnumerable<PessoaDto> Projetar(IEnumerable<Pessoa> lista)
        {
            return lista.ProjectedAsCollectionDto();
        }

        /// <summary>
        /// Builds the "other information" summary on a pool thread from the dedicated service.
        /// </summary>
        public Task<PessoaOutrasInformacoesDto> ObterOutrasInformacoes(string pessoaReferencia)
        {
            return Task.Run(() => PessoaOutrasInformacoesProjection.ProjectedAsDto(_outrasInformacoesService.ObterOutrasInformacoes(pessoaReferencia)));
        }

        /// <summary>
        /// True when more than one active emitente exists, meaning a head office with at least one
        /// branch.
        /// </summary>
        public bool IsMatrizFilial()
        {
            return _pessoaRepositoryRead.Find(
                PessoaSpecifications.PorAtivo(
                    PessoaSpecifications.PorEmitente()))
                .Count() > 1;
        }

        #region Historico

        /// <summary>
        /// Movements in which the person is the party, filtered by emission date between the two
        /// dates.
        /// </summary>
        public async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorPessoa(pessoaReferencia), dataInicial, dataFinal));

            return MovimentacaoProjection.ProjectedAsCollectionHistoricoMovimentacaoPessoaDto(movimentacoes);
        }

        /// <summary>
        /// Movements whose technician is the person, in the date range.
        /// </summary>
        public async Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorTecnico(pessoaReferencia), dataInicial, dataFinal));

            return MovimentacaoProjection.ProjectedAsCollectionHistoricoMovimentacaoVendedorTecnicoDto(movimentacoes);
        }

        /// <summary>
        /// Movements whose seller is the person, in the date range.
        /// </summary>
        public async Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorVendedor(pessoaReferencia), dataInicial, dataFinal));

            return MovimentacaoProjection.ProjectedAsCollectionHistoricoMovimentacaoVendedorTecnicoDto(movimentacoes);
        }

        /// <summary>
        /// Commissions of the person whose date falls in the range.
        /// </summary>
        public async Task<IEnumerable<ComissaoDto>> ObterHistoricosComissaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var comissoes = await _comissaoRepositoryRead.FindAsync(
                ComissaoSpecification.PorData(
                    ComissaoSpecification.PorPessoaReferencia(EntitySpecification<Comissao>.All(), pessoaReferencia), dataInicial, dataFinal));

            return ComissaoProjection.ProjectedAsCollection(comissoes);
        }

        /// <summary>
        /// Products sold by the person, accumulated. Only product items whose own seller is this
        /// person count. Items are grouped by movement type, product and price table description,
        /// where a missing table is allowed. Quantity and gross total are summed. Descriptive
        /// fields come from the latest item by DataHora. Two items with quantities 2 and 3 and
        /// totals 20 and 30 give one row of 5 units and 50.
        /// </summary>
        public async Task<IEnumerable<HistoricoAcumuladoProdutoDto>> ObterHistoricosProdutosVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorVendedor(
                    MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal), pessoaReferencia));
            return movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemSaidaProduto>().Where(x => x.VendedorInformado && x.Vendedor.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia))).Select(item => new { movimentacao.Tipo, item }))
            .GroupBy(item => new { item.Tipo, item.item.ProdutoServico.ProdutoServicoReferencia, item.item.TabelaPreco?.Descricao },
                (key, itens) =>
                {
                    // The most recent item supplies description, internal code, barcode and unit,
                    // so a product renamed over time shows its latest data.
                    var historico = itens.OrderBy(x => x.item.DataHora).Last().item;
                    return new HistoricoEstoqueAcumuladoProduto((int)key.Tipo,
                        itens.Sum(x => x.item.Quantidade),
                        itens.Sum(x => x.item.TotalBruto), historico.DataHora,
                        historico.ProdutoServico.Descricao,
                        historico.ProdutoServico.CodigoInterno,
                        historico.ProdutoServico.To<ProdutoHistorico>().CodigoBarras,
                        historico.ProdutoServico.UnidadeMedida.Sigla, key.ProdutoServicoReferencia,
                        key.Descricao);
                })
                .ProjectedAsCollectionAcumuladoProdutoDto();
        }

        /// <summary>
        /// Services performed by the person. Movements are matched when the person is the
        /// technician either on the header or on any item. Only items whose own technician is the
        /// person are kept, grouped by movement type and service, with quantity and gross total
        /// summed.
        /// </summary>
        public async Task<IEnumerable<HistoricoAcumuladoProdutoServicoDto>> ObterHistoricosServicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.And(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal),
                    MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTecnico(pessoaReferencia),
                    MovimentacaoSpecification.PorTecnicoNosItens(pessoaReferencia))));
            return movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemSaidaServico>().Where(x => x.TecnicoInformado && x.Tecnico.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia))).Select(item => new { movimentacao.Tipo, item }))
            .GroupBy(item => new { item.Tipo, item.item.ProdutoServico.ProdutoServicoReferencia },
                (key, itens) =>
                {
                    // The latest item supplies the description, code and unit. This history has no
                    // price-table field, so an empty string is passed.
                    var historico = itens.OrderBy(x => x.item.DataHora).Last().item as IItem;

                    return new HistoricoAcumuladoProdutoServico((int)key.Tipo,
                        itens.Sum(x => x.item.Quantidade),
                        itens.Sum(x => x.item.TotalBruto), historico.DataHora,
                        historico.ProdutoServico.Descricao,
                        historico.ProdutoServico.CodigoInterno,
                        historico.ProdutoServico.UnidadeMedida.Sigla,
                        string.Empty);
                })
                .ProjectedAsCollectionAcumuladoProdutoServicoDto();
        }

        /// <summary>
        /// Contracts of the person whose inclusion date lies in the range.
        /// </summary>
        public IEnumerable<GestaoContratoDto> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var gestaoContratos = _gestaoContratoRepositoryRead.Find(GestaoContratoSpecification.PorPesssoa(GestaoContratoSpecification.PorDataInclusao(dataInicial, dataFinal), pessoaReferencia));

            return GestaoContratoProjection.ProjectedAsCollectionDto(gestaoContratos);
        }

        #endregion

        /// <summary>
        /// Counts the company's R06 registers with the reduction-Z denomination on the given
        /// movement date. Returns true when the company's ECF count exceeds that number by exactly
        /// one, meaning one ECF is still without its reduction. With 3 ECFs and 2 registers the
        /// result is true, with 3 and 3 it is false. The company must be an emitente.
        /// </summary>
        public bool VerificarUltimaEcfReducaoZEmpresa(DateTime dataMovimento, string idEmpresa)
        {
            var registros = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(
                RegistroPafEcfSpecifications.PorDenominacaoReducaoZ(RegistroPafEcfSpecifications.PorDataMovimento(
                        RegistroPafEcfSpecifications.PorTipoRegistro<Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistroR06>(
                        EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(idEmpresa)), dataMovimento)));

            return _pessoaRepositoryRead.GetById(ObjectId.Parse(idEmpresa)).To<Emitente>().PontoDeVenda.Ecfs.Count() - registros.Count() == 1;
        }

        #region Mobile

        /// <summary>
        /// Paginated list of companies for mobile, each joined with its own configuration. Page and
        /// size arrive as strings and are converted to short. A conversion or query error is
        /// returned as the message in ApiData instead of being thrown.
        /// </summary>
        public async Task<ApiData<IEnumerable<EmpresaMobileDto>>> Emitentes(string pagina, string tamanho)
        {
            var result = new ApiData<IEnumerable<EmpresaMobileDto>>();
            try
            {
                var emitentes = await _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(), string.Empty,
                    Convert.ToInt16(pagina), Convert.ToInt16(tamanho));

                var empresasMobile = emitentes.Lista.ProjectedAsCollectionMobileDto(
                    _configuracaoRepositoryRead.GetIn(x => x.EmpresaReferencia, emitentes.Lista.Select(emitente => emitente.Id)));

                result.Data = empresasMobile;

            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Paginated frentistas for mobile. Errors go into ApiData.Exception.
        /// </summary>
        public async Task<ApiData<IEnumerable<FrentistaMobileDto>>> Frentistas(string pagina, string tamanho)
        {
            var result = new ApiData<IEnumerable<FrentistaMobileDto>>();
            try
            {
                var frentistas = await _pessoaRepositoryRead.Find(PessoaSpecifications.Frentistas(), string.Empty,
                    Convert.ToInt16(pagina), Convert.ToInt16(tamanho));

                result.Data = frentistas.Lista.ProjectedAsFrentistaMobileCollectionDto();
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Finds one active client by document for mobile. The document is used as received,
        /// without the stripping done in ObterPessoaPorDocumento. A missing client becomes the
        /// message "Cliente não localizado." in the result.
        /// </summary>
        public async Task<ApiData<ClienteMobileDto>> Cliente(string documento)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<ClienteMobileDto>();
                try
                {
                    var pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorDocumento(PessoaSpecifications.Clientes(EntitySpecification<Pessoa>.Ativo()), documento));

                    if (pessoa == null)
                    {
                        throw new Exception("Cliente não localizado.");
                    }
                    result.Data = ClienteMobileProjection.ProjectedAsClienteMobileDto(pessoa);
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }
                return result;
            });
        }

        /// <summary>
        /// Incremental client sync for mobile. Only active people whose version is newer than the
        /// given time are returned, one page at a time. The "pagina" argument is used as the page
        /// number. The overdue amount is then attached per client.
        /// </summary>
        public async Task<ApiData<IEnumerable<ClienteMobileDto>>> Clientes(string pagina, string tamanho, string dataHora)
        {
            var result = new ApiData<IEnumerable<ClienteMobileDto>>();
            try
            {
                var versao = Convert.ToInt16(pagina);

                var tamanhoPagina = Convert.ToInt32(tamanho);

                var dataHoraTimeSpan = HelperString.ToTimeSpan(dataHora);

                var clientes = await _pessoaRepositoryRead.Find(PessoaSpecifications.VersaoMaior(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Todos), dataHoraTimeSpan), string.Empty, versao, tamanhoPagina);
                var result2 = ClienteMobileProjection.ProjectedAsClienteMobileCollectionDto(clientes.Lista).ToListEmptyWhenNull();

                // Overdue installments are loaded only for clients with a positive credit limit.
                // Every other client ends with ValorAtraso 0, because no installment matches it.
                var ids = result2.Where(p => p.LimiteCredito > 0).Select(x => x.Id.TryParseReferencia()).Distinct();

                var recebimentos = _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorPessoas(ParcelaRecebimentoSpecifications.PorSituacaoAtrasada(EntitySpecification<ParcelaRecebimento>.Ativo()), ids)).ToListEmptyWhenNull();

                foreach (var cliente in result2)
                {
                    // Installments are matched to each client by comparing the installment's
                    // person id as a string with the client's IdServidor.
                    cliente.ValorAtraso = recebimentos.ToListEmptyWhenNull().Where(x => x.PessoaReferencia.ToStringEmptyWhenDefault().Equals(cliente.IdServidor)).Sum(x => x.Valor);
                }

                result.Data = result2;
            }
            catch (Exception ex)
            {
                // Errors are logged and also returned as a message, so the mobile caller gets a
                // result either way.
                LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<ClienteMobileDto>>> Clientes", ex);
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Saves a client sent from mobile as JSON. An Id of "novo" creates the person. Any other
        /// Id must parse as an ObjectId and exist, and the stored Fisica or Juridica is then merged
        /// with the incoming data, so fields absent from the mobile DTO keep their stored values.
        /// The response is projected from the entity that was written.
        /// </summary>
        public async Task<ApiData<ClienteMobileDto>> SalvarCliente(string cliente)
        {
            var result = new ApiData<ClienteMobileDto>();
            try
            {
                var serializer = new JavaScriptSerializer();

                var asd = serializer.Deserialize<ClienteMobileDto>(cliente);

                // Runs before anything is built or written. A duplicate document without
                // permission throws here, and the message ends up in the result.
                var autorizacao = VerificarDuplicidadeDocumento(asd);

                var clienteEntity = PessoaMobileProjection.Morfar(asd, autorizacao);

                if (!asd.Id.Equals("novo"))
                {
                    var oldCliente = _pessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(ObjectId.Parse(asd.Id)));

                    if (HelperObject.IsNull(oldCliente))
                    {
                        throw new Exception("Nenhum registro localizado.");
                    }

                    oldCliente = oldCliente.IsJuridica ? oldCliente.To<Juridica>().AtualizarPessoa(clienteEntity) : oldCliente.To<Fisica>().AtualizarPessoa(clienteEntity);

                    clienteEntity = oldCliente;

                    await _repositoryWrite.UpdateAsync(oldCliente);
                }
                else
                {
                    await _repositoryWrite.AddAsync(clienteEntity);
                }

                result.Data = ClienteMobileProjection.ProjectedAsClienteMobileDto(clienteEntity);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        public async Task<ApiData<IEnumerable<VendedorMobileDto>>> Vendedores(string pagina, string tamanho, string dataHora)
        {
            var result = new ApiData<IEnumerable<VendedorMobileDto>>();

            try
            {
                var pessoas = await _pessoaRepositoryRead.Find(PessoaSpecifications.VersaoMaior(PessoaSpecifications.Vendedores(), dataHora.ToTimeSpan()), string.Empty, Convert.ToInt16(pagina), Convert.ToInt16(tamanho));

                result.Data = pessoas.Lista.ProjectedAsVendedorMobileCollectionDto();
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns null when the stripped document is not yet registered. When it is registered,
        /// the DTO must carry PermitirDocumentoDuplicado, otherwise this throws. With it, an
        /// authorization record for the requesting user is returned and passed to the entity.
        /// </summary>
        private Autorizacao VerificarDuplicidadeDocumento(ClienteMobileDto clienteMobileDto)
        {
            var cpfCnpj = clienteMobileDto.CpfCnpj;

            if (!_pessoaRepositoryRead.ObterDocumentos().Contains(HelperString.RemoveCaracteresAlfanumerico(cpfCnpj)))
            {
                return null;
            }

            if (!clienteMobileDto.PermitirDocumentoDuplicado)
            {
                throw new Exception($"Cliente '{clienteMobileDto.Nome}': documento {cpfCnpj} já cadastrado em outra pessoa!");
            }

            return ObterAutorizacaoDocumentoDuplicado(clienteMobileDto.NomeUsuario);
        }

        /// <summary>
        /// Stamps the authorization with the user name, the current local time and the right that
        /// allows a duplicate document.
        /// </summary>
        private static Autorizacao ObterAutorizacaoDocumentoDuplicado(string nomeUsuario)
        {
            return
                FluentFactory<AutorizacaoFactory>.Init()
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarData(DateTime.Now)
                    .SetarDireito(new PermitirDocumentoDuplicado())
                    .Criar();
        }

        #endregion

        #region Crédito Cliente

        /// <summary>
        /// Ledger items of the person, skipping zero-value items and listed newest first.
        /// </summary>
        public IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebitoCliente(string pessoaReferencia)
        {
            var items = _itemDebitoCreditoRepositoryRead.GetByFields(x =>
                       x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)),
                       x => x.Valor != 0).OrderByDescending(item => item.DataInclusao);

            return ItemCreditoDebitoClienteProjection.ProjectedAsCollection(items);
        }

        /// <summary>
        /// The credit item is stored first so that its id can be returned. If generating the
        /// installment then throws, for example because a default plan of accounts is not
        /// configured, the stored item remains.
        /// </summary>
        public async Task<ItemCreditoDebitoClienteDto> AdicionarItemCreditoCliente(ItemCreditoDebitoClienteDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var itemCredito = ItemCreditoDebitoClienteProjection.Morfar(dto);

            await _itemDebitoCreditoRepositoryWrite.AddAsync(itemCredito);

            dto.Id = itemCredito.Id.ToStringEmptyWhenDefault();

            dto.ParcelaReferencia = GerarParcelaPendenteDoCredito(dto, usuarioIdentity);

            return dto;
        }

        /// <summary>
        /// For a credit item that already exists, first saves a changed observation, then generates
        /// the receivable installment if one is requested.
        /// </summary>
        public ItemCreditoDebitoClienteDto GerarRecebimentoCreditoCliente(ItemCreditoDebitoClienteDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AtualizarObservacaoDoCredito(dto);

            dto.ParcelaReferencia = GerarParcelaPendenteDoCredito(dto, usuarioIdentity);

            return dto;
        }

        /// <summary>
        /// Only manual credit items are updated. The write is skipped when the observation is
        /// unchanged, treating null and empty as equal.
        /// </summary>
        private void AtualizarObservacaoDoCredito(ItemCreditoDebitoClienteDto dto)
        {
            if (dto.Id.IsNullOrEmpty())
            {
                return;
            }

            var itemCredito = _itemDebitoCreditoRepositoryRead.GetByFields(x =>
                       x.Id.Equals(HelperObjectId.TryParseReferencia(dto.Id))).FirstOrDefault() as ItemCreditoClienteManual;

            if (HelperObject.IsNull(itemCredito) || itemCredito.Observacao.ToStringEmptyWhenNull().Equals(dto.Observacao.ToStringEmptyWhenNull()))
            {
                return;
            }

            itemCredito.SetarObservacao(dto.Observacao.ToStringEmptyWhenNull());

            _itemDebitoCreditoRepositoryWrite.Update(itemCredito);
        }

        /// <summary>
        /// Uses the client's payment type code when it is positive and resolves to a type.
        /// Otherwise falls back to the type with code 1, so a client with code 0 or an unknown code
        /// gets code 1.
        /// </summary>
        private EspeciePagamento ObterEspeciePagamentoDoCliente(Pessoa pessoa)
        {
            var codigoEspeciePagamento = pessoa?.Cliente?.CodigoEspeciePagamento ?? 0;

            var especiePagamento = codigoEspeciePagamento > 0 ? EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(codigoEspeciePagamento) : null;

            if (especiePagamento == null)
            {
                especiePagamento = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1);
            }

            return especiePagamento;
        }

        /// <summary>
        /// Uses the client's linked account only if it exists and is active. Otherwise the livro
        /// caixa account is used.
        /// </summary>
        private Conta ObterContaDoCliente(Pessoa pessoa)
        {
            var contaReferencia = pessoa?.Cliente?.ContaReferencia ?? ObjectId.Empty;

            var conta = contaReferencia.IsDefaultOrEmpty() ? null : _contaRepositoryRead.GetById(contaReferencia);

            return conta.IsNotNull() && conta.Ativo ? conta : _contaRepositoryRead.ObterContaLivroCaixa();
        }

        /// <summary>
        /// Cancels the installment created for store credit by wrapping it in a payment aggregate
        /// and storing the cancelled state with a fixed reason. An unknown reference does nothing.
        /// Unlike the zeroing methods, errors here are not caught and surface through the returned
        /// task.
        /// </summary>
        public async Task CancelarParcelaCreditoCliente(string parcelaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            await Task.Factory.StartNew(() =>
            {
                var parcelas = _parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, new[] { parcelaReferencia.TryParseReferencia() }).ToListEmptyWhenNull();

                if (!parcelas.Any())
                {
                    return;
                }

                var pagamento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                    .SetarParcelas(parcelas.ToList<Parcela>())
                    .Criar();

                pagamento.CancelarParcelas(usuarioIdentity.NomeUsuario, "Recebimento do crédito de loja não concluído");

                _parcelaRecebimentoRepositoryWrite.Update(pagamento.Parcelas.OfType<ParcelaRecebimento>());
            });
        }

        /// <summary>
        /// Returns an empty string unless a receipt is requested and the value is positive, so 0 or
        /// -10 creates nothing. Otherwise it builds one manual installment for the full value,
        /// issued and due now, settles it through the payment aggregate, stores it and returns its
        /// id.
        /// </summary>
        private string GerarParcelaPendenteDoCredito(ItemCreditoDebitoClienteDto dto, IUsuarioIdentity usuarioIdentity)
        {
            if (!dto.GerarRecebimento || dto.Valor <= 0)
            {
                return string.Empty;
            }

            var pessoaEmpresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var pessoaCliente = _pessoaRepositoryRead.GetById(dto.PessoaReferencia.TryParseReferencia());
            var especiePagamento = ObterEspeciePagamentoDoCliente(pessoaCliente);

            // The company's species-to-account relation supplies the plan of accounts and cost
            // center. The configured output defaults are fetched only when there is no relation or
            // it lacks that field, and they throw when not configured.
            var relacao = ObterRelacaoEspecieConta(usuarioIdentity, especiePagamento.Codigo);

            var parcela = FluentFactory<ParcelaFactory>.Init()
                                                        .SetarOrdem(1)
                                                        .SetarDescricao(dto.DescricaoRecebimento.IsNullOrEmpty() ? dto.Observacao.ToStringEmptyWhenNull() : dto.DescricaoRecebimento)
                                                        .SetarPessoa(pessoaCliente)
                                                        .SetarEmpresa(pessoaEmpresa)
                                                        .SetarEspeciePagamento(especiePagamento)
                                                        .SetarConta(ObterContaDoCliente(pessoaCliente))
                                                        .SetarPlanoConta(relacao?.PlanoConta ?? ObterPlanoContaSaidaPadrao(usuarioIdentity))
                                                        .SetarCentroCusto(relacao?.CentroCusto ?? ObterCentroCustoSaidaPadrao(usuarioIdentity))
                                                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                        .SetarDataEmissao(DateTime.Now)
                                                        .SetarVencimento(DateTime.Now)
                                                        .SetarValor(dto.Valor)
                                                        .SetarManual(true)
                                                        .Criar();

            var pagamento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                    .SetarParcelas(new List<Parcela> { parcela })
                    .Criar();

            // Settlement goes through the aggregate so the installment's state is set by the
            // domain before the installment is added.
            pagamento.EfetivarParcelas(usuarioIdentity.NomeUsuario, dto.Documento.ToStringEmptyWhenNull(), false);

            _parcelaRecebimentoRepositoryWrite.Add(pagamento.Parcelas.OfType<ParcelaRecebimento>());

            return parcela.Id.ToStringEmptyWhenDefault();
        }

        /// <summary>
        /// Resolves the company's default output plan of accounts by its unique code. A missing
        /// configuration, code or plan throws with a message telling the user where to set it.
        /// </summary>
        private PlanoConta ObterPlanoContaSaidaPadrao(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            var planoContaCodigoUnico = configuracao?.Financeiro?.PlanoContaSaidaPadrao?.Referencia;

            var planoConta = !string.IsNullOrEmpty(planoContaCodigoUnico) ? _planoContaRepositoryRead.GetByCodigoUnico(planoContaCodigoUnico) : null;

            if (HelperObject.IsNull(planoConta))
            {
                throw new Exception("Informe o plano de conta padrão das saídas em Configurações > Financeiro > Planos de conta e centros de custo para registrar o recebimento do crédito.");
            }

            return planoConta;
        }

        /// <summary>
        /// Same lookup and failure rule as the plan of accounts, applied to the default output cost
        /// center.
        /// </summary>
        private CentroCusto ObterCentroCustoSaidaPadrao(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            var centroCustoCodigoUnico = configuracao?.Financeiro?.CentroCustoSaidaPadrao?.Referencia;

            var centroCusto = !string.IsNullOrEmpty(centroCustoCodigoUnico) ? _centroCustoRepositoryRead.GetByCodigoUnico(centroCustoCodigoUnico) : null;

            if (HelperObject.IsNull(centroCusto))
            {
                throw new Exception("Informe o centro de custo padrão das saídas em Configurações > Financeiro > Planos de conta e centros de custo para registrar o recebimento do crédito.");
            }
            return centroCusto;
        }

        /// <summary>
        /// First active relation of the user's company for the given payment type code, or null
        /// when none exists.
        /// </summary>
        private RelacaoEspecieConta ObterRelacaoEspecieConta(IUsuarioIdentity usuarioIdentity, int codigoEspeciePagamento)
        {
            var relacoes = _relacaoEspecieContaRepositoryRead.Find(EntityEmpresaSpecification<RelacaoEspecieConta>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)).ToListEmptyWhenNull();

            return relacoes.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento));
        }

        #endregion

        #region Cashback Cliente

        /// <summary>
        /// Cashback ledger items of the person, skipping zero values and listed newest first.
        /// </summary>
        public IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback(string pessoaReferencia)
        {
            var items = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x =>
                       x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)),
                       x => x.Valor != 0).OrderByDescending(item => item.DataInclusao);

            return ItemCreditoDebitoCashbackProjection.ProjectedAsCollection(items);
        }

        /// <summary>
        /// Stores a cashback item. When some configuration sets a positive validity, the item
        /// expires that many days from now. Otherwise no expiry date is set.
        /// </summary>
        public async Task AdicionarItemCashbackCliente(ItemCreditoDebitoCashbackDto dto)
        {
            var itemCredito = ItemCreditoDebitoCashbackProjection.Morfar(dto);

            var diasValidade = ObterDiasValidadeCashback();

            if (diasValidade > 0)
            {
                itemCredito.DefinirDataValidade(DateTime.Now.AddDays(diasValidade));
            }

            await _itemDebitoCreditoCashbackRepositoryWrite.AddAsync(itemCredito);
        }

        /// <summary>
        /// Takes the largest positive validity across all configurations, from every company. With
        /// values 30, 0 and 45 the result is 45. With no positive value it is 0.
        /// </summary>
        private int ObterDiasValidadeCashback()
        {
            var configuracoes = _configuracaoRepositoryRead.Find(EntityBaseSpecification<Configuracao>.All()).Select(configuracao => configuracao?.Geral?.DiasValidadeCashback?.Valor ?? 0).Where(valor => valor > 0);

            return configuracoes.DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Same zeroing rule as ZerarCreditosCliente, applied to the cashback ledger. Items summing
        /// to 80 produce one manual debit of 80. Errors are logged and swallowed.
        /// </summary>
        public async Task ZerarCashbackCliente(string pessoaReferencia)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    var creditos = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x =>
                  x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)));

                    if (!creditos.Any())
                    {
                        return;
                    }

                    var totalCreditos = creditos.Sum(x => x.Valor);

                    var itemDebito = new ItemDebitoCashbackManual(HelperObjectId.TryParseReferencia(pessoaReferencia), totalCreditos);

                    _itemDebitoCreditoCashbackRepositoryWrite.Add(itemDebito);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao zerar o total de cashback. Pessoa ID {pessoaReferencia}", ex);
                }
            });
        }
        #endregion

        #region Anonimizar

        /// <summary>
        /// Refuses when the person has movements awaiting completion or pending receivable or
        /// payable installments, each with its own message. Otherwise it writes a rebuilt, inactive
        /// person that carries only id, version, name, classification and an observation prefixed
        /// with the date and user. Every other attribute is absent from the entity written.
        /// </summary>
        public Task<PessoaDto> Anonimizar(string pessoaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                var pessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pessoaReferencia));

                if (_movimentacaoRepositoryRead.Find(MovimentacaoSpecification
                    .PorSituacaoAguardando(MovimentacaoSpecification
                    .PorPessoa(pessoaReferencia))).Any())
                {
                    throw new Exception("Existem movimentações com situação 'Aguardando' para esta pessoa. É necessário concluir, cancelar ou inutilizar estas movimentações.");
                }

                if (_parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente
                    (ParcelaSpecification<ParcelaRecebimento>.PorPessoa(pessoaReferencia))).Any())
                {
                    throw new Exception("Existem contas a receber com situação 'Pendente' para esta pessoa.");
                }

                if (_parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorSituacaoPendente
                    (ParcelaSpecification<ParcelaPagamento>.PorPessoa(pessoaReferencia))).Any())
                {
                    throw new Exception("Existem contas a pagar com situação 'Pendente' para esta pessoa.");
                }

                pessoa = FluentFactory<PessoaFactory>.Init()
                    .SetarId(pessoa.Id)
                    .SetarAtivo(false)
                    .SetarVersao(pessoa.Versao)
                    .SetarNome(pessoa.Nome)
                    .SetarClassificacao(pessoa.Classificacao.Codigo)
                    .SetarObservacao($"Cadastro anonimizado em {DateTime.Now:dd/MM/yyy} por {usuarioIdentity.NomeUsuario}\n{pessoa.Observacao}")
                    .Criar();

                _repositoryWrite.Update(pessoa);

                return PessoaProjection.ProjectedAsDto(pessoa);

            });
        }

        #endregion

        #region GestaoPrecos
        /// <summary>
        /// Active people of the given registration type. The query runs before the task, and the
        /// task only projects.
        /// </summary>
        public async Task<IEnumerable<PessoaDto>> ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro)
        {
            IEnumerable<Pessoa> resultado = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, tipoPessoaCadastro));
            return await Task.Factory.StartNew(() => PessoaProjection.ProjectedAsCollectionDto(resultado));
        }

        /// <summary>
        /// People marked as recipients of cashback donations.
        /// </summary>
        public IEnumerable<PessoaDto> ObterPessoasReceptorasDoacaoCashBack()
        {
            return PessoaProjection.ProjectedAsCollectionDto(_pessoaRepositoryRead.Find(PessoaSpecifications.PorPessoaReceptoraDoacaoCashBack()));
        }
        #endregion

        /// <summary>
        /// Sets the credit quantity of each listed service on the stored person, matched by service
        /// reference. The DTO is then saved through the base update, which bypasses this class's
        /// Atualizar, so emitente validation and attachment saving do not run.
        /// </summary>
        public async Task<PessoaDto> AtualizarCreditosServicos(IEnumerable<CreditoServicoDto> creditos, string pessoaReferencia)
        {
            var pessoa = _pessoaRepositoryRead.GetById(pessoaReferencia.TryParseReferencia());

            foreach (var pessoaCreditosServico in creditos)
            {
                pessoa.CreditosServicos.FirstOrDefault(x =>
                    x.ProdutoServicoEmpresaReferencia.Equals(pessoaCreditosServico.ServicoReferencia))
                    .SetarQuantidadeCredito(pessoaCreditosServico.QuantidadeCredito);
            }

            return await base.Atualizar(pessoa.ProjectedAsDto());
        }

        #region Imagem

        /// <summary>
        /// Reads every "{id}-*.png" of the person as raw bytes, creating the folder first so the
        /// listing does not fail on a fresh install.
        /// </summary>
        public async Task<IEnumerable<AnexoPessoaDto>> ObterImagens(string pessoaReferencia)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            return await Task.Factory.StartNew(() =>
            {

                var diretorio = new DirectoryInfo(PastaImagens);

                return diretorio.GetFiles($"{pessoaReferencia}-*.png")
                    .Select(fileInfo => new AnexoPessoaDto
                    {
                        FileName = fileInfo.Name,
                        Image = File.ReadAllBytes(fileInfo.FullName),
                        DataCriacao = fileInfo.CreationTime,
                    }).ToList();
            });
        }

        #endregion

        #region Arquivo

        /// <summary>
        /// Reads every "{id}-*" file as Base64. The display name is the part after the first
        /// hyphen. An ObjectId has no hyphen, so "…-relatorio-final.pdf" yields
        /// "relatorio-final.pdf".
        /// </summary>
        public async Task<IEnumerable<AnexoPessoaDto>> ObterArquivos(string pessoaReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            return await Task.Factory.StartNew(() =>
            {
                var diretorio = new DirectoryInfo(PastaArquivos);

                return diretorio.GetFiles($"{pessoaReferencia}-*")
                    .Select(fileInfo => new AnexoPessoaDto
                    {
                        FileName = fileInfo.Name,
                        Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName)),
                        NomeArquivo = fileInfo.Name.Split(new[] { '-' }, 2)[1],
                        DataCriacao = fileInfo.CreationTime,
                    }).ToList();
            });
        }
        #endregion

        #region Anexo
        /// <summary>
        /// Order matters: old files are deleted first and the DTO's attachments are written after,
        /// so the stored set ends up matching the DTO.
        /// </summary>
        private void SalvarAnexos(PessoaDto pessoaDto, string id)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            ExcluirImagens(pessoaDto);

            ExcluirArquivos(pessoaDto);

            CriarAnexos(pessoaDto, id);
        }

        /// <summary>
        /// Deletes the images listed as removed. If the DTO carries any image, it then deletes all
        /// of the person's images, because CriarImagensPessoa renumbers them from 1. The DTO must
        /// therefore hold the full image set, not only new ones.
        /// </summary>
        private void ExcluirImagens(PessoaDto dto)
        {
            if (dto.AnexosExluidos.Any(x => x.IsImage))
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => x.IsImage)
                    .Select(anexo => anexo.FileName).ToArray(), $"{dto.Id}-*.png", PastaImagens);
            }

            if (dto.Anexos.Any(x => x.IsImage))
            {
                ExcluirAnexos($"{dto.Id}-*.png", PastaImagens);
            }
        }

        /// <summary>
        /// Deletes the non-image entries listed as removed. If any non-image attachment is present,
        /// it deletes all of the person's files, which are then rewritten from the DTO.
        /// </summary>
        private void ExcluirArquivos(PessoaDto dto)
        {
            if (dto.AnexosExluidos.Any())
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => !x.IsImage)
                    .Select(x => x.FileName).ToArray(), $"{dto.Id}-*", PastaArquivos);
            }

            if (dto.Anexos.Any(x => !x.IsImage))
            {
                ExcluirAnexos($"{dto.Id}-*", PastaArquivos);
            }
        }

        /// <summary>
        /// Deletes only files that match the pattern and whose name is in the list. Subfolders are
        /// searched too, and errors are logged instead of thrown.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var diretorio = new DirectoryInfo(pasta);
                var files = diretorio.GetFiles(pesquisa, SearchOption.AllDirectories);

                foreach (var file in files)
                {
                    if (file.Name.In(fileNames))
                    {
                        file.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Deletes every file that matches the pattern, including in subfolders. Errors are logged
        /// instead of thrown.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var diretorio = new DirectoryInfo(pasta);
                var files = diretorio.GetFiles(pesquisa, SearchOption.AllDirectories);

                foreach (var file in files)
                {
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        private void CriarAnexos(PessoaDto pessoaDto, string id)
        {
            CriarImagensPessoa(pessoaDto, id);
            CriarArquivosPessoa(pessoaDto, id);
        }

        /// <summary>
        /// Each image is decompressed, decoded and saved as "{id}-{index}.png". The index advances
        /// only after a successful save, so numbering has no gaps: with three images where the
        /// second fails, the files are -1 and -2.
        /// </summary>
        private void CriarImagensPessoa(PessoaDto pessoaDto, string id)
        {
            int index = 1;
            foreach (var anexoPessoaDto in pessoaDto.Anexos.Where(x => x.IsImage))
            {
                var imagemName = string.Format("{0}-{1}.png", id, index);

                try
                {
                    var imagem = HelperImage.ToImage(HelperImage.Decompress(anexoPessoaDto.Image));
                    imagem.Save(Path.Combine(PastaImagens, imagemName));
                    index++;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {imagemName}", ex);
                }
            }
        }

        /// <summary>
        /// Each non-image attachment is decoded from Base64 and written as "{id}-{name}". A bad
        /// Base64 string or a rejected name is logged and skipped, and the remaining files are
        /// still written.
        /// </summary>
        private void CriarArquivosPessoa(PessoaDto pessoaDto, string id)
        {
            foreach (var anexoPessoaDto in pessoaDto.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var data = Convert.FromBase64String(anexoPessoaDto.Arquivo);
                    var fileName = $"{id}-{anexoPessoaDto.NomeArquivo}";

                    File.WriteAllBytes(ObterCaminhoNaPasta(PastaArquivos, fileName), data);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
                }
            }
        }

        /// <summary>
        /// Resolves the full path and requires it to stay inside the folder, ignoring case. The
        /// trailing separator keeps a sibling such as "ArquivosX" from passing the prefix test. A
        /// name like "id-a\..\..\x.txt" resolves to the parent folder and throws
        /// InvalidOperationException.
        /// </summary>
        private static string ObterCaminhoNaPasta(string pasta, string fileName)
        {
            var pastaCompleta = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var caminho = Path.GetFullPath(Path.Combine(pasta, fileName));

            if (!caminho.StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"Nome de arquivo inválido: {fileName}");
            }

            return caminho;
        }

        #endregion

        #region Portal

        /// <summary>
        /// True when the document, after RemoveCaracteresAlfanumerico, is already registered on any
        /// person.
        /// </summary>
        public bool VerificarDuplicidadeDocumento(string documento)
        {
            var cpfCnpj = documento;

            return _pessoaRepositoryRead.ObterDocumentos().Contains(HelperString.RemoveCaracteresAlfanumerico(cpfCnpj));
        }

        #endregion
    }
}
