/*
 * Moves electronic transport documents (CTe) through their whole cycle. It turns DTOs into stored
 * entities, prepares form DTOs from company defaults, numbers and sends documents, cancels them,
 * brings their situation in line with a remote status query, rebuilds authorized XML files, and
 * creates and sends correction letters. Sending, cancelling and querying all follow the same path:
 * build a Configuracao from the server configuration and the issuing company, send XML through a
 * service object, read the return status, add a history entry to the document, then save it.
 * Several methods decide what to do from the document's current situation and from the history
 * entries it already holds, so the order in which entries are added matters to later calls.
 * Correction letters are stored as separate entities that point to their CTe by reference and copy
 * its access key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;
using Configuracao = MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.Configuracao;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Most public methods take an IUsuarioIdentity. Its IdEmpresa scopes searches, sequences and
    /// the company lookup, its NomeUsuario is written into each history entry created here, and it
    /// selects the configuration and server configuration that are read.
    /// </summary>
    public class ConhecimentoTransporteEletronicoAppService : IConhecimentoTransporteEletronicoAppService
    {
        /// <summary>
        /// Repositories are split into read and write sides. The read side loads entities and
        /// configuration; the write side stores the CTe, its correction letters and the next
        /// sequence number.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryWrite<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryWrite;
        private readonly IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<CartaCorrecaoCTe> _cartaCorrecaoCTeRepositoryRead;
        private readonly IRepositoryWrite<CartaCorrecaoCTe> _cartaCorrecaoCTeRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;

        /// <summary>
        /// Stores each injected repository as given and does nothing else, so the service keeps no
        /// state of its own beyond these references.
        /// </summary>
        public ConhecimentoTransporteEletronicoAppService(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
                                                          ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                                          IPessoaRepositoryRead pessoaRepositoryRead,
                                                          IRepositoryWrite<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryWrite,
                                                          IConhecimentoTransporteEletronicoRepositoryRead conhecimentoTransporteEletronicoRepositoryRead,
                                                          IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                                          IRepositoryRead<CartaCorrecaoCTe> cartaCorrecaoCTeRepositoryRead,
                                                          IRepositoryWrite<CartaCorrecaoCTe> cartaCorrecaoCTeRepositoryWrite,
                                                          IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                          IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                                          IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
                                                          IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
                                                          IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
                                                          IContaRepositoryRead contaRepositoryRead)
        {
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryWrite = conhecimentoTransporteEletronicoRepositoryWrite;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _cartaCorrecaoCTeRepositoryRead = cartaCorrecaoCTeRepositoryRead;
            _cartaCorrecaoCTeRepositoryWrite = cartaCorrecaoCTeRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
        }

        /// <summary>
        /// Saves a new CTe. A DTO that already has an Id is passed to AtualizarAsync instead, so
        /// callers can use this method for both cases.
        /// </summary>
        public async Task<ConhecimentoTransporteEletronicoDto> AdicionarAsync(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            if (!dto.IsTransient())
                return await AtualizarAsync(dto, usuarioIdentity);

            AssertionConcern.AssertArgumentNotNull(dto, "ConhecimentoTransporteEletronicoDto");

            // For a transient DTO, Morfar only reads the user's configuration and returns a newly
            // built entity; no stored document is loaded.
            var conhecimentoTransporteEletronico = Morfar(dto, usuarioIdentity);

            _conhecimentoTransporteEletronicoRepositoryWrite.Add(conhecimentoTransporteEletronico);

            // The entity is projected back on a thread-pool task, so the returned DTO reflects
            // what Morfar built rather than only what the caller sent.
            return await Task.Factory.StartNew(() => ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(conhecimentoTransporteEletronico));
        }

        /// <summary>
        /// Updates an existing CTe. A null or transient DTO fails the assertions before any
        /// repository is read.
        /// </summary>
        public async Task<ConhecimentoTransporteEletronicoDto> AtualizarAsync(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "ConhecimentoTransporteEletronicoDto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "ConhecimentoTransporteEletronicoDto"));

            var conhecimentoTransporteEletronico = Morfar(dto, usuarioIdentity);

            // The object passed to Update is either the stored document with the DTO's changes
            // applied or, when no stored document has that Id, the newly built one.
            _conhecimentoTransporteEletronicoRepositoryWrite.Update(conhecimentoTransporteEletronico);

            return await Task.Factory.StartNew(() => ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(conhecimentoTransporteEletronico));
        }

        /// <summary>
        /// Builds the entity that the write repository will receive. The DTO is always projected
        /// first, using the user's name and configuration. For an existing Id the stored document
        /// is then loaded and given that projected copy through Atualizar, and the stored instance
        /// is what is returned.
        /// </summary>
        private ConhecimentoTransporteEletronico Morfar(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var conhecimentoTransporteEletronico = ConhecimentoTransporteEletronicoProjection.Morfar(dto, usuarioIdentity.NomeUsuario, configuracao);

            if (dto.IsTransient())
                return conhecimentoTransporteEletronico;

            // ObjectId.Parse throws when the DTO Id is not a valid 24-character hexadecimal
            // ObjectId.
            var conhecimentoTransporteEletronicoDaBase = _conhecimentoTransporteEletronicoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            if (!conhecimentoTransporteEletronicoDaBase.IsNull())
                return conhecimentoTransporteEletronicoDaBase.Atualizar(conhecimentoTransporteEletronico, usuarioIdentity.NomeUsuario);

            return conhecimentoTransporteEletronico;
        }

        /// <summary>
        /// Simple search. Informacao must be a PesquisaConhecimentoTransporteEletronicoDto: its
        /// situation code, its CTe type and the user's company form the filter, and its own
        /// Informacao text is passed as the free-text term.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaConhecimentoTransporteEletronicoDto = pesquisaDto.Informacao as PesquisaConhecimentoTransporteEletronicoDto;

            // The situation code sent by the client is resolved into a SituacoesMovimentacao entry
            // before the specification is built.
            var situacao = SituacoesMovimentacao.ObterPorCodigo(pesquisaConhecimentoTransporteEletronicoDto.Situacao.Codigo);

            // Results are paged by Pagina and Tamanho and sorted by DataHoraEmissao in descending
            // order, so the newest emissions come first.
            var page = await _conhecimentoTransporteEletronicoRepositoryRead.Find(ConhecimentoTransporteEletronicoSpecification.ObterSpecification(situacao, pesquisaConhecimentoTransporteEletronicoDto.TipoCTe, usuarioIdentity.IdEmpresa),
                                                                                  pesquisaConhecimentoTransporteEletronicoDto.Informacao,
                                                                                  pesquisaDto.Pagina,
                                                                                  (int)pesquisaDto.Tamanho,
                                                                                  SortType.Descending,
                                                                                  orderborDate: movimentacao => movimentacao.DataHoraEmissao);

            return PaginaProjection.ProjectedAsDto(page, ConhecimentoTransporteEletronicoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Advanced search adds a date range, the destination municipality's IBGE code and a person
        /// Id to the filter, and uses Numero as the text term. Pessoa must be filled because its Id
        /// is read directly.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancadaAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaConhecimentoTransporteEletronicoDto = pesquisaDto.Informacao as PesquisaAvancadaConhecimentoTransporteEletronicoDto;

            var situacao = SituacoesMovimentacao.ObterPorCodigo(pesquisaConhecimentoTransporteEletronicoDto.Situacao.Codigo);
            var pessoaDto = pesquisaConhecimentoTransporteEletronicoDto.Pessoa;

            var page = await _conhecimentoTransporteEletronicoRepositoryRead.Find(ConhecimentoTransporteEletronicoSpecification.ObterAvancadoSpecification(situacao,
                                                                                                                                                          pesquisaConhecimentoTransporteEletronicoDto.DataInicial,
                                                                                                                                                          pesquisaConhecimentoTransporteEletronicoDto.DataFinal,
                                                                                                                                                          pesquisaConhecimentoTransporteEletronicoDto.TipoCTe,
                                                                                                                                                          pesquisaConhecimentoTransporteEletronicoDto.CodigoIbgeMunicipioDestino,
                                                                                                                                                          usuarioIdentity.IdEmpresa,
                                                                                                                                                          pessoaDto.Id),
                                                                                  pesquisaConhecimentoTransporteEletronicoDto.Numero,
                                                                                  pesquisaDto.Pagina,
                                                                                  (int)pesquisaDto.Tamanho,
                                                                                  SortType.Descending,
                                                                                  orderborDate: movimentacao => movimentacao.DataHoraEmissao);

            return PaginaProjection.ProjectedAsDto(page, ConhecimentoTransporteEletronicoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Builds the blank form for a new CTe from company defaults. Some settings must exist or
        /// an exception is thrown: at least one CTe sequence for the company, a default
        /// chart-of-accounts code and a default cost-centre code.
        /// </summary>
        public async Task<ConhecimentoTransporteEletronicoDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var sequencias = await ObterSequenciasCTe(usuarioIdentity);

            // This check runs before any other lookup, so a missing sequence is reported even when
            // the financial defaults are also missing.
            if (!sequencias.Any())
                throw new Exception("Sequência de numeração para conhecimento de transporte eletrônico não encontrada!");

            // The company is loaded from the identity's IdEmpresa. The Saida section of its
            // configuration supplies the default CFOPs and natures of operation for internal and
            // interstate operations.
            var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var saida = SaidaProjection.ProjectedAsDto(_configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa).Saida);
            // Each default CFOP is loaded by the reference stored in the Saida configuration, and
            // both are projected into the form.
            var cfopPadraoCteOperacaoInterna = _operacaoFiscalRepositoryRead.GetById(saida.CfopPadraoCteOperacaoInterna.Referencia.TryParseReferencia());
            var cfopPadraoCteOperacaoInterestadual = _operacaoFiscalRepositoryRead.GetById(saida.CfopPadraoCteOperacaoInterestadual.Referencia.TryParseReferencia());

            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // The null-conditional chain turns any missing level into an empty string, so one
            // whitespace check covers a missing configuration, section or reference.
            var codigoPlanoConta = configuracao?.Financeiro?.PlanoContaSaidaPadrao?.Referencia ?? string.Empty;
            if (string.IsNullOrWhiteSpace(codigoPlanoConta))
                throw new Exception("Defina um plano de conta padrão");

            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(codigoPlanoConta).Obter(codigoPlanoConta);
            var codigoCentroCusto = configuracao?.Financeiro?.CentroCustoSaidaPadrao?.Referencia ?? string.Empty;
            if (string.IsNullOrWhiteSpace(codigoCentroCusto))
                throw new Exception("Defina um centro de custo padrão");

            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(codigoCentroCusto).Obter(codigoCentroCusto);
            // Only active payment forms and active accounts are offered.
            var formaPagamentos = _formaPagamentoRepositoryRead.Find(EntitySpecification<FormaPagamento>.Ativo());
            var conta = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

            // The logged-in company fills both Empresa and Remetente. The internal-operation
            // defaults are also preselected as the document's OperacaoFiscal and NaturezaOperacao,
            // while the interstate pair is only passed along as an alternative. TipoTomador is
            // parsed from the description stored in the Saida configuration.
            return new ConhecimentoTransporteEletronicoDto
            {
                OpcoesSequenciaMovimentacao = SequenciaMovimentacaoProjection.ProjectedAsCollectionDto(sequencias),
                Empresa = PessoaProjection.ProjectedAsDto(empresa),
                Remetente = PessoaProjection.ProjectedAsDto(empresa),
                CfopPadraoCteOperacaoInterna = OperacaoFiscalProjection.ProjectedAsDto(cfopPadraoCteOperacaoInterna),
                NaturezaOperacaoPadraoCteOperacaoInterna = saida.NaturezaOperacaoPadraoCteOperacaoInterna.Valor,
                CfopPadraoCteOperacaoInterestadual = OperacaoFiscalProjection.ProjectedAsDto(cfopPadraoCteOperacaoInterestadual),
                NaturezaOperacaoPadraoCteOperacaoInterestadual = saida.NaturezaOperacaoPadraoCteOperacaoInterestadual.Valor,
                OperacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(cfopPadraoCteOperacaoInterna),
                NaturezaOperacao = saida.NaturezaOperacaoPadraoCteOperacaoInterna.Valor,
                PlanoConta = PlanoContaProjection.ProjectedAsDto(planoConta),
                FormasPagamento = FormaPagamentoProjection.ProjectedAsCollectionDto(formaPagamentos),
                CentroCusto = CentroCustoProjection.ProjectedAsDto(centroCusto),
                Contas = ContaProjection.ProjectedAsCollectionDto(conta),
                TipoTomador = HelperEnum.RetornarValorPelaDescricao<TipoTomador>(configuracao.Saida.TipoTomadorPadraoCte.Valor),
            };
        }

        /// <summary>
        /// Lists the company's CTe sequences by combining the company filter with the CTe-sequence
        /// filter. The result is used both to offer choices and to find the sequence a stored
        /// document uses.
        /// </summary>
        private async Task<IEnumerable<SequenciaMovimentacao>> ObterSequenciasCTe(IUsuarioIdentity usuarioIdentity)
        {
            return await _sequenciaMovimentacaoRepositoryRead.FindAsync(
                                 SequenciaMovimentacaoSpecification.PorSequenciaCte(
                                         EntityBaseEmpresaSpecification<SequenciaMovimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)));
        }

        /// <summary>
        /// Refreshes the form for an existing CTe. A transient DTO, or an Id that is not in the
        /// repository, falls back to ObterDto, so the caller always gets a usable form.
        /// </summary>
        public async Task<ConhecimentoTransporteEletronicoDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            ConhecimentoTransporteEletronico conhecimentoTransporteEletronicoDaBase = null;

            if (!conhecimentoTransporteEletronicoDto.IsTransient())
                conhecimentoTransporteEletronicoDaBase = _conhecimentoTransporteEletronicoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(conhecimentoTransporteEletronicoDto.Id));

            if (conhecimentoTransporteEletronicoDaBase.IsNull())
                return await ObterDto(usuarioIdentity);

            // Unlike ObterDto, this method does not assign Empresa, Remetente, OperacaoFiscal,
            // NaturezaOperacao or TipoTomador. Whatever the projection of the stored document
            // carries is kept, and only the lists, defaults and selected sequence are refreshed
            // below.
            var dto = ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(conhecimentoTransporteEletronicoDaBase);

            var sequencias = await ObterSequenciasCTe(usuarioIdentity);

            // The same configuration requirements as in ObterDto apply. The same exceptions are
            // thrown when the default chart of accounts or cost centre is missing.
            var saida = SaidaProjection.ProjectedAsDto(_configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa).Saida);
            var cfopPadraoCteOperacaoInterna = _operacaoFiscalRepositoryRead.GetById(saida.CfopPadraoCteOperacaoInterna.Referencia.TryParseReferencia());
            var cfopPadraoCteOperacaoInterestadual = _operacaoFiscalRepositoryRead.GetById(saida.CfopPadraoCteOperacaoInterestadual.Referencia.TryParseReferencia());

            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var codigoPlanoConta = configuracao?.Financeiro?.PlanoContaSaidaPadrao?.Referencia ?? string.Empty;
            if (string.IsNullOrWhiteSpace(codigoPlanoConta))
                throw new Exception("Defina um plano de conta padrão");

            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(codigoPlanoConta).Obter(codigoPlanoConta);
            var codigoCentroCusto = configuracao?.Financeiro?.CentroCustoSaidaPadrao?.Referencia ?? string.Empty;
            if (string.IsNullOrWhiteSpace(codigoCentroCusto))
                throw new Exception("Defina um centro de custo padrão");

            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(codigoCentroCusto).Obter(codigoCentroCusto);
            var formaPagamentos = _formaPagamentoRepositoryRead.Find(EntitySpecification<FormaPagamento>.Ativo());
            var conta = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

            // The selected sequence is found by matching each company sequence Id against the
            // stored SequenciaMovimentacaoReferencia. When none matches, FirstOrDefault passes
            // null to the projection.
            dto.Sequencia = SequenciaMovimentacaoProjection.ProjectedAsDto(sequencias.FirstOrDefault(s => s.Id.Equals(conhecimentoTransporteEletronicoDaBase.SequenciaMovimentacaoReferencia)));
            dto.OpcoesSequenciaMovimentacao = SequenciaMovimentacaoProjection.ProjectedAsCollectionDto(sequencias);
            dto.CfopPadraoCteOperacaoInterna = OperacaoFiscalProjection.ProjectedAsDto(cfopPadraoCteOperacaoInterna);
            dto.NaturezaOperacaoPadraoCteOperacaoInterna = saida.NaturezaOperacaoPadraoCteOperacaoInterna.Valor;
            dto.CfopPadraoCteOperacaoInterestadual = OperacaoFiscalProjection.ProjectedAsDto(cfopPadraoCteOperacaoInterestadual);
            dto.NaturezaOperacaoPadraoCteOperacaoInterestadual = saida.NaturezaOperacaoPadraoCteOperacaoInterestadual.Valor;
            dto.PlanoConta = PlanoContaProjection.ProjectedAsDto(planoConta);
            dto.FormasPagamento = FormaPagamentoProjection.ProjectedAsCollectionDto(formaPagamentos);
            dto.CentroCusto = CentroCustoProjection.ProjectedAsDto(centroCusto);
            dto.Contas = ContaProjection.ProjectedAsCollectionDto(conta);

            return dto;
        }

        /// <summary>
        /// Refreshes each person taken from a document with current registry data. A null list
        /// becomes an empty list, and the order and count of the input are kept.
        /// </summary>
        public IEnumerable<PessoaDto> ObterPessoasCadastro(IEnumerable<PessoaDto> pessoasDocumento)
        {
            return pessoasDocumento.ToListEmptyWhenNull().Select(ObterPessoaCadastro).ToList();
        }

        /// <summary>
        /// Returns the person unchanged when it cannot or should not be looked up: null, the
        /// PessoaDtoNull placeholder, no Id, or the name DIVERSOS. A person whose Id is no longer
        /// in the repository is also returned as given.
        /// </summary>
        private PessoaDto ObterPessoaCadastro(PessoaDto pessoaDocumento)
        {
            if (pessoaDocumento.IsNull() || pessoaDocumento.Is<PessoaDtoNull>() || pessoaDocumento.Id.IsNullOrEmpty() || pessoaDocumento.Nome.Equals("DIVERSOS"))
            {
                return pessoaDocumento;
            }
            var pessoa = _pessoaRepositoryRead.GetById(pessoaDocumento.Id.TryParseReferencia());

            if (pessoa.IsNull())
                return pessoaDocumento;

            var pessoaDto = PessoaProjection.ProjectedAsDto(pessoa);
            // The registry copy replaces everything except EnderecoSelecionado, which keeps the
            // address the document had chosen.
            pessoaDto.EnderecoSelecionado = pessoaDocumento.EnderecoSelecionado;
            return pessoaDto;
        }

        /// <summary>
        /// Sends a stored CTe. The whole sequence runs on a thread-pool task: reload by Id, compare
        /// with a replaced CTe, assign a number, build the XML for the right model, send it, and
        /// record the outcome.
        /// </summary>
        public async Task<ConhecimentoTransporteEletronicoDto> TransmitirAsync(ConhecimentoTransporteEletronicoDto cteDto, IUsuarioIdentity usuarioIdentity)
        {
            var cte = await Task.Factory.StartNew(() =>
            {
                // Only cteDto.Id is used. The document is reloaded from the repository, so changes
                // made in the DTO but not saved beforehand are not sent.
                var conhecimentoTransporteEletronico = _conhecimentoTransporteEletronicoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(cteDto.Id));

                // This call runs before the try. If it throws, the document is not saved; if it
                // sets the flag, the flag is saved through the finally block below.
                VerificarCteSubstituido(conhecimentoTransporteEletronico);

                try
                {
                    // Numbering sits inside the try, so the number drawn from the sequence is
                    // saved by the finally block even if building or sending fails. A later retry
                    // reuses that number, because Numerar skips documents whose Numero is not
                    // zero.
                    Numerar(conhecimentoTransporteEletronico);

                    var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
                    // The environment value from the NFe section of the server configuration is
                    // the one written into the XML and into the history entries.
                    var ambiente = configuracaoServidor.NFe.TipoAmbiente.Valor;
                    var configuracaoCte = ObterConfiguracaoCte(configuracaoServidor, conhecimentoTransporteEletronico.Empresa);

                    // isOutrosServicos selects the CTeOs model and its lote service; otherwise the
                    // regular CTe model with the synchronous lote service is used. Both paths
                    // follow the same steps.
                    if (conhecimentoTransporteEletronico.isOutrosServicos)
                    {
                        ProcessarConhecimentoTransporteOutrosServicos(conhecimentoTransporteEletronico, configuracaoServidor, configuracaoCte, usuarioIdentity, ambiente);
                    }
                    else
                    {
                        ProcessarConhecimentoTransporte(usuarioIdentity, conhecimentoTransporteEletronico, configuracaoServidor, ambiente, configuracaoCte);
                    }

                    return ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(conhecimentoTransporteEletronico);
                }
                finally
                {
                    // The document is saved whatever happened, including a rejection recorded as
                    // history or an exception thrown while sending.
                    _conhecimentoTransporteEletronicoRepositoryWrite.Update(conhecimentoTransporteEletronico);
                }
            });

            return cte;
        }

        /// <summary>
        /// Applies only when ChaveAcessoSubstituido is filled. The replaced CTe is loaded by that
        /// access key, and the tomador CPF/CNPJ of the two documents is compared. Each side takes
        /// the person named by its own TipoTomador; a type not listed leaves the value empty. When
        /// the values differ, the document is flagged through SetarIsSubstituidoTomadorDiferente. A
        /// key that finds no document leaves it unflagged.
        /// </summary>
        private void VerificarCteSubstituido(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico)
        {
            if (conhecimentoTransporteEletronico.ChaveAcessoSubstituido.IsNullOrEmpty()) return;

            var cteSubstituido = _conhecimentoTransporteEletronicoRepositoryRead
                .GetOneBy(x => x.ChaveAcesso, conhecimentoTransporteEletronico.ChaveAcessoSubstituido);
            if (cteSubstituido.IsNotNull())
            {
                var cnpjCpf = string.Empty;
                var cnpjCpf2 = string.Empty;

                // Example: if the replaced CTe has TipoTomador Destinatario and the new one has
                // Remetente, the replaced Destinatario's CpfCnpj is compared with the new
                // Remetente's CpfCnpj.
                switch (cteSubstituido.TipoTomador)
                {
                    case TipoTomador.Remetente:
                        cnpjCpf = cteSubstituido.Remetente?.CpfCnpj;
                        break;
                    case TipoTomador.Expedidor:
                        cnpjCpf = cteSubstituido.Expedidor?.CpfCnpj;
                        break;
                    case TipoTomador.Recebedor:
                        cnpjCpf = cteSubstituido.Recebedor?.CpfCnpj;
                        break;
                    case TipoTomador.Destinatario:
                        cnpjCpf = cteSubstituido.Destinatario?.CpfCnpj;
                        break;
                    case TipoTomador.Outros:
                        cnpjCpf = cteSubstituido.Tomador?.CpfCnpj;
                        break;
                }

                switch (conhecimentoTransporteEletronico.TipoTomador)
                {
                    case TipoTomador.Remetente:
                        cnpjCpf2 = conhecimentoTransporteEletronico.Remetente?.CpfCnpj;
                        break;
                    case TipoTomador.Expedidor:
                        cnpjCpf2 = conhecimentoTransporteEletronico.Expedidor?.CpfCnpj;
                        break;
                    case TipoTomador.Recebedor:
                        cnpjCpf2 = conhecimentoTransporteEletronico.Recebedor?.CpfCnpj;
                        break;
                    case TipoTomador.Destinatario:
                        cnpjCpf2 = conhecimentoTransporteEletronico.Destinatario?.CpfCnpj;
                        break;
                    case TipoTomador.Outros:
                        cnpjCpf2 = conhecimentoTransporteEletronico.Tomador?.CpfCnpj;
                        break;
                }

                // Equals is called on the new document's value, so this is an exact text
                // comparison that includes any formatting present in CpfCnpj.
                if (!cnpjCpf2.Equals(cnpjCpf))
                    conhecimentoTransporteEletronico.SetarIsSubstituidoTomadorDiferente(true);
            }
        }

        /// <summary>
        /// Sends a regular CTe, and the order of steps matters. The access key is stored first so
        /// every later history entry can quote it. The QR-code supplement must be attached before
        /// EnviarXml because it is part of the document being sent.
        /// </summary>
        private void ProcessarConhecimentoTransporte(IUsuarioIdentity usuarioIdentity, ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, ConfiguracaoServidor configuracaoServidor, int ambiente, Configuracao configuracaoCte)
        {
            var cte = CTe.Criar().ComInfCte(
                 CteXmlProjection.Morfar(conhecimentoTransporteEletronico,
                                         ambiente, configuracaoServidor, usuarioIdentity.NomeUsuario));

            // ApenasNumeros keeps only the digits of the InfCte Id. That gives the access key,
            // which is stored here and reused in the QR-code URL.
            conhecimentoTransporteEletronico.SetarChaveAcesso(cte.InfCte.stringId.ApenasNumeros());

            var envioLoteSincronoCTeService = new EnvioLoteSincronoCTeService(configuracaoCte, cte);
            var endereco = envioLoteSincronoCTeService.ObterEnderecoQrCode();

            // The URL is the service's QR-code address, with chCTe set to the key and tpAmb set to
            // the XML's environment. Unlike RecriarXml, no sign parameter is added here for any
            // emission type.
            var cTeSupl = $"{endereco}?chCTe={cte.InfCte.stringId.ApenasNumeros()}&tpAmb={cte.InfCte.Ide.TipoAmbiente}";
            cte.CriarInfCteSupl(cTeSupl);

            envioLoteSincronoCTeService.EnviarXml();

            var retorno = envioLoteSincronoCTeService.ObterRetorno();

            // Any status other than 100 is recorded through AdicionarSituacaoRejeitado. The method
            // then returns without the XML, protocol, completion entry or domain event.
            if (retorno.cStat != 100)
            {
                AdicionarSituacaoRejeitado(conhecimentoTransporteEletronico, usuarioIdentity, retorno, ambiente);
                return;
            }

            // Only an accepted document is serialized. Its UTF-8 XML is kept in the Autorizado
            // history entry, which is where RecriarXml later looks for it.
            var cteXml = cte.ObjetoEmXmlString(Encoding.UTF8);

            // Autorizado is added before Concluido, and the event is raised last, once both
            // entries exist on the instance that TransmitirAsync then saves.
            AdicionarSituacaoAutorizado(conhecimentoTransporteEletronico, usuarioIdentity, retorno.ProtCTe.InfProt, cteXml, ambiente);
            AdicionarHistoricoConcluido(conhecimentoTransporteEletronico, usuarioIdentity);

            DomainEvent.Raise(new EfetivouConhecimentoTransporteEletronicoEvent(conhecimentoTransporteEletronico));
        }

        /// <summary>
        /// Follows the same flow as ProcessarConhecimentoTransporte for the CTeOs model: build with
        /// CteOsXmlProjection, store the key, attach the QR code, send through
        /// EnvioLoteCTeOsService, then record rejection or authorization. It is static because it
        /// uses only its arguments.
        /// </summary>
        private static void ProcessarConhecimentoTransporteOutrosServicos(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, ConfiguracaoServidor configuracaoServidor, Configuracao configuracaoCte, IUsuarioIdentity usuarioIdentity, int ambiente)
        {
            var cte = CTeOs.Criar().ComInfCte(CteOsXmlProjection.MorfarCteOs(conhecimentoTransporteEletronico,
                                                                             ambiente,
                                                                             configuracaoServidor,
                                                                             usuarioIdentity.NomeUsuario));

            conhecimentoTransporteEletronico.SetarChaveAcesso(cte.InfCte.stringId.ApenasNumeros());

            var envioLoteCTeOsService = new EnvioLoteCTeOsService(configuracaoCte, cte);

            var endereco = envioLoteCTeOsService.ObterEnderecoQrCode();

            var cTeSupl = $"{endereco}?chCTe={cte.InfCte.stringId.ApenasNumeros()}&tpAmb={cte.InfCte.Ide.TipoAmbiente}";
            cte.CriarInfCteSupl(cTeSupl);

            envioLoteCTeOsService.EnviarXml();

            var retorno = envioLoteCTeOsService.ObterRetorno();

            if (retorno.cStat != 100)
            {
                AdicionarSituacaoRejeitado(conhecimentoTransporteEletronico, usuarioIdentity, retorno, ambiente);
                return;
            }

            var xmlCTeOs = cte.ObjetoEmXmlString(Encoding.UTF8);

            AdicionarSituacaoAutorizado(conhecimentoTransporteEletronico, usuarioIdentity, retorno.ProtCTe.InfProt, xmlCTeOs, ambiente);
            AdicionarHistoricoConcluido(conhecimentoTransporteEletronico, usuarioIdentity);

            DomainEvent.Raise(new EfetivouConhecimentoTransporteEletronicoEvent(conhecimentoTransporteEletronico));
        }

        /// <summary>
        /// Adds the Concluido entry with the fixed note 'Concluído'. The entry carries no XML,
        /// protocol or environment.
        /// </summary>
        private static void AdicionarHistoricoConcluido(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, IUsuarioIdentity usuarioIdentity)
        {
            conhecimentoTransporteEletronico
                .AdicionarHistorico(new HistoricoFactory().SetarSituacaoMovimentacao(new Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido())
                                                          .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                          .SetarObservacao("Concluído")
                                                          .Criar());
        }

        /// <summary>
        /// Records an accepted return. The note joins the status code and reason, then a newline
        /// and 'Chave: ' followed by the access key. The entry also stores the environment, the
        /// full XML and the protocol number.
        /// </summary>
        private static void AdicionarSituacaoAutorizado(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, IUsuarioIdentity usuarioIdentity, IStatusMotivoProtocolo retorno, string xmlCte, int ambiente)
        {
            conhecimentoTransporteEletronico
                .AdicionarHistorico(new HistoricoFactory().SetarSituacaoMovimentacao(new Autorizado())
                                                          .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                          .SetarObservacao($"{retorno.cStat} - {retorno.xMotivo}\nChave: {conhecimentoTransporteEletronico.ChaveAcesso}")
                                                          .SetarTipoAmbiente(ambiente)
                                                          .SetarXml(xmlCte)
                                                          .SetarNumeroProtoloco(retorno.nProt)
                                                          .Criar());
        }

        /// <summary>
        /// Records a refused return. Status 110, 205 or 301 is stored as Denegado; every other code
        /// is stored as Rejeitado. The note has the same code, reason and key form as the
        /// authorized entry, but no XML or protocol is kept.
        /// </summary>
        private static void AdicionarSituacaoRejeitado(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, IUsuarioIdentity usuarioIdentity, IStatusMotivo retorno, int ambiente)
        {
            Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacaoMovimentacao situacaoMovimentacao = new Rejeitado();

            if (retorno.cStat == 110 || retorno.cStat == 205 || retorno.cStat == 301)
            {
                situacaoMovimentacao = new Denegado();
            }

            conhecimentoTransporteEletronico
                .AdicionarHistorico(new HistoricoFactory().SetarSituacaoMovimentacao(situacaoMovimentacao)
                                                          .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                          .SetarObservacao($"{retorno.cStat} - {retorno.xMotivo}\nChave: {conhecimentoTransporteEletronico.ChaveAcesso}")
                                                          .SetarTipoAmbiente(ambiente)
                                                          .Criar());
        }

        /// <summary>
        /// Assigns the next CTe number of the document's company only when Numero is 0. A document
        /// that already has a number keeps it, so repeated sends do not use up new numbers.
        /// </summary>
        private void Numerar(ConhecimentoTransporteEletronico conhecimentoTransporteEletronico)
        {
            if (conhecimentoTransporteEletronico.Numero == 0)
                conhecimentoTransporteEletronico.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaCTe>(conhecimentoTransporteEletronico.EmpresaReferencia));
        }

        /// <summary>
        /// Sends a cancellation event for a CTe and records the result. It runs on a thread-pool
        /// task and saves the document in both branches.
        /// </summary>
        public async Task<ConhecimentoTransporteEletronicoDto> Cancelar(string cteReferencia, string justificativa, IUsuarioIdentity usuarioIdentity)
        {
            var dto = await Task.Factory.StartNew(() =>
            {
                var conhecimentoTransporteEletronicoRepositoryRead = _conhecimentoTransporteEletronicoRepositoryRead;

                var cte = conhecimentoTransporteEletronicoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(cteReferencia));
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
                var configuracaoCte = ObterConfiguracaoCte(configuracaoServidor, cte.Empresa);

                // The protocol sent with the event comes from the first Autorizado history entry,
                // read as HistoricoAutorizado.
                var historicoAutorizado = cte.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Autorizado);
                // The event fields are: chCTe extracted from the stored key by ExtrairChaveDfe;
                // the company's CPF/CNPJ with formatting removed; its state's IBGE code as cOrgao;
                // the current local time; sequence 1; the environment from the built
                // configuration; and event type 110111. The justification is sent without accents,
                // while the history keeps the original text.
                var envioEventoCTeService = new EnvioEventoCTeService(configuracaoCte,
                                                                      new EventoCTe
                                                                      {
                                                                          InfEvento = new InfEventoEnvCTe
                                                                          {
                                                                              chCTe = HelperString.ExtrairChaveDfe(cte.ChaveAcesso),
                                                                              CNPJ = cte.Empresa.CpfCnpj.RemoveCaracteresAlfanumerico(),
                                                                              cOrgao = cte.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge,
                                                                              dhEvento = DateTime.Now,
                                                                              nSeqEvento = 1,
                                                                              tbAmb = (int)configuracaoCte.TipoAmbiente,
                                                                              tpEvento = 110111,
                                                                              DetEvento = new DetEvento
                                                                              {
                                                                                  EventoContainer = new EvCancCTe
                                                                                  {
                                                                                      xJust = justificativa.RemoverAcentos(false),
                                                                                      nProt = historicoAutorizado.To<HistoricoAutorizado>()?.NumeroProtocolo
                                                                                  }
                                                                              }
                                                                          }
                                                                      }, ServicoCTe.RecepcaoEvento);

                envioEventoCTeService.EnviarXml();

                var retorno = envioEventoCTeService.ObterRetorno();

                // Only status 135 is treated as a successful cancellation. It adds a Cancelado
                // entry with the justification and raises the cancellation domain event.
                if (retorno.InfEvento.cStat == 135)
                {
                    cte.AdicionarHistorico(new HistoricoFactory()
                        .SetarSituacaoMovimentacao(new Cancelado())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao(justificativa)
                        .Criar());

                    DomainEvent.Raise(new CancelouConhecimentoTransporteEletronicoEvent(cte));
                }
                else
                {
                    // For any other status the new entry repeats the current situation, so the
                    // document's state stays the same. RejeicaoEvento(true) marks it as a refused
                    // event, with the code and reason as the note.
                    cte.AdicionarHistorico(new HistoricoFactory()
                        .SetarSituacaoMovimentacao(cte.Situacao)
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao($"{retorno.InfEvento.cStat} - {retorno.InfEvento.xMotivo}")
                        .RejeicaoEvento(true)
                        .Criar());
                }

                _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);

                return ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(cte);
            });

            return dto;
        }

        /// <summary>
        /// Builds the sending configuration from a stored company snapshot, using its CPF/CNPJ and
        /// the IBGE code of its main address's state.
        /// </summary>
        private Configuracao ObterConfiguracaoCte(ConfiguracaoServidor configuracaoServidor, PessoaHistorico empresa)
        {
            return ObterConfiguracaoCte(configuracaoServidor, empresa.CpfCnpj, empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge);
        }

        /// <summary>
        /// Combines the company data with the NFe section of the server configuration (environment
        /// type, CTe emission type, certificate thumbprint) and the proxy from the general section,
        /// with the document type fixed to CTe. The overload that takes raw values serves
        /// correction letters, which carry the emitter's data themselves.
        /// </summary>
        private Configuracao ObterConfiguracaoCte(ConfiguracaoServidor configuracaoServidor, string cpfCnpjEmpresa, int codigoIbgeUfEmpresa)
        {
            return Configuracao.Criar(codigoIbgeUfEmpresa,
                                      cpfCnpjEmpresa,
                                      configuracaoServidor.NFe.TipoAmbiente.Tipo,
                                      configuracaoServidor.NFe.ObterTipoEmissaoCTe(),
                                      TipoDocumento.CTe,
                                      CertificadoDigital.Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor),
                                      configuracaoServidor.Geral.ObterProxy());
        }

        /// <summary>
        /// Lists the correction letters of one CTe. Ativo selects active or inactive letters,
        /// Referencia is the CTe reference and Texto is a free-text filter. Page 1 with size
        /// int.MaxValue returns every match in a single page.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var textoReferencia = pesquisaDto.Informacao.To<TextoReferenciaDto>();
            var ativo = textoReferencia.Ativo;
            var texto = textoReferencia.Texto;
            var referencia = textoReferencia.Referencia.TryParseReferencia();

            var page = await _cartaCorrecaoCTeRepositoryRead.Find(CartaCorrecaoCTeSpecification.PorCTeReferencia(ativo ? EntitySpecification<CartaCorrecaoCTe>.Ativo() : EntitySpecification<CartaCorrecaoCTe>.Inativo(), referencia), texto, 1, int.MaxValue);
            return PaginaProjection.ProjectedAsDto(page, CartaCorrecaoCTeProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Saves a correction letter. A transient DTO is added with a new sequence number;
        /// otherwise the stored letter is updated.
        /// </summary>
        public async Task<CartaCorrecaoCTeDto> Salvar(CartaCorrecaoCTeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");

            if (dto.IsTransient())
                return await Adicionar(dto, usuarioIdentity);

            return await Atualizar(dto, usuarioIdentity);
        }

        /// <summary>
        /// Creates a correction letter. The sequence is computed before anything else is loaded.
        /// The company is read as an Emitente, which is null when it is another kind of person, and
        /// the CTe only supplies its access key, which is copied into the letter.
        /// </summary>
        private async Task<CartaCorrecaoCTeDto> Adicionar(CartaCorrecaoCTeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), "dto");

            // The sequence is written into the DTO before projection, so the stored letter carries
            // it.
            dto.Sequencia = ObterSequencia(dto);

            var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia()) as Emitente;
            var cte = _conhecimentoTransporteEletronicoRepositoryRead.GetById(dto.CTeReferencia.TryParseReferencia());

            var cartaCorrecao = CartaCorrecaoCTeProjection.Morfar(dto, usuarioIdentity.NomeUsuario, empresa, cte.ChaveAcesso);
            await _cartaCorrecaoCTeRepositoryWrite.AddAsync(cartaCorrecao);

            return CartaCorrecaoCTeProjection.ProjectedAsDto(cartaCorrecao);
        }

        /// <summary>
        /// Returns the next letter number for a CTe: one more than the highest Sequencia among its
        /// active letters, or 1 when there are none. With active letters 1, 2 and 5 the result is
        /// 6. When the highest is 19 the result is 20, which is above the limit, so an exception is
        /// thrown. Inactive letters are not counted.
        /// </summary>
        private int ObterSequencia(CartaCorrecaoCTeDto dto)
        {
            const int ultimoParagrafo = 19;

            var cartasCorrecao = _cartaCorrecaoCTeRepositoryRead.Find(CartaCorrecaoCTeSpecification.PorCTeReferencia(EntitySpecification<CartaCorrecaoCTe>.Ativo(), dto.CTeReferencia.TryParseReferencia()));
            var sequencia = (cartasCorrecao.Any() ? cartasCorrecao.Max(x => x.Sequencia) : 0) + 1;

            if (sequencia > ultimoParagrafo)
                throw new Exception("O processo de Registro de Eventos recebe eventos em uma estrutura de lotes, que pode conter de 1 a 20 eventos");

            return sequencia;
        }

        /// <summary>
        /// Updates a stored letter. Only the DTO's corrections, the user name and the Ativo flag
        /// are passed to Atualizar.
        /// </summary>
        private async Task<CartaCorrecaoCTeDto> Atualizar(CartaCorrecaoCTeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var cartaCorrecao = _cartaCorrecaoCTeRepositoryRead.GetById(dto.Id.TryParseReferencia());

            cartaCorrecao.Atualizar(CartaCorrecaoCTeProjection.MorfarCollection(dto.Correcoes), usuarioIdentity.NomeUsuario,
                                    dto.Ativo);
            await _cartaCorrecaoCTeRepositoryWrite.UpdateAsync(cartaCorrecao);

            return CartaCorrecaoCTeProjection.ProjectedAsDto(cartaCorrecao);
        }

        /// <summary>
        /// Sends a correction letter as an event. Otherwise the event is built from the letter's
        /// stored emitter data, key, inclusion time and sequence, with event type 110110.
        /// </summary>
        public async Task<CartaCorrecaoCTeDto> TransmitirCceCTe(string id, IUsuarioIdentity usuarioIdentity)
        {
            var cartaCorrecao = _cartaCorrecaoCTeRepositoryRead.GetById(id.TryParseReferencia());

            // A letter that is already effective is returned unchanged, so the same letter is not
            // sent twice.
            if (cartaCorrecao.Efetivada())
                return CartaCorrecaoCTeProjection.ProjectedAsDto(cartaCorrecao);

            // All active letters of the same CTe are loaded, and the corrections of every one of
            // them go into this event, not only this letter's. An empty result gives an empty
            // list.
            var cartasCorrecao = _cartaCorrecaoCTeRepositoryRead.Find(CartaCorrecaoCTeSpecification.PorCTeReferencia(EntitySpecification<CartaCorrecaoCTe>.Ativo(), cartaCorrecao.CTeReferencia)).ToListEmptyWhenNull();
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var configuracaoCte = ObterConfiguracaoCte(configuracaoServidor, cartaCorrecao.CpfCnpjEmitente, cartaCorrecao.CodigoIbgeUfEmitente);

            // When the stored group contains an underscore, grupoAlterado keeps only the second
            // segment: 'a_b' becomes 'b', and 'a_b_c' also becomes 'b'. A value without '_' is
            // sent unchanged.
            var cte = new EventoCTe
            {
                InfEvento = new InfEventoEnvCTe
                {
                    CNPJ = cartaCorrecao.CpfCnpjEmitente,
                    cOrgao = cartaCorrecao.CodigoIbgeUfEmitente,
                    chCTe = cartaCorrecao.ChaveAcessoCTe,
                    dhEvento = cartaCorrecao.DataInclusao,
                    nSeqEvento = cartaCorrecao.Sequencia,
                    tbAmb = (int)configuracaoCte.TipoAmbiente,
                    tpEvento = 110110,
                    DetEvento = new DetEvento
                    {
                        EventoContainer = new EvCCeCTe
                        {
                            InfCorrecao = cartasCorrecao.SelectMany(c => c.Correcoes.Select(x =>
                                    new InfCorrecao
                                    {
                                        grupoAlterado = x.GrupoAlterado.Contains("_") ? x.GrupoAlterado.Split('_')[1] : x.GrupoAlterado,
                                        campoAlterado = x.CampoAlterado,
                                        valorAlterado = x.ValorAlterado,
                                        NroItemAlterado = x.NroItemAlterado
                                    }).ToList()).ToList()
                        }
                    }
                }
            };

            // The correction letter is sent to ServicoCTe.RecepcaoEventoCCe, while cancellation
            // uses RecepcaoEvento.
            var envioEventoCTeService = new EnvioEventoCTeService(configuracaoCte, cte, ServicoCTe.RecepcaoEventoCCe);
            envioEventoCTeService.EnviarXml();
            var retorno = envioEventoCTeService.ObterRetorno();

            // Efetivar receives the status, reason, protocol and registration time whatever the
            // status is, and the letter is saved afterwards. No status check is made here.
            cartaCorrecao.Efetivar(usuarioIdentity.NomeUsuario, retorno.InfEvento.cStat, retorno.InfEvento.xMotivo, retorno.InfEvento.nProt, retorno.InfEvento.dhRegEvento);
            await _cartaCorrecaoCTeRepositoryWrite.UpdateAsync(cartaCorrecao);

            return CartaCorrecaoCTeProjection.ProjectedAsDto(cartaCorrecao);
        }

        /// <summary>
        /// Reads a stored correction-letter XML by access key from the logged-in company's file
        /// store. If the company is not an Emitente, GeradorArquivos receives null as the CPF/CNPJ.
        /// A missing file returns an empty string.
        /// </summary>
        public async Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso, IUsuarioIdentity usuarioIdentity)
        {
            var retorno = await Task.Factory.StartNew(() =>
            {
                var pessoaDB = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)) as Emitente;

                var geradorArquivos = new GeradorArquivos(pessoaDB?.CpfCnpj);
                return geradorArquivos.ObterXmlCartaCorrecao(chaveAcesso) ?? string.Empty;
            });

            return retorno;
        }

        /// <summary>
        /// Returns the data for printing: the company DTO and the authorized processed XML. If no
        /// authorized XML is found, the cancelled processed XML is used instead; if neither exists,
        /// DFe is an empty string.
        /// </summary>
        public async Task<ImpressaoDFeDto> ObterDacteParaImpressao(string chaveAcesso, IUsuarioIdentity usuarioIdentity)
        {
            var retorno = await Task.Factory.StartNew(() =>
            {
                //Só será realizado requests de busca de arquivos na pasta da empresa logada.
                var pessoaDB = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());

                //Determinando a pasta previamente para já informa-la diretamente a uma classe auxiliar in house para encapsular a funcionalidade de gerar o arquivo
                var geradorArquivos = new GeradorArquivos(pessoaDB.CpfCnpj);

                //Buscando o arquivo xml da dfe autorizada. É passada a chaveAcesso como referência de busca.
                var documentoAutorizado =
                    geradorArquivos.ObterProcCte(chaveAcesso) ?? string.Empty;
                // Because of the ?? string.Empty above, this check treats a missing file and an
                // empty file the same way.
                if (documentoAutorizado.IsNullOrEmpty())
                    documentoAutorizado = geradorArquivos.ObterProcCteCancelado(chaveAcesso) ?? string.Empty;

                return
                    new ImpressaoDFeDto
                    {
                        EmpresaDto = PessoaProjection.ProjectedAsDto(pessoaDB),
                        DFe = documentoAutorizado
                    };
            });

            return retorno;
        }

        /// <summary>
        /// Returns the stored cancellation-event XML for the key from the company's file store, or
        /// an empty string when there is none.
        /// </summary>
        public async Task<string> ObterXmlCteCancelamentoAsync(string chaveAcesso, IUsuarioIdentity usuarioIdentity)
        {
            var retorno = await Task.Factory.StartNew(() =>
            {
                var pessoaDB = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)) as Emitente;

                //Determinando a pasta previamente para já informa-la diretamente a uma classe auxiliar in house para encapsular a funcionalidade de gerar o arquivo
                var geradorArquivos = new GeradorArquivos(pessoaDB?.CpfCnpj);

                //Buscando o arquivo xml do evento de cancelamento. É passada a chaveAcesso como referência de busca.
                return geradorArquivos.ObterXmlEventoCancelamento(chaveAcesso) ?? string.Empty;
            });

            return retorno;
        }

        /// <summary>
        /// Brings the local situation in line with the status query. A stored key is required, and
        /// when the DTO's key differs it replaces the in-memory key used for the query. Status 217
        /// removes the Transmitido history, saves and throws. Otherwise the cancellation, closing
        /// and authorization handlers are tried in that order, and the first one that returns a
        /// document decides the result.
        /// </summary>
        public Task<ConhecimentoTransporteEletronicoDto> ConsultarSituacao(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var cte = _conhecimentoTransporteEletronicoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            if (String.IsNullOrEmpty(cte.ChaveAcesso))
                throw new Exception("Conhecimento de transporte eletrônico não foi transmitido, utilize a opção 'F8 - Transmitir'");

            // This replacement is saved only if one of the later branches calls Update.
            if (cte.ChaveAcesso != dto.ChaveAcesso)
                cte.SetarChaveAcesso(dto.ChaveAcesso);

            var configuracao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            // The query configuration comes from the stored document's Empresa, not from the
            // logged-in company.
            var consultaSituacaoCTeService = new ConsultaSituacaoCTeService(ObterConfiguracaoCte(configuracao, cte.Empresa), cte.ChaveAcesso);

            consultaSituacaoCTeService.EnviarXml();

            var retorno = consultaSituacaoCTeService.ObterRetorno();

            // The Transmitido history is removed and saved before the exception, so the next
            // attempt can start from 'F8 - Transmitir', as the message asks.
            if (retorno.cStat == 217)
            {
                cte.RemoverHistoricoTransmitido();
                _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);

                throw new Exception($"Conhecimento de transporte eletrônico com chave de acesso {cte.ChaveAcesso} não foi transmitido, utilize a opção 'F8 - Transmitir'");
            }

            // Each handler returns null when the status is not its own and throws when the
            // document already matches, so at most one of them acts.
            var cteRetorno = TratarCancelamento(usuarioIdentity, retorno, cte);
            if (cteRetorno != null)
                return Task.Factory.StartNew(() => ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(cteRetorno));

            cteRetorno = TratarEncerramento(usuarioIdentity, retorno, cte);
            if (cteRetorno != null)
                return Task.Factory.StartNew(() => ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(cteRetorno));

            // A status that none of the three handlers recognises ends with an exception that
            // quotes the code and reason.
            cteRetorno = TratarAutorizada(usuarioIdentity, retorno, cte, configuracao);
            if (cteRetorno == null)
                throw new Exception($"Retorno da Consulta Situação: {retorno.cStat} - {retorno.xMotivo}");

            return Task.Factory.StartNew(() => ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(cte));
        }

        /// <summary>
        /// Handles status 101. A document that is already Cancelado throws 'no action'. Otherwise a
        /// Cancelado entry with the returned protocol is added and saved. Any other status returns
        /// null, so the next handler is tried.
        /// </summary>
        private ConhecimentoTransporteEletronico TratarCancelamento(IUsuarioIdentity usuarioIdentity, RetConsSitCTe retorno, ConhecimentoTransporteEletronico cte)
        {
            if (retorno.cStat == 101 && cte.Situacao.Is<Cancelado>())
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");

            if (retorno.cStat != 101)
                return null;

            if (cte.Situacao.IsNot<Cancelado>())
            {
                cte.AdicionarHistorico(new HistoricoFactory()
                                           .RejeicaoEvento(false)
                                           .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                           .SetarObservacao("Manifesto cancelado pela confirmação da situação")
                                           .SetarSituacaoMovimentacao(new Cancelado())
                                           .SetarNumeroProtoloco(retorno.ProtCTe.InfProt.nProt)
                                           .Criar());

                _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);

                return cte;
            }

            throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
        }

        /// <summary>
        /// Handles status 100 in stages, each checked against the situation left by the previous
        /// stage. A Concluido document with a Transmitido entry throws. A document that is not
        /// concluded and has no Autorizado entry gets one built from the returned protocol, and a
        /// new send is started. A document that is still not concluded is then concluded, and if it
        /// had no Transmitido entry another send is started. Nothing changes only for a Concluido
        /// document without a Transmitido entry, and that case throws 'no action'.
        /// </summary>
        private ConhecimentoTransporteEletronico TratarAutorizada(IUsuarioIdentity usuarioIdentity, RetConsSitCTe retorno, ConhecimentoTransporteEletronico cte, ConfiguracaoServidor configuracao)
        {
            if (retorno.cStat != 100)
                return null;

            var houveAlteracoes = false;
            if (cte.Situacao.Is<Concluido>())
            {
                if (cte.Historicos.Any(a => a.SituacaoMovimentacao.Is<Transmitido>()))
                    throw new Exception("O documento fiscal está autorizado e concluído no sistema");
            }

            if (cte.Situacao.IsNot<Concluido>() && retorno.cStat == 100)
            {
                if (!cte.Historicos.Any(a => a.SituacaoMovimentacao.Is<Autorizado>()))
                {
                    try
                    {
                        houveAlteracoes = true;
                        cte.AdicionarHistorico(new HistoricoFactory()
                                                   .SetarSituacaoMovimentacao(new Autorizado())
                                                   .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                   .SetarObservacao($"{retorno.ProtCTe.InfProt.cStat} - {retorno.ProtCTe.InfProt.xMotivo}\nChave: {retorno.ProtCTe.InfProt.chCTe}")
                                                   .SetarTipoAmbiente((int)configuracao.NFe.TipoAmbiente.Tipo)
                                                   .SetarNumeroProtoloco(retorno.ProtCTe.InfProt.nProt)
                                                   .Criar());
                        // TransmitirAsync reloads the document by Id on its own task, which is not
                        // awaited; this method carries on and saves without waiting for it. The
                        // empty catch covers only exceptions raised while adding the entry or
                        // starting the task.
                        Task.Factory.StartNew(() => TransmitirAsync(ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(cte), usuarioIdentity));
                    }
                    catch (Exception) { }
                }
            }

            if (cte.Situacao.IsNot<Concluido>())
            {
                if (cte.Historicos.Any(a => a.SituacaoMovimentacao.Is<Transmitido>()))
                {
                    Concluir(usuarioIdentity, cte);

                    houveAlteracoes = true;
                }
            }

            if (cte.Situacao.IsNot<Concluido>())
            {
                if (!cte.Historicos.Any(a => a.SituacaoMovimentacao.Is<Transmitido>()))
                {
                    try
                    {
                        houveAlteracoes = true;

                        Concluir(usuarioIdentity, cte);

                        // As above, this send runs on a separate task that this method does not
                        // wait for.
                        Task.Factory.StartNew(() => TransmitirAsync(ConhecimentoTransporteEletronicoProjection.ProjectedAsDto(cte), usuarioIdentity));
                    }
                    catch (Exception) { }
                }
            }

            // The document is saved once, after all stages, and only when some stage changed it.
            if (houveAlteracoes)
            {
                _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);
            }
            else
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            return cte;
        }

        /// <summary>
        /// Adds a Concluido entry whose note is the fixed text 'Concluído'. It carries no protocol.
        /// </summary>
        private static void Concluir(IUsuarioIdentity usuarioIdentity, ConhecimentoTransporteEletronico cte)
        {
            cte.AdicionarHistorico(new HistoricoFactory()
                                       .SetarSituacaoMovimentacao(new Concluido())
                                       .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                       .SetarObservacao($"{"Concluído"}")
                                       .Criar());
        }

        /// <summary>
        /// Handles status 132 the way TratarCancelamento handles 101. A document that is already
        /// Encerrado throws 'no action'; otherwise an Encerrado entry with the returned reason is
        /// added and saved.
        /// </summary>
        private ConhecimentoTransporteEletronico TratarEncerramento(IUsuarioIdentity usuarioIdentity, RetConsSitCTe retorno, ConhecimentoTransporteEletronico cte)
        {
            if (retorno.cStat == 132 && cte.Situacao.Is<Encerrado>())
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");

            if (retorno.cStat != 132)
                return null;

            if (cte.Situacao.IsNot<Encerrado>())
            {
                cte.AdicionarHistorico(new HistoricoFactory()
                                           .SetarSituacaoMovimentacao(new Encerrado())
                                           .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                           .SetarObservacao(retorno.xMotivo)
                                           .Criar());

                _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);

                return cte;
            }

            throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
        }

        /// <summary>
        /// Returns the vehicles registered in the tomador's Carteira. It returns null, not an empty
        /// list, when the person is not found or has no Carteira.
        /// </summary>
        public IEnumerable<VeiculoDto> ObterVeiculos(string tomadorReferencia)
        {
            var tomador = _pessoaRepositoryRead.GetById(tomadorReferencia.TryParseReferencia());

            if (tomador == null) return null;

            Carteira carteira = tomador.Carteira;

            if (carteira == null) return null;

            return VeiculoProjection.ProjectedAsCollectionDto(carteira.Veiculos);
        }

        /// <summary>
        /// Rewrites the authorized files of a CTe on disk. It checks the key and status 217 exactly
        /// as ConsultarSituacao does, and then requires an Autorizado history entry. That entry's
        /// XML is used when present; otherwise the XML is rebuilt from the entity and signed
        /// without being sent. The protocol comes from this new status query.
        /// </summary>
        public void RecriarXml(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var cte = _conhecimentoTransporteEletronicoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            if (String.IsNullOrEmpty(cte.ChaveAcesso))
                throw new Exception("Conhecimento de transporte eletrônico não foi transmitido, utilize a opção 'F8 - Transmitir'");

            // Apart from the 217 branch, nothing is saved to the repository here, so a key taken
            // from the DTO only affects this run.
            if (cte.ChaveAcesso != dto.ChaveAcesso)
                cte.SetarChaveAcesso(dto.ChaveAcesso);

            var configuracao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var consultaSituacaoCTeService = new ConsultaSituacaoCTeService(ObterConfiguracaoCte(configuracao, cte.Empresa), cte.ChaveAcesso);

            consultaSituacaoCTeService.EnviarXml();

            var retorno = consultaSituacaoCTeService.ObterRetorno();

            if (retorno.cStat == 217)
            {
                cte.RemoverHistoricoTransmitido();
                _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);

                throw new Exception($"Conhecimento de transporte eletrônico com chave de acesso {cte.ChaveAcesso} não foi transmitido, utilize a opção 'F8 - Transmitir'");
            }

            // Pegar o XML autorizado do banco.

            var ultimoHistoricoAutorizado = cte.Historicos.FirstOrDefault(a => a.SituacaoMovimentacao.Is<Autorizado>());

            // FirstOrDefault takes the first Autorizado entry in the order of Historicos.
            if (ultimoHistoricoAutorizado.IsNull())
                throw new Exception("Conhecimento de transporte eletrônico não possui histórico de autorização, utilize a opção 'Ctrl+S - Consultar situação'");

            // Both branches follow the same steps for their model: CTeOs with
            // EnvioLoteCTeOsService, or CTe with EnvioLoteSincronoCTeService.
            if (cte.isOutrosServicos)
            {
                CTeOs procOs;

                // An empty Xml in the authorized entry leads to a rebuild from the entity's
                // current data.
                if (string.IsNullOrEmpty(ultimoHistoricoAutorizado.To<HistoricoAutorizado>().Xml))
                {
                    //Utilizado quando por algum motivo se perde o Xml Autorizado do CTe 
                    var cteXml = CTeOs.Criar().ComInfCte(CteOsXmlProjection.MorfarCteOs(cte,
                                                                                          configuracao.NFe.TipoAmbiente.Valor,
                                                                                          configuracao,
                                                                                          usuarioIdentity.NomeUsuario));

                    var envioLoteCTeOsService = new EnvioLoteCTeOsService(ObterConfiguracaoCte(configuracao, cte.Empresa), cteXml);

                    var endereco = envioLoteCTeOsService.ObterEnderecoQrCode();
                    // With TipoEmissao 1 the QR-code URL holds only chCTe and tpAmb. Any other
                    // emission type appends sign, set to HashDFe.Encrypt of the access key.
                    var cTeSupl = cteXml.InfCte.Ide.TipoEmissao == 1 ? $"{endereco}?chCTe={cteXml.InfCte.stringId.ApenasNumeros()}&tpAmb={cteXml.InfCte.Ide.TipoAmbiente}" :
                        $"{endereco}?chCTe={cteXml.InfCte.stringId.ApenasNumeros()}&tpAmb={cteXml.InfCte.Ide.TipoAmbiente}&sign={HashDFe.Encrypt(cteXml.InfCte.stringId.ApenasNumeros())}";

                    cteXml.CriarInfCteSupl(cTeSupl);

                    // Signing is done without EnviarXml, so nothing is sent. Serializing to UTF-8
                    // and reading the result back gives an object shaped like one read from a
                    // stored XML.
                    envioLoteCTeOsService.AssinarConhecimentosTransporteEletronicos();

                    //Desta forma tanto em um caso quanto no outro se terá um xml autorizado
                    procOs = cteXml.ObjetoEmXmlString(Encoding.UTF8).StringXmlToObject(typeof(CTeOs)) as CTeOs;
                }
                else
                {
                    // Otherwise the stored authorized XML is deserialized as CTeOs.
                    procOs = ultimoHistoricoAutorizado.To<HistoricoAutorizado>().Xml.StringXmlToObject(typeof(CTeOs)) as CTeOs;
                }

                // The output folder is chosen from the DTO's company CPF/CNPJ, not from the stored
                // document's company. A null Empresa passes null.
                var geradorArquivos = new GeradorArquivos(dto.Empresa?.CpfCnpj);

                // A new CTeOs is assembled from the source's InfCte, QR code and signature. It is
                // then wrapped, together with the protocol returned by the status query, into the
                // processed document.
                var cteAutorizada = CTeOs.Criar().ComInfCte(procOs.InfCte).CriarInfCteSupl(procOs.InfCteSupl.QrCodCTe).ComSignature(procOs.Signature);
                var cteOsProc = new CTeOSProc { protCTe = retorno.ProtCTe, CTe = cteAutorizada };
                var nomeGerarXmlCte = cteAutorizada.ObterNomeDoArquivo(retorno.ProtCTe.InfProt.chCTe);
                var nomeGerarXmlCTeOsProc = cteOsProc.ObterNomeDoArquivo(retorno.ProtCTe.InfProt.chCTe);

                // Two files are written, each named from the returned chCTe: the signed document
                // on its own, and the processed document with its protocol.
                geradorArquivos.GerarArquivoAutorizado(nomeGerarXmlCte, procOs, TipoDocumento.CTe, retorno.ProtCTe.InfProt.chCTe);
                geradorArquivos.GerarArquivoAutorizado(nomeGerarXmlCTeOsProc, cteOsProc, TipoDocumento.CTe, retorno.ProtCTe.InfProt.chCTe);
            }
            else
            {
                CTe proc;

                if (string.IsNullOrEmpty(ultimoHistoricoAutorizado.To<HistoricoAutorizado>().Xml))
                {
                    //Utilizado quando por algum motivo se perde o Xml Autorizado do CTe 
                    var cteXml = CTe.Criar().ComInfCte(CteXmlProjection.Morfar(cte,
                                                                               configuracao.NFe.TipoAmbiente.Valor,
                                                                               configuracao,
                                                                               usuarioIdentity.NomeUsuario));

                    var envioLoteSincronoCTeService = new EnvioLoteSincronoCTeService(ObterConfiguracaoCte(configuracao, cte.Empresa), cteXml);

                    var endereco = envioLoteSincronoCTeService.ObterEnderecoQrCode();
                    var cTeSupl = cteXml.InfCte.Ide.TipoEmissao == 1 ? $"{endereco}?chCTe={cteXml.InfCte.stringId.ApenasNumeros()}&tpAmb={cteXml.InfCte.Ide.TipoAmbiente}" :
                        $"{endereco}?chCTe={cteXml.InfCte.stringId.ApenasNumeros()}&tpAmb={cteXml.InfCte.Ide.TipoAmbiente}&sign={HashDFe.Encrypt(cteXml.InfCte.stringId.ApenasNumeros())}";

                    cteXml.CriarInfCteSupl(cTeSupl);

                    envioLoteSincronoCTeService.AssinarConhecimentosTransporteEletronicos();

                    //Desta forma tanto em um caso quanto no outro se terá um xml autorizado
                    proc = cteXml.ObjetoEmXmlString(Encoding.UTF8).StringXmlToObject(typeof(CTe)) as CTe;
                }
                else
                {
                    proc = ultimoHistoricoAutorizado.To<HistoricoAutorizado>().Xml.StringXmlToObject(typeof(CTe)) as CTe;
                }

                var geradorArquivos = new GeradorArquivos(dto.Empresa?.CpfCnpj);

                // Same assembly as in the CTeOs branch, using CTe and CTeProc.
                var cteAutorizada = CTe.Criar().ComInfCte(proc.InfCte).CriarInfCteSupl(proc.InfCteSupl.QrCodCTe).ComSignature(proc.Signature);
                var cteProc = new CTeProc { protCTe = retorno.ProtCTe, CTe = cteAutorizada };
                var nomeGerarXmlCte = cteAutorizada.ObterNomeDoArquivo(retorno.ProtCTe.InfProt.chCTe);
                var nomeGerarXmlCTeProc = cteProc.ObterNomeDoArquivo(retorno.ProtCTe.InfProt.chCTe);

                geradorArquivos.GerarArquivoAutorizado(nomeGerarXmlCte, proc, TipoDocumento.CTe, retorno.ProtCTe.InfProt.chCTe);
                geradorArquivos.GerarArquivoAutorizado(nomeGerarXmlCTeProc, cteProc, TipoDocumento.CTe, retorno.ProtCTe.InfProt.chCTe);
            }
        }

        /// <summary>
        /// Loads the CTes whose Id is in the given list in one query, after converting each string
        /// with TryParseReferencia.
        /// </summary>
        public IEnumerable<ConhecimentoTransporteEletronicoDto> ObterConhecimentosTransporteEletronicoPorReferencia(IEnumerable<string> idsConhecimentoTransporteEletronico)
        {
            var conhecimentosTransporteEletronicos = _conhecimentoTransporteEletronicoRepositoryRead.GetIn(x => x.Id, idsConhecimentoTransporteEletronico.Select(x => x.TryParseReferencia()));

            return ConhecimentoTransporteEletronicoProjection.ProjectedAsCollectionDto(conhecimentosTransporteEletronicos);
        }
    }
}
