/*
 * Defines an ordered series of numbered data migrations for the server's stored records. Each
 * migration pairs a version number with an action that reads records through injected repositories
 * or services, reshapes them and writes them back. SetarRepositorios must be called first: it
 * stores every repository and service in static fields, and the actions read those fields only
 * when they run, so an action invoked earlier meets null fields. Itens returns the steps in
 * ascending order from 1 to 58, each built fresh by its own property getter. Many steps wrap each
 * record's write in an empty catch, so a failing record is skipped and the rest are still saved;
 * the later steps instead log either a summary or the error message through GerarLog.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.CadastrosDto.InformacoesNutricionaisDto.BalancasDto;
using MelriRa.Application.Main.Dto.CadastrosDto.InformacoesNutricionaisDto.InformacoesNutricionaisDto;
using MelriRa.Application.Main.Dto.MovimentacoesDto;
using MelriRa.Application.Main.Dto.ServicosDto.ServicosAt;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs.ReceitaMedicamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Colecoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.SubGrupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposTratamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.EspeciesMovimentacoesConta.FinancieirosHelper;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.EspeciesMovimentacoesConta.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.EspeciesMovimentacoesConta.Sat;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ItensServicoAt;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
using MelriRa.Infrastructure.Crosscutting.Model.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Model.FinanceirosCrosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Mvvm.DependencyInjection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MongoDB.Driver;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Direitos = MelriRa.Infrastructure.Crosscutting.Right;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// Holds no instance state: every step shares the same static repository fields, so a second
    /// call to SetarRepositorios replaces the references used by all later step actions.
    /// </summary>
    public static class ControleVersaoProcessos
    {
        #region Repositorios

        /// <summary>
        /// Each field stays null until SetarRepositorios assigns it. The step actions read these
        /// fields when they are invoked, not when Itens builds them, so reading Itens early is
        /// harmless but running an action early is not.
        /// </summary>
        private static IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private static IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
        private static IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private static IPessoaRepositoryRead _pessoaRepositoryRead;
        private static IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private static IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private static IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private static IMovimentoContaRepositoryWrite _movimentoContaRepositoryWrite;
        private static IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private static IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoServidorRepositoryWrite;
        private static IReceitaRepositoryWrite _receitaRepositoryWrite;
        private static IRepositoryRead<Receita> _receitaRepositoryRead;
        private static IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private static IRepositoryRead<Perfil> _perfilRepositoryRead;
        private static IPerfilRepositoryWrite _perfilRepositoryWrite;
        private static IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private static IRepositoryWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private static IRepositoryBaseWrite<RelacaoPisCofinsEntrada> _relacaoPisCofinsEntradaRepositoryWrite;
        private static IRepositoryRead<RelacaoPisCofinsEntrada> _relacaoPisCofinsEntradaRepositoryRead;
        private static IRepositoryRead<Marca> _marcaRepositoryRead;
        private static IRepositoryWrite<Marca> _marcaRepositoryWrite;
        private static IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private static IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        /// <summary>
        /// Used for index and collection maintenance by steps 16, 20 and 49.
        /// </summary>
        private static IManutencaoColecoesService _manutencaoColecoesService;
        private static IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        /// <summary>
        /// Read only by CriarItemFinanceiro, to resolve the zero NCM code for the emitter's state.
        /// </summary>
        private static INCMNBSService _ncmnbsService;
        private static IRepositoryRead<TributacaoFederal> _tributacaoFederalRepositoryRead;
        private static IRepositoryBaseWrite<TipoTratamento> _tipoTratamentoRepositoryWrite;
        private static IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;
        private static IRepositoryWrite<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryWrite;
        private static IMenuRapidoRepositoryRead _menuRapidoRepositoryRead;
        private static IRepositoryWrite<MenuRapido> _menuRapidoRepositoryWrite;
        private static IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private static IRepositoryWrite<GestaoContrato> _gestaoContratoRepositoryWrite;
        private static IRepositoryRead<CalculoPrecoCusto> _calculoPrecoCustoRepositoryRead;
        private static IRepositoryWrite<CalculoPrecoCusto> _calculoPrecoCustoRepositoryWrite;
        private static IRepositoryRead<CreditoMesaConta> _creditoMesaContaRepositoryRead;
        private static IRepositoryBaseWrite<CreditoMesaConta> _creditoMesaContaRepositoryWrite;
        private static IRepositoryBaseWrite<MesaContaCredito> _mesaContaCreditoRepositoryWrite;
        /// <summary>
        /// Read and written by step 36, which edits the periods stored inside each grade.
        /// </summary>
        private static IRepositoryRead<TributacaoIMendesSaneamentoGradeBase> _tributacaoIMendesSaneamentoGradeRepositoryRead;
        private static IRepositoryBaseWrite<TributacaoIMendesSaneamentoGradeBase> _tributacaoIMendesSaneamentoGradeRepositoryWrite;
        private static IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private static IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
        private static IRepositoryWrite<Segmentacao> _segmentacaoRepositoryWrite;
        private static IRepositoryRead<Posologia> _posologiaRepositoryRead;
        private static IRepositoryWrite<Posologia> _posologiaRepositoryWrite;
        private static IRepositoryRead<Animal> _animalRepositoryRead;
        private static IRepositoryWrite<Animal> _animalRepositoryWrite;
        private static INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;
        private static INaturezaOperacaoRepositoryWrite _naturezaOperacaoRepositoryWrite;
        private static IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;
        private static IAgendamentoRepositoryWrite _agendamentoRepositoryWrite;
        /// <summary>
        /// Called only by step 54, whose result text is written to the log.
        /// </summary>
        private static IIMendesAppService _iMendesAppService;
        /// <summary>
        /// Called only by step 55, whose result text is written to the log.
        /// </summary>
        private static IDePagarAppService _dePagarAppService;
        #endregion

        /// <summary>
        /// Exposes the full list of migration steps; each element carries its version number and
        /// the action to run for it.
        /// </summary>
        public static IReadOnlyCollection<VersaoProcessos> Itens
        {
            // Builds a new list on every read, and each _versaoN getter creates a new
            // VersaoProcessos and a new delegate, so two reads never share step objects.
            get
            {
                // Entries are in ascending version order from 1 to 58. A new step needs its own
                // property and an entry here after the last one; a property that is not listed
                // here is never returned.
                return new List<VersaoProcessos>()
                {
                    _versao1,
                    _versao2,
                    _versao3,
                    _versao4,
                    _versao5,
                    _versao6,
                    _versao7,
                    _versao8,
                    _versao9,
                    _versao10,
                    _versao11,
                    _versao12,
                    _versao13,
                    _versao14,
                    _versao15,
                    _versao16,  
                    _versao17,
                    _versao18,
                    _versao19,                  
                    _versao20, 
                    _versao21, 
                    _versao22, 
                    _versao23, 
                    _versao24, 
                    _versao25, 
                    _versao26, 
                    _versao27, 
                    _versao28, 
                    _versao29, 
                    _versao30, 
                    _versao31, 
                    _versao32, 
                    _versao33, 
                    _versao34, 
                    _versao35, 
                    _versao36, 
                    _versao37, 
                    _versao38, 
                    _versao39, 
                    _versao40, 
                    _versao41, 
                    _versao42, 
                    _versao43, 
                    _versao44, 
                    _versao45, 
                    _versao46, 
                    _versao47, 
                    _versao48, 
                    _versao49, 
                    _versao50, 
                    _versao51, 
                    _versao52, 
                    _versao53, 
                    _versao54, 
                    _versao55, 
                    _versao56, 
                    _versao57, 
                    _versao58
                };
            }
        }

        /// <summary>
        /// Every step follows this shape: a getter that returns a new VersaoProcessos pairing a
        /// constant version number with an action. Reading the property runs nothing; the data
        /// changes happen only when the action is invoked.
        /// </summary>
        private static VersaoProcessos _versao1
        {
            get
            {
                const long versao = 1;

                // The lambda reads the static repository fields at the moment it is invoked, so
                // SetarRepositorios must already have been called by then.
                Action executionMethod = () =>
                {
                    //Operações Fiscais
                    var operacoesFiscais = _operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.Ativo());

                    // Only active fiscal operations are read, through the Ativo specification;
                    // each one is rebuilt instead of edited in place.
                    foreach (var operacaoFiscal in operacoesFiscais)
                    {
                        // GeraComissao is derived from MovimentaFinanceiro, not from any stored
                        // commission flag: an operation with MovimentaFinanceiro true ends with
                        // GeraComissao true, and one with false ends with false.
                        var movimentaFinanceiro = operacaoFiscal.MovimentaFinanceiro;

                        // The factory builds a new object from the listed values only. Id and
                        // Versao are copied so the Update targets the existing record; any
                        // property not passed here takes whatever the factory gives it.
                        var operacaoFiscalNovo = FluentFactory<OperacaoFiscalFactory>.Init()
                            .SetarCodigoCFOP(operacaoFiscal.Cfop.Codigo)
                            .SetarCompoeTotalNota(operacaoFiscal.CompoeTotalNota)
                            .SetarGeraCreditoPisCofins(operacaoFiscal.GeraCreditoPisCofins)
                            .SetarMovimentaEstoque(operacaoFiscal.MovimentaEstoque)
                            .SetarMovimentaFinanceiro(operacaoFiscal.MovimentaFinanceiro)
                            .SetarGeraComissao(movimentaFinanceiro)
                            .SetarAtivo(operacaoFiscal.Ativo)
                            .SetarVersao(operacaoFiscal.Versao)
                            .SetarId(operacaoFiscal.Id)
                            .Criar();

                        // An exception from one record's Update is swallowed, so the loop moves on
                        // to the next operation and the step still completes.
                        try
                        {
                            _operacaoFiscalRepositoryWrite.Update(operacaoFiscalNovo);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        /// <summary>
        /// Splits each card administrator's networks into credit and debit flags, based on whether
        /// a network is a digital wallet.
        /// </summary>
        private static VersaoProcessos _versao2
        {
            get
            {
                const long versao = 2;

                Action executionMethod = () =>
                {
                    //Pessoas
                    var administradoras = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao()).OfType<Juridica>();

                    // -> Ajuste taxas onde ouve criação de novos tipos de taxas.
                    foreach (var administradora in administradoras)
                    {
                        // This list replaces the old networks. Digital-wallet networks are placed
                        // first and the others after them, so when the two kinds were mixed the
                        // original order is not kept.
                        var redesNovo = new List<Rede>();

                        // A digital-wallet network keeps its description and fees and becomes
                        // debit-only (IsCredito false, IsDebito true).
                        redesNovo.AddRange(administradora.AdministradoraCartao.RedesTaxas.Where(x => x.CarteiraDigital).Select(x => Rede.Criar().ComDescricao(x.Descricao).ComTaxas(x.Taxas).ComCarteiraDigital(x.CarteiraDigital).ComIsCredito(false).ComIsDebito(true)));
                        // Every other network keeps its description and fees and is marked for
                        // both credit and debit. Example: networks A (card) and B (wallet) become
                        // B debit-only, followed by A with credit and debit.
                        redesNovo.AddRange(administradora.AdministradoraCartao.RedesTaxas.Where(x => !x.CarteiraDigital).Select(x => Rede.Criar().ComDescricao(x.Descricao).ComTaxas(x.Taxas).ComCarteiraDigital(x.CarteiraDigital).ComIsCredito(true).ComIsDebito(true)));

                        // The new list is set on the administrator object held in memory; the
                        // Update below saves it together with the rest of the person.
                        administradora.AdministradoraCartao?.SetarRedesTaxas(redesNovo);

                        try
                        {
                            _pessoaRepositoryWrite.Update(administradora);
                        }
                        catch (Exception)
                        {}
                    }                   

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        /// <summary>
        /// Moves the maps API key into the general settings of every configuration.
        /// </summary>
        private static VersaoProcessos _versao3
        {
            get
            {
                const long versao = 3;

                Action executionMethod = () =>
                {
                    var configuracoes = _configuracaoRepositoryRead.Find(EntityBaseSpecification<Configuracao>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        // Copies the key from the output settings into the general settings. This
                        // step does not clear the output value, so both hold the same key
                        // afterwards.
                        configuracao.Geral.AtualizarGoogleMapsApiKey(configuracao.Saida.GoogleMapsApiKey);

                        try
                        {
                            _configuracaoRepositoryWrite.Update(configuracao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao4
        {
            get
            {
                const long versao = 4;

                Action executionMethod = () =>
                {
                    // Reads only active account movements; every one of them is written back
                    // below, whether or not it was changed.
                    var movimentosContas = _movimentoContaRepositoryRead.Find(EntitySpecification<MovimentoConta>.Ativo());

                    foreach (var movimentoConta in movimentosContas)
                    {
                        // Only movements of a person species receive the flag; other active
                        // movements are still saved unchanged by the Update below.
                        if (movimentoConta.Is<IMovimentoContaPessoaEspecie>())
                        {
                            // string.Contains is ordinal and case-sensitive: a description such as
                            // "Estorno parcial" sets IsEstorno true, while "estorno parcial" sets
                            // it false. An earlier true value is overwritten when the word is
                            // absent.
                            movimentoConta.To<IMovimentoContaPessoaEspecie>().IsEstorno = movimentoConta.Descricao.Contains("Estorno");
                        }

                        try
                        {
                            _movimentoContaRepositoryWrite.Update(movimentoConta);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao5
        {
            get
            {
                const long versao = 5;

                Action executionMethod = () =>
                {
                    //Configuração
                    var configuracoes = _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        // Turns on automatic NFC-e contingency for every server configuration,
                        // whatever its earlier value was.
                        configuracao.NFe.SetarTransmitirNfceEmContingenciaAutomaticamente(true);

                        try
                        {
                            _configuracaoServidorRepositoryWrite.Update(configuracao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao6
        {
            get
            {
                const long versao = 6;

                Action executionMethod = () =>
                {
                    // Reads every prescription, active or not, because the All specification
                    // applies no filter.
                    var receitas = _receitaRepositoryRead.Find(EntityBaseSpecification<Receita>.All());

                    // Collects each prescription's movement reference so that all movements are
                    // fetched in one GetIn query instead of one query per prescription.
                    var listaIds = receitas.Select(c => c.MovimentacaoReferencia).ToListEmptyWhenNull();

                    // Flattens the items of all those movements into one list. The search below
                    // runs over this combined list, so a medicine can be matched to an item from
                    // another prescription's movement.
                    var movimentacoesProdutos = _movimentacaoRepositoryRead.GetIn(x => x.Id, listaIds).SelectMany(c => c.Itens).ToListEmptyWhenNull();

                    foreach (var receita in receitas)
                    {
                        // Skips null prescriptions and empty or null medicine lists. Trace: null
                        // prescription gives null, which ?? turns into true; an empty list gives
                        // Any false, negated to true; a non-empty list gives false and continues.
                        if (!receita?.ReceitaMedicamentos?.Any() ?? true)
                            continue;

                        foreach (var receitaReceitaMedicamento in receita.ReceitaMedicamentos)
                        {
                            // itemAt is the same object as the loop variable, so the change below
                            // lands on the prescription's own medicine entry and is saved along
                            // with the prescription.
                            var itemAt = receitaReceitaMedicamento;

                            // Matches by exact, case-sensitive description; when several items
                            // share that description, the first one in the combined list wins.
                            var itemMovimentacaoProduto = movimentacoesProdutos.FirstOrDefault(x => x.ProdutoServico.Descricao.Equals(receitaReceitaMedicamento.DescricaoMedicamento));

                            // With no match the reference becomes an empty string, so the field is
                            // filled in either case.
                            itemAt.PreencherProdutoServicoReferencia(itemMovimentacaoProduto?.ProdutoServico.ProdutoServicoReferencia.ToString() ?? string.Empty);
                        }

                        try
                        {
                            _receitaRepositoryWrite.Update(receita);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao7
        {
            get
            {
                const long versao = 7;

                Action executionMethod = () =>
                {
                    var receitas = _receitaRepositoryRead.Find(EntityBaseSpecification<Receita>.All());

                    foreach (var receita in receitas)
                    {
                        // Sets the subdivision from the prescription type: a prescription whose
                        // TipoReceituario is NotificacaoReceita gets NotificacaoDuplicata, and
                        // every other type gets NotificacaoReceita. Every prescription is written
                        // back.
                        receita.PreencherSubdivisaoTipoReceituario(receita.TipoReceituario == TipoReceituario.NotificacaoReceita
                            ? SubdivisaoTipoReceituario.NotificacaoDuplicata
                            : SubdivisaoTipoReceituario.NotificacaoReceita);

                        try
                        {
                            _receitaRepositoryWrite.Update(receita);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao8
        {
            get
            {
                const long versao = 8;

                Action executionMethod = () =>
                {
                    // Reads all profiles; the same read, add-restriction and save pattern appears
                    // again in steps 10, 19, 23, 29, 34 and 47.
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Grants Visualizar under DesconsiderarTabelaDePreco to every profile,
                        // whatever its role, without checking the rights it already holds.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao> { new Restricao((int)RestricaoColaborador.DesconsiderarTabelaDePreco, new List<IDireito> { new Visualizar() }) });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao9
        {
            get
            {
                const long versao = 9;

                Action executionMethod = () =>
                {
                    var tributacoesEstadual = _tributacaoEstadualRepositoryRead.Find(EntityBaseSpecification<TributacaoEstadual>.All());

                    foreach (var tributacao in tributacoesEstadual)
                    {
                        // Every state taxation is set to send the fiscal benefit code, replacing
                        // whatever it held before.
                        tributacao.PreencherEnviarCodigoBeneficioFiscal(true);

                        try
                        {
                            _tributacaoEstadualRepositoryWrite.Update(tributacao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }
     
        private static VersaoProcessos _versao10
        {
            get
            {
                const long versao = 10;

                Action executionMethod = () =>
                {
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Adds two restrictions in one call: DavOs with PermitirAdicionarItem and
                        // ManterDavOs, and DesconsiderarComissaoVendedor with the right to opt out
                        // of adding commission.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao>
                        {
                            new Restricao((int)RestricaoColaborador.DavOs, new List<IDireito>
                            {
                                new PermitirAdicionarItem(),
                                new ManterDavOs()
                            }),
                            new Restricao((int) RestricaoColaborador.DesconsiderarComissaoVendedor, new List<IDireito>
                            {
                                new PermitirOptarPorNaoSomarComissao()
                            }),
                        });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao11
        {
            get
            {
                const long versao = 11;

                Action executionMethod = () =>
                {
                    // Ten fixed pairs map an entry PIS/COFINS code to the code used on the
                    // invoice. For example, entry 4 maps to 51, entries 1 to 3 all map to 50, and
                    // entry 49 maps to 98.
                    var listaRelacoesNovas = new List<RelacaoPisCofins>()
                    {
                        RelacaoPisCofins.Criar().ComCodigoEntrada(1).ComCodigoNotaFiscal(50).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(2).ComCodigoNotaFiscal(50).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(3).ComCodigoNotaFiscal(50).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(4).ComCodigoNotaFiscal(51).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(5).ComCodigoNotaFiscal(75).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(6).ComCodigoNotaFiscal(73).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(7).ComCodigoNotaFiscal(71).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(8).ComCodigoNotaFiscal(74).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(9).ComCodigoNotaFiscal(72).Build(),
                        RelacaoPisCofins.Criar().ComCodigoEntrada(49).ComCodigoNotaFiscal(98).Build(),
                    };

                    // Builds a fresh relation object that holds only these ten pairs; the factory
                    // is given no Id.
                    var relacaoPisCofinsEntradaNova = FluentFactory<RelacaoPisCofinsEntradaFactory>.Init()
                        .SetarRelacoesPisCofins(listaRelacoesNovas)
                        .Criar();

                    try
                    {
                        // Written with Update even though the object is new. The whole step is one
                        // write inside one try, so a failure leaves the stored relation as it was.
                        _relacaoPisCofinsEntradaRepositoryWrite.Update(relacaoPisCofinsEntradaNova);
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao12
        {
            get
            {
                const long versao = 12;

                Action executionMethod = () =>
                {
                    // Takes the first relation record found; steps 13 and 32 read it the same way.
                    var relacaoPisCofins = _relacaoPisCofinsEntradaRepositoryRead.Find(EntityBaseSpecification<RelacaoPisCofinsEntrada>.All()).FirstOrDefault();

                    // Appends the pair 99 to 99 to the list in memory; the write below saves it.
                    // Nothing checks whether an entry for code 99 already exists.
                    relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(99).ComCodigoNotaFiscal(99).Build());

                    try
                    {
                        _relacaoPisCofinsEntradaRepositoryWrite.Update(relacaoPisCofins);
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao13
        {
            get
            {
                const long versao = 13;

                Action executionMethod = () =>
                {
                    var relacaoPisCofins = _relacaoPisCofinsEntradaRepositoryRead.Find(EntityBaseSpecification<RelacaoPisCofinsEntrada>.All()).FirstOrDefault();

                    // When no relation record exists, the step writes nothing.
                    if (relacaoPisCofins.IsNotNull())
                    {
                        //todos sem cst
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(50).ComCodigoNotaFiscal(99).Build());
                        // Together with entry 50 above, entry codes 51 to 56 and 60 to 67 also map
                        // to 99.
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(51).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(52).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(53).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(54).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(55).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(56).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(60).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(61).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(62).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(63).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(64).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(65).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(66).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(67).ComCodigoNotaFiscal(99).Build());

                        // Entries 70 to 75 and 98 map to 99 as well, for 22 new pairs in all. Add
                        // does not look for an existing entry code, so running the step again
                        // would append the same 22 pairs a second time.
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(70).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(71).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(72).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(73).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(74).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(75).ComCodigoNotaFiscal(99).Build());
                        relacaoPisCofins.RelacoesPisCofins.Add(RelacaoPisCofins.Criar().ComCodigoEntrada(98).ComCodigoNotaFiscal(99).Build());

                        // A failed Update is swallowed; the appended pairs then exist only in
                        // memory.
                        try
                        {
                            _relacaoPisCofinsEntradaRepositoryWrite.Update(relacaoPisCofins);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao14
        {
            get
            {
                const long versao = 14;

                Action executionMethod = () =>
                {
                    // ToListEmptyWhenNull turns a null result into an empty list, so the loop
                    // simply does nothing when there are no brands.
                    var marcas = _marcaRepositoryRead.Find(EntityBaseSpecification<Marca>.All()).ToListEmptyWhenNull();

                    foreach (var marca in marcas)
                    {
                        // Rebuilds each brand from Descricao, Ativo, Versao and Id only. Other
                        // values the old brand held are not passed to the factory, so the saved
                        // object carries the factory's values for them.
                        var marcaNovo = FluentFactory<MarcaFactory>.Init()
                            .SetarDescricao(marca.Descricao)
                            .SetarAtivo(marca.Ativo)
                            .SetarVersao(marca.Versao)
                            .SetarId(marca.Id)
                            .Criar();

                        try
                        {
                            _marcaRepositoryWrite.Update(marcaNovo);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao15
        {
            get
            {
                const long versao = 15;

                Action executionMethod = () =>
                {
                    // Only active company products are read and changed.
                    var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.Ativo()).ToListEmptyWhenNull();

                    // Iterations run in parallel with no try. An exception in any iteration makes
                    // Parallel.ForEach throw an AggregateException once the running iterations
                    // end, and that exception leaves the action; items already written stay
                    // written.
                    Parallel.ForEach(produtoServicoEmpresa, x => {
                        // Every active company product is made available in the app, whatever its
                        // earlier value.
                        x.SetarDisponivelApp(true);
                        // Update is called from several threads at once on the same repository
                        // instance.
                        _produtoServicoEmpresaRepositoryWrite.Update(x);
                    });
                   
                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao16
        {
            get
            {
                const long versao = 16;

                Action executionMethod = () =>
                {
                    try
                    {
                        // The index name follows the MongoDB default for an ascending single-field
                        // index, field name plus _1, here on CodigoEspeciePagamento in
                        // RelacoesEspecieConta. Any exception is swallowed, so the step ends
                        // normally even when the index cannot be removed.
                        _manutencaoColecoesService.RemoverIndiceColecao("RelacoesEspecieConta", "CodigoEspeciePagamento_1");
                    }
                    catch (Exception)
                    {

                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao17
        {
            get
            {
                const long versao = 17;

                Action executionMethod = () =>
                {
                    var administradoras = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao()).OfType<Juridica>();

                    foreach (var administradora in administradoras)
                    {
                        // Walks every network of every card administrator, using the network list
                        // as it is stored.
                        foreach (var rede in administradora.AdministradoraCartao.RedesTaxas)
                        {
                            foreach (var taxa in rede.Taxas)
                            {
                                // Overwrites the fee type of every fee with MeuCustoInformado; no
                                // earlier type is kept.
                                taxa.SetarTipoTaxa(TipoTaxa.MeuCustoInformado);
                            }
                        }

                        try
                        {
                            _pessoaRepositoryWrite.Update(administradora);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao18
        {
            get
            {
                const long versao = 18;

                Action executionMethod = () =>
                {
                    // Runs first because CriarItemFinanceiro links its company product to the
                    // state taxation through the same fixed id, and this call is what creates the
                    // taxation with that id.
                    CriarTributacaoEstadualItemFinanceiro();
                    // Adds the product and its company record after the taxation exists. It is
                    // public, so it can also be invoked on its own outside this step.
                    CriarItemFinanceiro();

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao19
        {
            get
            {
                const long versao = 19;

                Action executionMethod = () =>
                {
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Grants Visualizar, Adicionar and Atualizar under the color-quantity
                        // restriction for color and size combinations to every profile.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao>
                        {
                            new Restricao((int)RestricaoColaborador.QuantidadeCoresProdutoCombinacoesCorTamanho, new List<IDireito> { new Visualizar(), new Direitos.Adicionar(), new Atualizar() })
                        });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }  
        
        private static VersaoProcessos _versao20
        {
            get
            {
                const long versao = 20;

                Action executionMethod = () =>
                {
                    try
                    {
                        // Drops the ascending index on OperacaoFiscalOrigem in
                        // RelacoesCfopDevolucao; any failure is swallowed, as in step 16.
                        _manutencaoColecoesService.RemoverIndiceColecao("RelacoesCfopDevolucao", "OperacaoFiscalOrigem_1");
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        #region Métodos

        /// <summary>
        /// Builds and inserts an inactive, non-saleable "Item financeiro" product and its company
        /// record, both with fixed ids so that the state taxation made by
        /// CriarTributacaoEstadualItemFinanceiro and this product point at each other consistently
        /// on every install.
        /// </summary>
        public static void CriarItemFinanceiro()
        {
            // Needs at least one active system emitter. Its id, its state's IBGE code and its
            // address are read below through FirstOrDefault(), which is null when this list is
            // empty.
            var emitenteSistema = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.EmitenteSistema)).ToListEmptyWhenNull();

            var unidadesMedidas = _unidadeMedidaRepositoryRead.Find(EntityBaseSpecification<UnidadeMedida>.All());

            // Prefers the unit whose sigla is "UN"; if none matches, the first unit is used, and
            // when there are no units at all unidadeMedida is null.
            var unidadeMedida = unidadesMedidas.FirstOrDefault(x => x.Sigla.Equals("UN")) ?? unidadesMedidas.FirstOrDefault();

            // The first active federal taxation becomes the company product's federal reference.
            var tributacoesFederais = _tributacaoFederalRepositoryRead.Find(EntitySpecification<TributacaoFederal>.Ativo());

            // The product is inactive, has internal code "CFOP5949", truncation rounding,
            // third-party production, item type 0 and the unit chosen above.
            var produtoServico = FluentFactory<ProdutoServicoFactory>.Init()
                .SetarId("65326c78660dbd460c135c78")
                .SetarAtivo(false)
                .SetarDescricao("Item financeiro")
                .SetarCodigoInterno("CFOP5949")
                .SetarIndicadorArredondamentoTruncamento(new Truncamento())
                .SetarIndicadorProducaoPropriaTerceiro(new Terceiro())
                .SetarTipoItem(0)
                .SetarUnidadeMedida(unidadeMedida)
                .SetarTipoProdutoServico(TipoProdutoServico.Produto)
                .Criar();

            // The company record links the product, the fixed state-taxation id, a stock type of
            // NaoSeAplica, the emitter as company, NCM "00000000" resolved for the emitter's
            // state, a sale price of 0.01 and a cost of 0, the benefit code "RS052999", and
            // Vendavel false. The as cast gives null if the factory returns another type.
            var produtoServicoEmpresa = FluentFactory<ProdutoServicoEmpresaFactory>.Init()
                .SetarId("65326c7a660dbd460c135c7d")
                .SetarProdutoServico(produtoServico)
                .SetarTributacaoEstadualReferencia("653260fc660dbd0c24bac22a")
                .SetarEstoque(FluentFactory<EstoqueFactory>.Init()
                    .SetarTipo(TipoEstoque.NaoSeAplica)
                    .Criar())
                .SetarEmpresaReferencia(emitenteSistema.FirstOrDefault().Id.ToString())
                .SetarNcmNbs(_ncmnbsService.ObterPorCodigo("00000000", emitenteSistema.FirstOrDefault().Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge))
                .SetarPreco(FluentFactory<PrecoFactory>.Init()
                    .SetarPrecoVenda(FluentFactory<PrecoBaseFactory>.Init()
                        .SetarValor(0.01m)
                        .Criar<Venda>())
                    .SetarPrecoCusto(FluentFactory<PrecoBaseFactory>.Init()
                    .SetarValor(0m)
                        .Criar<Custo>())
                    .Criar())
                    .SetarTributacaoFederalReferencia(tributacoesFederais.FirstOrDefault().Id.ToString())
                    .SetarCodigoBeneficioFiscalUf("RS052999")
                    .SetarVendavel(false)
                    .Criar() as ProdutoEmpresa;

            // Only the insert is guarded; exceptions thrown while building the objects above reach
            // the caller.
            try
            {
                _produtoServicoEmpresaRepositoryWrite.Add(produtoServicoEmpresa);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Creates the inactive state taxation for the financial item, reusing a CFOP 5949 fiscal
        /// operation or creating one when none exists.
        /// </summary>
        private static void CriarTributacaoEstadualItemFinanceiro()
        {
            // As in CriarItemFinanceiro, at least one active system emitter is required, since its
            // state and tax situation are read below.
            var emitenteSistema = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.EmitenteSistema)).ToListEmptyWhenNull();

            // Looks for an existing CFOP 5949 operation; the first one found becomes the
            // taxation's operation reference.
            var operacoesFiscais = _operacaoFiscalRepositoryRead.Find(OperacaoFiscalSpecification.PorCfop(5949));

            // When none exists, one is created with stock, financial, invoice-total and commission
            // flags on and PIS/COFINS credit off, and it is stored before use. That Add is outside
            // any try, so a failure there stops the method.
            if (!operacoesFiscais.Any())
            {
                var operacaoFiscal = FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5949)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar();

                _operacaoFiscalRepositoryWrite.Add(operacaoFiscal);

                // Replaces the empty query result with the new operation so that FirstOrDefault
                // below returns it.
                operacoesFiscais = new List<OperacaoFiscal> { operacaoFiscal };
            }

            // Uses the fixed id that CriarItemFinanceiro references. The description joins the
            // label and the state sigla, so an emitter in a state with sigla RS gives "Item
            // financeiro - RS". ECF taxation is exempt, and there is one state entry for the
            // emitter's state whose non-contributor percentage takes its situation code from the
            // emitter, origin 0, base modality 0, ST modality 4, the CFOP 5949 operation and
            // benefit-code sending on.
            var tributacaoEstadual = FluentFactory<TributacaoEstadualFactory>.Init()
                .SetarId("653260fc660dbd0c24bac22a")
                .SetarAtivo(false)
                .SetarDescricao(string.Format("{0} - {1}", "Item financeiro", emitenteSistema.FirstOrDefault().Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla))
                .SetarTributacaoEcf(TributacaoEcf.Criar().ComTributacao(Tributacao.Isento).Build())
                .AdicionarUfTributacao(FluentFactory<UFTributacaoFactory>.Init()
                    .SetarUf(emitenteSistema.FirstOrDefault().Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                    .SetarPercentualParaNaoContribuinte(FluentFactory<PercentualFactory>.Init()
                        .SetarCodigoSituacaoTributaria(emitenteSistema.FirstOrDefault().To<Emitente>().ObterSituacaoTributariaItemFinanceiro().Codigo, false)
                        .SetarCodigoOrigemMercadoria(0)
                        .SetarModalidadeBaseCalculo(0)
                        .SetarModalidadeBaseCalculoSt(4)
                        .SetarOperacaoFiscalReferencia(operacoesFiscais.FirstOrDefault().Id.ToString())
                        .SetarEnviarCodigoBeneficioFiscal(true)
                        .Criar())
                    .Criar())
                .Criar();

            // Only the final insert is guarded; a failed Add leaves no taxation behind, and
            // CriarItemFinanceiro would then reference an id that does not exist.
            try
            {
                _tributacaoEstadualRepositoryWrite.Add(tributacaoEstadual);
            }
            catch (Exception)
            { }
        }

        #endregion      

        private static VersaoProcessos _versao21
        {
            get
            {
                const long versao = 21;

                Action executionMethod = () =>
                {
                    try
                    {
                        // All eight treatment types are added in one call inside one try. The step
                        // does not check for existing descriptions, so it adds the full set each
                        // time it runs.
                        _tipoTratamentoRepositoryWrite.Add(new List<TipoTratamento>
                        {
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Antirreflexo").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Antirriscos").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Antiembaçante").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Fotocromático").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Polarização").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Revestimento de proteção UV").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Hidrofóbico/Oleofóbico").Criar(),
                            FluentFactory<TipoTratamentoFactory>.Init().SetarDescricao("Coloração").Criar(),
                        });
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao22
        {
            get
            {
                const long versao = 22;

                Action executionMethod = () =>
                {
                    var tributacoesEstadual = _tributacaoEstadualRepositoryRead.Find(EntityBaseSpecification<TributacaoEstadual>.All());

                    foreach (var tributacao in tributacoesEstadual)
                    {
                        // Sets this base-calculation percentage to 100 on every state taxation,
                        // replacing any earlier value.
                        tributacao.PreencherPercentualBaseCalculoSubstituicaoTributariaSimplesNacional(100);

                        try
                        {
                            _tributacaoEstadualRepositoryWrite.Update(tributacao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao23
        {
            get
            {
                const long versao = 23;

                Action executionMethod = () =>
                {
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Grants VisualizarPrecoVenda under DavOs to every profile, alongside the
                        // DavOs rights given in step 10.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao> { new Restricao((int)RestricaoColaborador.DavOs, new List<IDireito> { new VisualizarPrecoVenda() }) });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao24
        {
            get
            {
                const long versao = 24;

                Action executionMethod = () =>
                {
                    //Atualização nos contratos de transporte para incluir no modal cte normal
                    var specNormais = new DirectSpecification<ConhecimentoTransporteEletronico>(cte => (int)cte.Tipo == (int)TipoCte.Normal);

                    // The filter compares the stored Tipo with TipoCte.Normal by their numeric
                    // values, so only records with that value are read and rewritten to CteNormal;
                    // records already holding CteNormal are not selected.
                    var ctesNormais = _conhecimentoTransporteEletronicoRepositoryRead.Find(specNormais);

                    foreach (var cte in ctesNormais)
                    {
                        // Each selected record switches to CteNormal in memory; the Update below
                        // persists it, and a failed Update leaves that record as Normal.
                        cte.SetarTipoCte(TipoCte.CteNormal);

                        try
                        {
                            _conhecimentoTransporteEletronicoRepositoryWrite.Update(cte);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao25
        {
            get
            {
                const long versao = 25;

                Action executionMethod = () =>
                {
                    var configuracoes = _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        // Marks every server configuration with SetarPossuiCnc(true), regardless
                        // of its earlier value.
                        configuracao.NFe.SetarPossuiCnc(true);

                        try
                        {
                            _configuracaoServidorRepositoryWrite.Update(configuracao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao26
        {
            get
            {
                const long versao = 26;

                Action executionMethod = () =>
                {
                    var menus = _menuRapidoRepositoryRead.Find(EntityBaseSpecification<MenuRapido>.All());

                    foreach (var menu in menus)
                    {
                        // SelectMany walks the groups of every quick-menu item, so all groups of
                        // one menu are handled before that menu is saved.
                        foreach (var grupo in menu.ItensMenuRapido.SelectMany(y => y.GruposMenu))
                        {
                            // Each group gets its own new reference: Guid.ToString() gives 36
                            // characters with four hyphens, and removing them leaves 32 hex
                            // digits. Running the step again would give every group a new value.
                            grupo.SetarReferencia(Guid.NewGuid().ToString().RemoverPontoBarraHifen());
                        }

                        try
                        {
                            _menuRapidoRepositoryWrite.Update(menu);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao27
        {
            get
            {
                const long versao = 27;

                Action executionMethod = () =>
                {
                    //Pessoas
                    var convenios = _pessoaRepositoryRead.Find(PessoaSpecifications.Convenio()).OfType<Juridica>();

                    foreach (var convenio in convenios)
                    {
                        // The new agreement keeps only the discount value and sets its type to
                        // percentage; a stored discount of 10 becomes a 10 percent discount. Other
                        // agreement fields are not passed to the factory.
                        var convenioNovo = FluentFactory<ConvenioFactory>.Init()
                            .SetarTipoDesconto(TipoDescontoConvenio.Porcentagem)
                            .SetarDesconto(convenio.Convenio.Desconto)
                            .Criar();

                        // Replaces the whole agreement on the person with the rebuilt one before
                        // it is saved.
                        convenio.SetarConvenio(convenioNovo);

                        try
                        {
                            _pessoaRepositoryWrite.Update(convenio);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao28
        {
            get
            {
                const long versao = 28;

                Action executionMethod = () =>
                {
                    // Only contracts that carry a company-product reference are migrated;
                    // contracts without one are left out of the loop entirely.
                    var gestaoContratos = _gestaoContratoRepositoryRead.Find(EntityBaseSpecification<GestaoContrato>.All()).Where(x => !x.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty());

                    foreach (var contrato in gestaoContratos)
                    {
                        // Replaces any existing service list with exactly one service built from
                        // the contract's own product reference and Valor. For example, a contract
                        // with Valor 150 ends with a single service worth 150 for that product.
                        contrato.ServicosContrato = new List<ServicoContrato>
                        {
                            ServicoContrato.Criar().ComProdutoServicoEmpresaReferencia(contrato.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault()).ComValor(contrato.Valor)
                        };

                        try
                        {
                            _gestaoContratoRepositoryWrite.Update(contrato);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao29
        {
            get
            {
                const long versao = 29;

                Action executionMethod = () =>
                {
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Grants the right to remove or change the salesperson or technician under
                        // AlterarVendedorTecnicoOS to every profile.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao>
                        {
                            new Restricao((int)RestricaoColaborador.AlterarVendedorTecnicoOS, new List<IDireito> { new PermitirRemoverTrocarVendedorTecnico()})
                        });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao30
        {
            get
            {
                const long versao = 30;

                Action executionMethod = () =>
                {
                    // Only fiscal operations with CFOP 5405 or 5656 are changed.
                    var cfops = new List<int>() { 5405, 5656 };

                    var operacoesFiscais = _operacaoFiscalRepositoryRead.Find(OperacaoFiscalSpecification.PorCfops(cfops));

                    foreach (var operacaoFiscal in operacoesFiscais)
                    {
                        // Only GeraCreditoPisCofins changes, to true. The CFOP, the other flags,
                        // Ativo, Versao and Id are copied so the Update replaces the same record.
                        var operacaoFiscalNovo = FluentFactory<OperacaoFiscalFactory>.Init()
                            .SetarCodigoCFOP(operacaoFiscal.Cfop.Codigo)
                            .SetarCompoeTotalNota(operacaoFiscal.CompoeTotalNota)
                            .SetarGeraCreditoPisCofins(true)
                            .SetarMovimentaEstoque(operacaoFiscal.MovimentaEstoque)
                            .SetarMovimentaFinanceiro(operacaoFiscal.MovimentaFinanceiro)
                            .SetarGeraComissao(operacaoFiscal.GeraComissao)
                            .SetarAtivo(operacaoFiscal.Ativo)
                            .SetarVersao(operacaoFiscal.Versao)
                            .SetarId(operacaoFiscal.Id)
                            .Criar();

                        try
                        {
                            _operacaoFiscalRepositoryWrite.Update(operacaoFiscalNovo);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao31
        {
            get
            {
                const long versao = 31;

                Action executionMethod = () =>
                {
                    var cotacoes = _calculoPrecoCustoRepositoryRead.Find(EntityBaseSpecification<CalculoPrecoCusto>.All());

                    foreach (var cotacao in cotacoes)
                    {
                        // Constituents are compared by Codigo with a fresh CustoAdicional.
                        // Calculations that already contain it are skipped and not written, so
                        // running the step again changes nothing.
                        if (!cotacao.Constituidores.Any(y => y.Codigo.Equals(new CustoAdicional().Codigo)))
                        {
                            // Rebuilds the calculation with its current constituents followed by a
                            // new CustoAdicional, keeping Descricao, Ativo, Versao and Id.
                            var cotacaoNovo = FluentFactory<CalculoPrecoCustoFactory>.Init()
                                .SetarDescricao(cotacao.Descricao)
                                .AdicionarConstituidores(cotacao.Constituidores)
                                .AdicionarConstituidor(new CustoAdicional())
                                .SetarAtivo(cotacao.Ativo)
                                .SetarVersao(cotacao.Versao)
                                .SetarId(cotacao.Id)
                                .Criar();

                            try
                            {
                                _calculoPrecoCustoRepositoryWrite.Update(cotacaoNovo);
                            }
                            catch (Exception)
                            { }
                        }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao32
        {
            get
            {
                const long versao = 32;

                Action executionMethod = () =>
                {
                    // Takes the first stored relation record, the same one steps 12 and 13
                    // extended.
                    var relacaoPisCofins = _relacaoPisCofinsEntradaRepositoryRead.Find(EntityBaseSpecification<RelacaoPisCofinsEntrada>.All()).FirstOrDefault();

                    // Creates a fresh object around the stored list of pairs; only the pairs come
                    // over from the stored record, and the new object is given no Id.
                    var relacaoPisCofinsEntradaNova = FluentFactory<RelacaoPisCofinsEntradaFactory>.Init()
                        .SetarRelacoesPisCofins(relacaoPisCofins.RelacoesPisCofins)
                        .Criar();

                    // This write is not in a try, so an exception here leaves the action.
                    _relacaoPisCofinsEntradaRepositoryWrite.Update(relacaoPisCofinsEntradaNova);

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao33
        {
            get
            {
                const long versao = 33;

                Action executionMethod = () =>
                {
                    // Every stored table/account credit is read and converted into the
                    // MesaContaCredito type; the old record is deleted after the new one is
                    // stored.
                    var creditosMesaConta = _creditoMesaContaRepositoryRead.Find(EntityBaseSpecification<CreditoMesaConta>.All());

                    // Gathers the person ids of the four payment kinds. A missing payment gives
                    // null through ?., and Union drops repeated values, so each id and at most one
                    // null appear once.
                    var pessoasReferencia = creditosMesaConta.Select(y => y.PagamentoTransacaoCartaoPos?.Pessoa.Id)
                        .Union(creditosMesaConta.Select(y => y.PagamentoTransacaoCarteiraDigital?.Pessoa.Id)
                        .Union(creditosMesaConta.Select(y => y.PagamentoTransacaoCarteiraDigitalShipay?.Pessoa.Id)
                        .Union(creditosMesaConta.Select(y => y.PagamentoTransacaoTerminalPos?.Pessoa.Id))))
                        .ToList();

                    // Loads all those persons in one query, parsing each id string with
                    // TryParseReferencia, so the loop below looks persons up in memory.
                    var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasReferencia.Select(y => HelperObjectId.TryParseReferencia(y)).ToArray());

                    foreach (var creditoMesaConta in creditosMesaConta)
                    {
                        // The try covers the whole conversion of one credit. A failure at any
                        // point skips that credit, and because Delete runs only after Add, the old
                        // record then stays in place.
                        try
                        {
                            // Copies company, time, table/account number, value, user name and the
                            // receipt species, which is looked up again by its code, into the new
                            // credit.
                            var mesaContaCredito = MesaContaCredito.Criar()
                                .ComEmpresaReferencia(creditoMesaConta.EmpresaReferencia.ToStringEmptyWhenDefault())
                                .ComDataHora(creditoMesaConta.DataHora)
                                .ComNumeroMesaConta(creditoMesaConta.NumeroMesaConta)
                                .ComValor(creditoMesaConta.Valor)
                                .ComEspecieRecebimento(EspecieRecebimentoValueObjectService.ObterEspecieRecebimentoPorCodigo(creditoMesaConta.EspecieRecebimento.Codigo))
                                .ComNomeUsuario(creditoMesaConta.NomeUsuario)
                                .Build();

                            // A payment is carried over only when it exists and its value is above
                            // zero; a terminal payment of 0 is left out of the new record.
                            if (creditoMesaConta.PagamentoTransacaoTerminalPos.IsNotNull() && creditoMesaConta.PagamentoTransacaoTerminalPos.Valor > 0)
                            {
                                // Terminal payments keep a person-history snapshot of the payer;
                                // when that history comes back null, the payment is left off the
                                // new record.
                                var pessoaHistorico = pessoas.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(creditoMesaConta.PagamentoTransacaoTerminalPos.Pessoa.Id))).ObterPessoaHistorico();

                                if (pessoaHistorico.IsNotNull())
                                {
                                    // The old payment's Pessoa is replaced with the projected DTO
                                    // before Morfar converts the payment, so the converted payment
                                    // carries the projected person.
                                    creditoMesaConta.PagamentoTransacaoTerminalPos.Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(pessoaHistorico);
                                    mesaContaCredito.SetarTransacaoTerminalPos(TransacaoProjection.Morfar(creditoMesaConta.PagamentoTransacaoTerminalPos));
                                }
                            }

                            if (creditoMesaConta.PagamentoTransacaoCartaoPos.IsNotNull() && creditoMesaConta.PagamentoTransacaoCartaoPos.Valor > 0)
                            {
                                // Card payments use the plain person projection instead of a
                                // history snapshot.
                                var pessoa = pessoas.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(creditoMesaConta.PagamentoTransacaoCartaoPos.Pessoa.Id)));

                                if (pessoa.IsNotNull())
                                {
                                    creditoMesaConta.PagamentoTransacaoCartaoPos.Pessoa = PessoaProjection.ProjectedAsDto(pessoa);
                                    mesaContaCredito.SetarTransacaoCartaoPos(RedePosProjection.Morfar(creditoMesaConta.PagamentoTransacaoCartaoPos));
                                }
                            }

                            if (creditoMesaConta.PagamentoTransacaoCarteiraDigital.IsNotNull() && creditoMesaConta.PagamentoTransacaoCarteiraDigital.Valor > 0)
                            {
                                // Digital-wallet payments take a person-history snapshot, as
                                // terminal payments do.
                                var pessoaHistorico = pessoas.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(creditoMesaConta.PagamentoTransacaoCarteiraDigital.Pessoa.Id))).ObterPessoaHistorico();

                                if (pessoaHistorico.IsNotNull())
                                {
                                    creditoMesaConta.PagamentoTransacaoCarteiraDigital.Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(pessoaHistorico);
                                    mesaContaCredito.SetarTransacaoCarteiraDigital(ItemPagamentoProjection.Morfar(creditoMesaConta.PagamentoTransacaoCarteiraDigital));
                                }
                            }

                            if (creditoMesaConta.PagamentoTransacaoCarteiraDigitalShipay.IsNotNull() && creditoMesaConta.PagamentoTransacaoCarteiraDigitalShipay.Valor > 0)
                            {
                                // The second digital-wallet payment kind follows the same
                                // history-snapshot rule as the one above.
                                var pessoaHistorico = pessoas.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(creditoMesaConta.PagamentoTransacaoCarteiraDigitalShipay.Pessoa.Id))).ObterPessoaHistorico();

                                if (pessoaHistorico.IsNotNull())
                                {
                                    creditoMesaConta.PagamentoTransacaoCarteiraDigitalShipay.Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(pessoaHistorico);
                                    mesaContaCredito.SetarTransacaoCarteiraDigitalShipay(ItemPagamentoProjection.Morfar(creditoMesaConta.PagamentoTransacaoCarteiraDigitalShipay));
                                }
                            }

                            // The new record is added before the old one is removed; if Add
                            // throws, Delete is never reached.
                            _mesaContaCreditoRepositoryWrite.Add(mesaContaCredito);
                            _creditoMesaContaRepositoryWrite.Delete(creditoMesaConta);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao34
        {
            get
            {
                const long versao = 34;

                Action executionMethod = () =>
                {
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Grants Visualizar on the first restriction, and Visualizar, Atualizar,
                        // Adicionar and VisualizarRelatorio on the other two, to every profile.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao>
                        {
                            new Restricao((int)RestricaoColaborador.AcessarIMendes, new List<IDireito> { new Visualizar()}),
                            new Restricao((int)RestricaoColaborador.SaneamentoIMendes, new List<IDireito> { new Visualizar(),
                                new Direitos.Atualizar(), new Direitos.Adicionar(), new VisualizarRelatorio()}),
                             new Restricao((int)RestricaoColaborador.TributacaoProdutosIMendes, new List<IDireito> { new Visualizar(),
                                new Direitos.Atualizar(), new Direitos.Adicionar(), new VisualizarRelatorio()})
                        });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao35
        {
            get
            {
                const long versao = 35;

                Action executionMethod = () =>
                {
                    // Reads every person, with no filter.
                    var pessoas = _pessoaRepositoryRead.Find(EntityBaseSpecification<Pessoa>.All());

                    foreach (var pessoa in pessoas)
                    {
                        // Passes only when both the wallet and its budget e-mail exist. Trace: a
                        // null wallet or a null e-mail gives null, which ?? turns into true, and
                        // the negation skips the person; a present e-mail gives IsNull() false,
                        // negated to true.
                        if (!(pessoa.Carteira?.EmailOrcamento?.IsNull() ?? true))
                        {
                            // Hands the current EmailOrcamento back to AdicionarEmailOrcamento on
                            // the same wallet, so the existing address goes through that method.
                            pessoa.Carteira.AdicionarEmailOrcamento(pessoa.Carteira?.EmailOrcamento);

                            // Only persons that passed the check are written; this write has no
                            // try, so an exception ends the step.
                            _pessoaRepositoryWrite.Update(pessoa);
                        }
                    }

                    return; 
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao36
        {
            get
            {
                const long versao = 36;

                Action executionMethod = () =>
                {
                    var grades = _tributacaoIMendesSaneamentoGradeRepositoryRead.Find(EntityBaseSpecification<TributacaoIMendesSaneamentoGradeBase>.All());

                    foreach (var grade in grades)
                    {
                        // A null at any level among Grupo, dadosRt and periodos gives null, and
                        // such grades are neither changed nor written.
                        var periodos = grade.Grupo?.dadosRt?.periodos;

                        if (!periodos.IsNull())
                        {
                            foreach (var periodo in periodos)
                            {
                                // Only periods whose IBS cst is the string "200" change; a null
                                // cst counts as no match.
                                if (periodo.ibs.cst?.Equals("200") ?? false)
                                {
                                    // Clears the reduction: a period with cst "200" and reducao 60
                                    // ends with reducao 0, while other periods keep theirs.
                                    periodo.ibs.reducao = 0m;
                                }
                            }

                            // Grades that have periods are written even when none of their periods
                            // matched.
                            try
                            {
                                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Update(grade);
                            }
                            catch (Exception)
                            { }
                        }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }
        /// <summary>
        /// This step carries version 37 in the sequence but performs no data change.
        /// </summary>
        private static VersaoProcessos _versao37
        {
            get
            {
                const long versao = 37;

                Action executionMethod = () =>
                {
                    // The action returns at once, so reaching this version writes nothing.
                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao38
        {
            get
            {
                const long versao = 38;

                Action executionMethod = () =>
                {
                    // One try surrounds the whole parallel loop. An exception in any iteration
                    // surfaces after the loop as an AggregateException and is swallowed; products
                    // written before then stay written.
                    try
                    {
                        // Reads only active products, turning a null result into an empty list.
                        var produtos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoProduto()).ToListEmptyWhenNull();

                        Parallel.ForEach(produtos, x => {
                            // The result is checked for null below, so records that yield no
                            // Produto are skipped and not written.
                            var produto = x.To<Produto>();

                            if (produto != null && produto.FatoresConversaoSaida.IsNotNull())
                            {
                                foreach (var itemFatorConversaoSaida in x.To<Produto>()?.FatoresConversaoSaida)
                                {
                                    // Every output conversion factor of the product is switched to
                                    // multiplication.
                                    itemFatorConversaoSaida.SetarMultiplicacao(true);
                                }

                                // Written only when the product has output conversion factors;
                                // other products are left untouched.
                                _produtoServicoRepositoryWrite.Update(x);                                

                            }
                        });
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao39
        {
            get
            {
                const long versao = 39;

                Action executionMethod = () =>
                {
                    var configuracoes = _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        // Walks every backup schedule of the configuration.
                        foreach (var horario in configuracao.Backup.Horarios)
                        {
                            // Each schedule takes the configuration-wide BackupArquivosDfe value,
                            // or true when that value is absent. For example, a configuration-wide
                            // false makes every schedule false.
                            horario.SetarBackupArquivosDfe(configuracao.Backup?.BackupArquivosDfe?.Valor ?? true);
                        }

                        try
                        {
                            _configuracaoServidorRepositoryWrite.Update(configuracao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao40
        {
            get
            {
                const long versao = 40;

                Action executionMethod = () =>
                {
                    // Reads every product and service, whatever its state, into a list for the
                    // parallel loop.
                    var produtoServicos = _produtoServicoRepositoryRead.Find(EntitySpecification<ProdutoServico>.All()).ToListEmptyWhenNull();

                    try
                    {
                        // One try surrounds the whole parallel loop, so an exception from any
                        // UpdateMany is swallowed after the loop and earlier updates stay in
                        // place.
                        Parallel.ForEach(produtoServicos, y =>
                        {
                            // Matches this product's company records that have no Vendavel field
                            // at all. Records that already have one, with any value, are not
                            // touched, so running the step again changes nothing.
                            var filtro = Builders<ProdutoServicoEmpresa>.Filter.And(
                                    Builders<ProdutoServicoEmpresa>.Filter.Eq(x => x.ProdutoServicoReferencia, y.Id),
                                    Builders<ProdutoServicoEmpresa>.Filter.Exists(x => x.Vendavel, false));

                            // Copies the product's own Vendavel value into those company records.
                            var newValues = Builders<ProdutoServicoEmpresa>.Update.Set(x => x.Vendavel, y.Vendavel);

                            // Issues one UpdateMany per product, from parallel threads.
                            _produtoServicoEmpresaRepositoryWrite.UpdateMany(filtro, newValues);
                        });
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao41
        {
            get
            {
                const long versao = 41;

                Action executionMethod = () =>
                {
                    //Criar o segmento padrão
                    var segmentacao = FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes.SegmentacaoFactory>.Init()
                        .SetarDescricao("Nenhum")
                        .Criar();

                    try
                    {
                        // Saved through Update; the factory receives no Id, only the description
                        // "Nenhum".
                        _segmentacaoRepositoryWrite.Update(segmentacao);
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao42
        {
            get
            {
                const long versao = 42;

                Action executionMethod = () =>
                {
                    var configuracoes = _configuracaoRepositoryRead.Find(EntityBaseSpecification<Configuracao>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        try
                        {
                            // Caps the value at 400: a stored 1000 becomes 400, while 400 or less
                            // is left alone and not written.
                            if (configuracao.Geral.NumeroRegistrosSaneamentoIMendes.Valor > 400)
                            {
                                configuracao.Geral.AtualizarNumeroRegistrosSaneamentoIMendes(new NumeroRegistrosSaneamentoIMendes(400));
                                _configuracaoRepositoryWrite.Update(configuracao);
                            }
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao43
        {
            get
            {
                const long versao = 43;

                Action executionMethod = () =>
                {
                    var configuracoes = _configuracaoRepositoryRead.Find(EntityBaseSpecification<Configuracao>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        try
                        {
                            // Works on the stored list of visible payment species.
                            var especiesPagamentoVisiveis = configuracao.Saida.ListaEspeciePagamentoVisivel.Valor;
                            var listaEspeciePagamentoVisivel = new List<EspeciePagamentoVisivel>();
                            foreach (var item in especiesPagamentoVisiveis)
                            {
                                // The explicit cast throws InvalidCastException for an item of
                                // another type; the try then skips that whole configuration.
                                listaEspeciePagamentoVisivel.Add((EspeciePagamentoVisivel)item);
                            }
                            // Configurations that already list code 29 are skipped, so the step
                            // never adds it twice.
                            if (listaEspeciePagamentoVisivel.Any(x => x.Codigo.Equals(29)))
                                continue;
                            // Appends species 29, "Pgto posterior", marked visible.
                            listaEspeciePagamentoVisivel.Add(new EspeciePagamentoVisivel { Codigo = 29, Descricao = "Pgto posterior", Visivel = true });
                            // The count is 1 only when the stored list was empty, since 29 was
                            // just added; such configurations are skipped and keep their empty
                            // list. Example: [1, 3] is saved as [1, 3, 29], while [] stays [].
                            if (listaEspeciePagamentoVisivel.Count == 1)
                            {
                                if (listaEspeciePagamentoVisivel.FirstOrDefault().Codigo.Equals(29))
                                    continue;
                            }

                            // Wraps the extended list in a new ListaEspeciePagamentoVisivel before
                            // saving the configuration.
                            configuracao.Saida.AtualizarListaEspeciePagamentoVisivel(new ListaEspeciePagamentoVisivel(listaEspeciePagamentoVisivel));
                            _configuracaoRepositoryWrite.Update(configuracao);
                        }
                        catch (Exception)
                        { }
                    }
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao44
        {
            get
            {
                const long versao = 44;

                Action executionMethod = () =>
                {
                    var posologias = _posologiaRepositoryRead.Find(EntityBaseSpecification<Posologia>.All()).ToListEmptyWhenNull();

                    foreach (var posologia in posologias)
                    {
                        // Rebuilds each dosage from Descricao and Id with Ativo forced to true, so
                        // inactive dosages become active; Versao is not passed to the builder.
                        var posologiaNova = Posologia.Criar()
                           .ComDescricao(posologia.Descricao)
                           .ComAtivo(true)
                           .ComId(posologia.Id.ToString())
                           .Build();

                        try
                        {
                            _posologiaRepositoryWrite.Update(posologiaNova);
                        }
                        catch (Exception) { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao45
        {
            get
            {
                const long versao = 45;

                Action executionMethod = () =>
                {
                    var configuracoes = _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All());

                    foreach (var configuracao in configuracoes)
                    {
                        // Adds rejection code "928" to the list of rejections that trigger
                        // automatic NFC-e contingency, on every server configuration.
                        configuracao.NFe.AdicionarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente(new List<string>() { "928" });

                        try
                        {
                            _configuracaoServidorRepositoryWrite.Update(configuracao);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }  
        
        private static VersaoProcessos _versao46
        {
            get
            {
                const long versao = 46;

                Action executionMethod = () =>
                {
                    // One try surrounds the whole parallel loop; an exception in any iteration is
                    // swallowed after the loop, and animals already written stay written.
                    try
                    {
                        var animais = _animalRepositoryRead.Find(EntitySpecification<Animal>.All()).ToListEmptyWhenNull();

                        // Every animal is processed in parallel, and each one is written right
                        // after it is changed.
                        Parallel.ForEach(animais, x => {

                            // Adds the animal's reference to the animal's search information
                            // before the save below.
                            x.AdicionarAnimalReferenciaInformacaoPesquisa();

                            _animalRepositoryWrite.Update(x);
                        });
                    }
                    catch (Exception)
                    { }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao47
        {
            get
            {
                const long versao = 47;

                Action executionMethod = () =>
                {
                    var perfis = _perfilRepositoryRead.Find(EntityBaseSpecification<Perfil>.All());

                    foreach (var perfil in perfis)
                    {
                        // Grants three after-sales restrictions to every profile: view on the
                        // first, view, update, add and report on the second, and view plus
                        // GerarDavShopee on the third.
                        perfil.AdicionarRestricaoVersaoProcessos(new List<Restricao>
                        {
                            new Restricao((int)RestricaoColaborador.AcessarPlantaoPosvenda, new List<IDireito> {new Visualizar() }),
                            new Restricao((int)RestricaoColaborador.PlantaoPosvenda, new List<IDireito> { new Visualizar(), new Direitos.Atualizar(), new Direitos.Adicionar(), new VisualizarRelatorio()}),
                            new Restricao((int)RestricaoColaborador.PlantaoPosvendaShopee, new List<IDireito> { new Visualizar(),new GerarDavShopee()})
                        });

                        try
                        {
                            _perfilRepositoryWrite.Update(perfil);
                        }
                        catch (Exception)
                        { }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao48
        {
            get
            {
                const long versao = 48;

                Action executionMethod = () =>
                {
                    var naturezasOperacoes = _naturezaOperacaoRepositoryRead.GetAll();

                    // OfType keeps only items that are NaturezaOperacaoBase instances; any other
                    // object returned by GetAll is skipped.
                    foreach (var entidade in naturezasOperacoes.OfType<NaturezaOperacaoBase>())
                    {
                        // Every such operation nature is activated, whatever its earlier state.
                        entidade.Ativar();

                        try
                        {
                            _naturezaOperacaoRepositoryWrite.Update(entidade);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao49
        {
            get
            {
                const long versao = 49;

                Action executionMethod = () =>
                {
                    //Colecoes para Linha
                    _manutencaoColecoesService.RenomearColecao("Colecoes", "Linhas");

                    // Runs after the collection rename and is not guarded: if the rename throws,
                    // the field rename in ProdutosServicos never happens and the exception leaves
                    // the action.
                    _manutencaoColecoesService.RenomearCampoColecao("ProdutosServicos", "Colecao", "Linha");
                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao50
        {
            get
            {
                const long versao = 50;

                Action executionMethod = () =>
                {
                    // The whole change happens inside the repository method; this step adds no
                    // try, so its exceptions leave the action.
                    _parcelaRecebimentoRepositoryWrite.PreencherDataEmissao();

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao51
        {
            get
            {
                const long versao = 51;

                Action executionMethod = () =>
                {
                    // Two repository calls in sequence; if the first throws, the second does not
                    // run.
                    _produtoServicoRepositoryWrite.AdicionarPropriedadeDiasPrimeiroContatoPosVenda();
                    _produtoServicoRepositoryWrite.AdicionarPropriedadePercentualCashback();

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao52
        {
            get
            {
                const long versao = 52;

                Action executionMethod = () =>
                {
                    // Delegates the whole change to the repository method, with no try around it.
                    _pessoaRepositoryWrite.AdicionarPropriedadeUtilizarCashback();

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        } 

        private static VersaoProcessos _versao53
        {
            get
            {
                const long versao = 53;

                Action executionMethod = () =>
                {
                    // Delegates the whole change to the repository method, with no try around it.
                    _agendamentoRepositoryWrite.AdicionarPropriedadeCancelado();

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao54
        {
            get
            {
                const long versao = 54;

                Action executionMethod = () =>
                {
                    // A new log writer is created per run; steps 54 to 58 all report through it
                    // instead of staying silent.
                    var gerarLog = new GerarLog();

                    try
                    {
                        // The service returns a text summary, which is appended to the success log
                        // line.
                        var log = _iMendesAppService.ConsolidarTributacoesDuplicadasSaneamentoGradeIMendes();

                        gerarLog.GravarLog($"Consolidação de tributações duplicadas IMendes concluída. {log}");
                    }
                    catch (Exception exception)
                    {
                        // A failure is logged with its exception message and not rethrown, so the
                        // step ends normally either way.
                        gerarLog.GravarLog($"Consolidação de tributações duplicadas IMendes - Erro: {exception.Message}");
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao55
        {
            get
            {
                const long versao = 55;

                Action executionMethod = () =>
                {
                    var gerarLog = new GerarLog();

                    try
                    {
                        // The reconciliation runs inside the interpolated string, so its result is
                        // logged on success; on failure only the exception message is written.
                        gerarLog.GravarLog($"Reconciliacao de boletos DePagar. {_dePagarAppService.ReconciliarBoletosDePagar()}");
                    }
                    catch (Exception exception)
                    {
                        gerarLog.GravarLog($"Reconciliacao de boletos DePagar - Erro: {exception.Message}");
                    }

                    return;
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao56
        {
            get
            {
                const long versao = 56;

                Action executionMethod = () =>
                {
                    var gerarLog = new GerarLog();

                    try
                    {
                        // Manages the collection of the sharing records directly, to inspect and
                        // drop its indexes by name.
                        var repositorio = new MongoRepositoryManager<CompartilhamentoWhatsApp>();

                        // When the index is absent, the lambda returns early and writes no log
                        // line.
                        if (!repositorio.IndexExists("PessoaReferencia_1_TipoMensagem_1_DataAgendamento_1_CpfCnpjEmitente_1"))
                            return;

                        // DropIndex returns a Task; Wait blocks until it finishes, and a failure
                        // surfaces as an AggregateException that the catch below logs.
                        repositorio.DropIndex("PessoaReferencia_1_TipoMensagem_1_DataAgendamento_1_CpfCnpjEmitente_1").Wait();

                        gerarLog.GravarLog("Indice unico antigo de CompartilhamentosWhatsApp removido: a fila passa a aceitar mais de uma mensagem por evento no mesmo dia.");
                    }
                    catch (Exception exception)
                    {
                        gerarLog.GravarLog($"Remocao do indice unico antigo de CompartilhamentosWhatsApp - Erro: {exception.Message}");
                    }
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao57
        {
            get
            {
                const long versao = 57;

                Action executionMethod = () =>
                {
                    var gerarLog = new GerarLog();

                    try
                    {
                        // Removes the embedded fields TributacaoEstadual and TributacaoIbsCbs from
                        // company-product documents and returns how many documents changed, which
                        // the log line reports.
                        var removidos = _produtoServicoEmpresaRepositoryWrite.RemoverTributacoesEmbutidas("TributacaoEstadual", "TributacaoIbsCbs");

                        gerarLog.GravarLog($"Tributacao estadual e IBS/CBS embutidas removidas de {removidos} documentos de ProdutosServicosEmpresa; o produto guarda so as referencias.");
                    }
                    catch (Exception exception)
                    {
                        gerarLog.GravarLog($"Remocao da tributacao embutida de ProdutosServicosEmpresa - Erro: {exception.Message}");
                    }
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        private static VersaoProcessos _versao58
        {
            get
            {
                const long versao = 58;

                Action executionMethod = () =>
                {
                    var gerarLog = new GerarLog();

                    try
                    {
                        // Removes the embedded TributacaoFederal field in the same way as step 57,
                        // whose entry comes just before this one in Itens.
                        var removidos = _produtoServicoEmpresaRepositoryWrite.RemoverTributacoesEmbutidas("TributacaoFederal");

                        gerarLog.GravarLog($"Tributacao federal embutida removida de {removidos} documentos de ProdutosServicosEmpresa; o produto guarda so a referencia.");
                    }
                    catch (Exception exception)
                    {
                        gerarLog.GravarLog($"Remocao da tributacao federal embutida de ProdutosServicosEmpresa - Erro: {exception.Message}");
                    }
                };

                return new VersaoProcessos(versao, executionMethod);
            }
        }

        /// <summary>
        /// Must run before any step action is invoked. It only stores the references it receives,
        /// so calling it again replaces them for every later run. Each parameter maps onto the
        /// static field of the same name; perRepositoryRead feeds _perfilRepositoryRead.
        /// </summary>
        public static void SetarRepositorios(IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite, IPessoaRepositoryWrite pessoaRepositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            IMovimentoContaRepositoryRead movimentoContaRepositoryRead, IMovimentoContaRepositoryWrite movimentoContaRepositoryWrite,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IRepositoryBaseWrite<ConfiguracaoServidor> configuracaoServidorRepositoryWrite,
            IReceitaRepositoryWrite receitaRepositoryWrite, IRepositoryRead<Receita> receitaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryRead<Perfil> perRepositoryRead, IPerfilRepositoryWrite perfilRepositoryWrite,
            IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead, IRepositoryWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite,
            IRepositoryBaseWrite<RelacaoPisCofinsEntrada> relacaoPisCofinsEntradaRepositoryWrite, IRepositoryRead<RelacaoPisCofinsEntrada> relacaoPisCofinsEntradaRepositoryRead,
            IRepositoryRead<Marca> marcaRepositoryRead, IRepositoryWrite<Marca> marcaRepositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite,
            IManutencaoColecoesService manutencaoColecoesService, IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead, INCMNBSService ncmnbsService, IRepositoryRead<TributacaoFederal> tributacaoFederalRepositoryRead,
            IRepositoryBaseWrite<TipoTratamento> tipoTratamentoRepositoryWrite, IConhecimentoTransporteEletronicoRepositoryRead conhecimentoTransporteEletronicoRepositoryRead, IRepositoryWrite<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryWrite,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead, IRepositoryWrite<MenuRapido> menuRapidoRepositoryWrite,
            IGestaoContratoRepositoryRead gestaoContratoRepositoryRead, IRepositoryWrite<GestaoContrato> gestaoContratoRepositoryWrite,
            IRepositoryRead<CalculoPrecoCusto> calculoPrecoCustoRepositoryRead, IRepositoryWrite<CalculoPrecoCusto> calculoPrecoCustoRepositoryWrite,
            IRepositoryRead<CreditoMesaConta> creditoMesaContaRepositoryRead, IRepositoryBaseWrite<CreditoMesaConta> creditoMesaContaRepositoryWrite,
            IRepositoryBaseWrite<MesaContaCredito> mesaContaCreditoRepositoryWrite, IRepositoryRead<TributacaoIMendesSaneamentoGradeBase> tributacaoIMendesSaneamentoRepositoryRead,
            IRepositoryBaseWrite<TributacaoIMendesSaneamentoGradeBase> tributacaoIMendesSaneamentoRepositoryWrite,
            IProdutoServicoRepositoryRead produtoServicoRepositoryRead, IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite, IRepositoryWrite<Segmentacao> segmentacaoRepositoryWrite,
            IRepositoryRead<Posologia> posologiaRepositoryRead, IRepositoryWrite<Posologia> posologiaRepositoryWrite, IRepositoryRead<Animal> animalRepositoryRead, IRepositoryWrite<Animal> animalRepositoryWrite,
            INaturezaOperacaoRepositoryRead naturezaOperacaoRepositoryRead, INaturezaOperacaoRepositoryWrite naturezaOperacaoRepositoryWrite,
            IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite, IAgendamentoRepositoryWrite agendamentoRepositoryWrite, IIMendesAppService iMendesAppService, IDePagarAppService dePagarAppService)
        {
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _movimentoContaRepositoryWrite = movimentoContaRepositoryWrite;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoServidorRepositoryWrite = configuracaoServidorRepositoryWrite;
            _receitaRepositoryWrite = receitaRepositoryWrite;
            _receitaRepositoryRead = receitaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _perfilRepositoryRead = perRepositoryRead;
            _perfilRepositoryWrite = perfilRepositoryWrite;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _relacaoPisCofinsEntradaRepositoryWrite = relacaoPisCofinsEntradaRepositoryWrite;
            _relacaoPisCofinsEntradaRepositoryRead = relacaoPisCofinsEntradaRepositoryRead;
            _marcaRepositoryRead = marcaRepositoryRead;
            _marcaRepositoryWrite = marcaRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _manutencaoColecoesService = manutencaoColecoesService;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
            _ncmnbsService = ncmnbsService;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            // This field was already assigned above with the same argument, so it ends with that
            // same value.
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _tipoTratamentoRepositoryWrite = tipoTratamentoRepositoryWrite;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryWrite = conhecimentoTransporteEletronicoRepositoryWrite;
            _menuRapidoRepositoryRead = menuRapidoRepositoryRead;
            _menuRapidoRepositoryWrite = menuRapidoRepositoryWrite;
            _gestaoContratoRepositoryRead = gestaoContratoRepositoryRead;
            _gestaoContratoRepositoryWrite = gestaoContratoRepositoryWrite;
            _calculoPrecoCustoRepositoryRead = calculoPrecoCustoRepositoryRead;
            _calculoPrecoCustoRepositoryWrite = calculoPrecoCustoRepositoryWrite;
            _creditoMesaContaRepositoryRead = creditoMesaContaRepositoryRead;
            _creditoMesaContaRepositoryWrite = creditoMesaContaRepositoryWrite;
            _mesaContaCreditoRepositoryWrite = mesaContaCreditoRepositoryWrite;
            // The saneamento-grade parameters feed the fields that step 36 uses to read and update
            // grades.
            _tributacaoIMendesSaneamentoGradeRepositoryRead = tributacaoIMendesSaneamentoRepositoryRead;
            _tributacaoIMendesSaneamentoGradeRepositoryWrite = tributacaoIMendesSaneamentoRepositoryWrite;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _segmentacaoRepositoryWrite = segmentacaoRepositoryWrite;
            _posologiaRepositoryRead = posologiaRepositoryRead;
            _posologiaRepositoryWrite = posologiaRepositoryWrite;
            _animalRepositoryRead = animalRepositoryRead;
            _animalRepositoryWrite = animalRepositoryWrite;
            _naturezaOperacaoRepositoryRead = naturezaOperacaoRepositoryRead;
            _naturezaOperacaoRepositoryWrite = naturezaOperacaoRepositoryWrite;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            _agendamentoRepositoryWrite = agendamentoRepositoryWrite;
            _iMendesAppService = iMendesAppService;
            _dePagarAppService = dePagarAppService;
        }
    }
}
