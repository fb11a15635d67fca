/*
 * Models a person identified by a foreign identifier, as a subtype of Pessoa. The main constructor
 * hands the shared data to the base class, requires a non-empty IdEstrangeiro, stores it and then
 * registers search terms; the override of AdicionarInformacoesPesquisa puts the foreign identifier
 * ahead of the base class's terms. PessoaProxy flattens the entity and its Carteira contact data
 * into a new snapshot through a fluent factory, and it takes its customer part from ClienteProxy.
 * A parameterless constructor only runs the validation setup and PreInit.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas {
    /// <summary>
    /// Uses TipoPessoa.Estrangeira in its proxy, and it carries IdEstrangeiro alongside the
    /// optional cpf that it passes on to the base class.
    /// </summary>
    public class Estrangeiro : Pessoa {

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Estrangeiro(string nome, Classificacao classificacao, bool naoProtestar, string idEstrangeiro, int diaAcerto = 0, byte[] imagem = null, string observacao = null, Carteira carteira = null, Cliente cliente = null, Fornecedor fornecedor = null, Transportadora transportadora = null, IEnumerable<Autorizacao> autorizacoes = null, string cpf = null, IEnumerable<ICampoPersonalizado> camposPersonalizado = null, Segmentacao segmentacao = null, IEnumerable<CreditoServico> creditoServicos = null, bool podeReceberDoacaoCashback = false, IndicadorOperacaoConsumidorFinal indicadorOperacao = null, decimal percentualFunrural = 0, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(nome, classificacao, naoProtestar, diaAcerto, imagem, observacao, carteira, cliente, fornecedor, transportadora, autorizacoes, camposPersonalizado, cpf, segmentacao, creditoServicos, podeReceberDoacaoCashback, indicadorOperacao, percentualFunrural, ativo, versao, id) {
            // A minimum length of 1 rejects an empty string, and Int32.MaxValue leaves no
            // practical upper limit; the error message is built from the property name and the
            // runtime type name.
            AssertionConcern.AssertArgumentLength(idEstrangeiro, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "IdEstrangeiro", GetType().Name));
            IdEstrangeiro = idEstrangeiro;

            // Called only after IdEstrangeiro is assigned, so the override below adds the stored
            // identifier as a search term instead of an unset value.
            AdicionarInformacoesPesquisa();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Extends the base search terms, so a person of this type can be found by its foreign
        /// identifier as well as by whatever the base class registers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AdicionarInformacoesPesquisa() {
            // The foreign identifier is added before the base call, so it comes ahead of the
            // inherited terms.
            AdicionarInformacaoPesquisa(IdEstrangeiro);
            base.AdicionarInformacoesPesquisa();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter is protected, so after construction the identifier can only change from
        /// within this class hierarchy.
        /// </summary>
        public virtual string IdEstrangeiro { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public override IPessoaProxy PessoaProxy {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Builds a new proxy on every read instead of caching it. Each Carteira lookup
                // uses null-conditional access, so a missing wallet, phone, email or site yields
                // null for that field instead of throwing. The email and phone lists are deferred
                // Select projections, so they run only when the factory enumerates them.
                return FluentFactory<PessoaProxyFactory>.Init()
                                                        .SetarTipoPessoa(TipoPessoa.Estrangeira)
                                                        .SetarId(Id.ToString())
                                                        .SetarNome(Nome)
                                                        .SetarCpf(Cpf)
                                                        .SetarIdEstrangeiro(IdEstrangeiro)
                                                        .SetarClassificacao(Classificacao)
                                                        .SetarIndicadorOperacaoConsumidorFinal(IndicadorOperacaoConsumidorFinal)
                                                        .SetarIndicadorIeDestinatario(IndicadorIeDestinatario)
                                                        .SetarEnderecoPrincipal(Carteira?.EnderecoPrincipalProxy)
                                                        .SetarEnderecoEntrega(Carteira?.EnderecoEntregaProxy)
                                                        .SetarTelefonePrincipal(Carteira?.TelefonePrincipal?.Numero)
                                                        .SetarTelefoneWhatsApp(Carteira?.TelefoneWhatsApp?.Numero)
                                                        .SetarEmailPrincipal(Carteira?.EmailPrincipal?.Endereco)
                                                        .SetarEmailOrcamento(Carteira?.EmailOrcamento?.Endereco)
                                                        .SetarEmailsNfe(Carteira?.EmailsNfe?.Select(email => email.Endereco))
                                                        .SetarEmailsOrcamento(Carteira?.EmailsOrcamento?.Select(email => email.Endereco))
                                                        .SetarEmailsPedidoVenda(Carteira?.EmailsPedidoVenda?.Select(email => email.Endereco))
                                                        .SetarEmailsOrdemServico(Carteira?.EmailsOrdemServico?.Select(email => email.Endereco))
                                                        .SetarEmailsPedidoCompra(Carteira?.EmailsPedidoCompra?.Select(email => email.Endereco))
                                                        .SetarCelulares(Carteira?.Celulares?.Select(celular => celular.Numero))
                                                        .SetarSitePrincipal(Carteira?.Site?.Endereco)
                                                        .SetarCliente(ClienteProxy)
                                                        .SetarNaoProtestar(NaoProtestar)
                                                        .SetarPercentualFunrural(PercentualFunrural)
                                                        .Criar();
            }
        }

        public virtual IClienteProxy ClienteProxy {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // When Cliente is absent this returns null, and PessoaProxy receives null for the
                // customer part. Otherwise only three values are copied into the snapshot:
                // LimiteCredito, DiasPrimeiroContatoPosVendaCliente and PercentualRetencaoIr.
                return HelperObject.IsNull(Cliente) ? null : FluentFactory<ClienteHistoricoFactory>.Init()
                                                                                                   .SetarLimiteCredito(Cliente.LimiteCredito)
                                                                                                   .SetarDiasContatoPosVenda(Cliente.DiasPrimeiroContatoPosVendaCliente)
                                                                                                   .SetarPercentualRetencaoIr(Cliente.PercentualRetencaoIr)
                                                                                                   .Criar();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Unlike the main constructor, this one skips the length check on IdEstrangeiro and does
        /// not call AdicionarInformacoesPesquisa, so the identifier stays unset until it is
        /// assigned through the protected setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Estrangeiro() {
            // Entity_Validations runs before PreInit, and that order is kept here.
            Entity_Validations();
            PreInit();
        }

        #endregion

    }
}
