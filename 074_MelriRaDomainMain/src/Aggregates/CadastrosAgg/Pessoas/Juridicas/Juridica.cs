/*
 * Models a legal-entity person on top of Pessoa, with validation, normalization, search indexing
 * and snapshot building. The main constructor checks the document number, the trade name and the
 * IE rule, then stores normalized values. It builds search terms last, because that step reads the
 * properties just set. PessoaProxy, ClienteProxy and the two private history helpers copy current
 * state into new objects through fluent factories. AtualizarPessoa merges incoming mobile data
 * with this instance's stored data into a new Juridica that keeps the same Id and Versao.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    /// <summary>
    /// Adds trade name, CNPJ, municipal registry, SUFRAMA and the convenio, insurer and
    /// card-administrator roles to the base person.
    /// </summary>
    public class Juridica : Pessoa
    {
        #region Construtores

        public Juridica(
            string nome,
            Classificacao classificacao,
            bool naoProtestar,
            string cnpj,
            Convenio convenio = null,
            AdministradoraCartao administradoraCartao = null,
            string nomeFantasia = null,
            string nomeDoResponsavel = null,
            string suframa = null,
            int diaAcerto = 0,
            byte[] imagem = null,
            string observacao = null,
            Carteira carteira = null,
            Cliente cliente = null,
            Fornecedor fornecedor = null,
            Transportadora transportadora = null,
            string cpf = null,
            IEnumerable<Autorizacao> autorizacoes = null,
            IEnumerable<ICampoPersonalizado> camposPersonalizado = null,
            string registroMunicipal = null,
            Seguradora seguradora = null,
            Segmentacao segmentacao = null,
            IEnumerable<CreditoServico> creditoServicos = null,
            bool podeReceberDoacaoCashback = false,
            IndicadorOperacaoConsumidorFinal indicadorOperacao = null,
            decimal percentualFunrural = 0,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(nome, classificacao, naoProtestar, diaAcerto, imagem, observacao, carteira, cliente, fornecedor,
                transportadora, autorizacoes, camposPersonalizado, cpf, segmentacao, creditoServicos,
                podeReceberDoacaoCashback, indicadorOperacao, percentualFunrural, ativo, versao, id)
        {
            // Validation falls back to cpf when cnpj is null or empty, but the stored Cnpj below
            // is derived from cnpj alone. A cpf-only instance therefore reports its document
            // through CpfCnpj's fallback to Cpf.
            string cnpj1 = !string.IsNullOrEmpty(cnpj) ? cnpj : cpf;
            // A minimum length of 1 rejects the case where both cnpj and cpf are empty.
            AssertionConcern.AssertArgumentLength(cnpj1, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, nameof(Cnpj), GetType().Name));

            // The chosen number must also pass ValidadorCPFCNPJ.ValidarCpfCnpj, so a non-empty but
            // malformed value still throws here.
            AssertionConcern.AssertArgumentTrue(ValidadorCPFCNPJ.ValidarCpfCnpj(cnpj1),
                string.Format(Messages.exception_Invalido, nameof(Cnpj), GetType().Name));

            // A trade name of at least one character is mandatory. AtualizarPessoa relies on this
            // by substituting the mobile Nome when the trade name is empty.
            AssertionConcern.AssertArgumentLength(nomeFantasia, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, nameof(NomeFantasia), GetType().Name));

            // This fails only when all three conditions hold. For example, a Contribuinte with no
            // card administrator and a null carteira is rejected, while the same input with an
            // AdministradoraCartao passes.
            AssertionConcern.AssertArgumentFalse(
                administradoraCartao == null &&
                (classificacao is Contribuinte || classificacao is Industria) &&
                carteira?.Ie == null,
                string.Format(Messages.exception_Invalido, "IE", GetType().Name));

            NomeFantasia = nomeFantasia;
            // Empty strings are kept as null here and for Suframa and RegistroMunicipal.
            NomeDoResponsavel = nomeDoResponsavel.IsEmptyUseNull();
            // Strips dots, slashes and hyphens and upper-cases the rest, so "12.345.678/0001-95"
            // is stored as "12345678000195".
            Cnpj = Regex.Replace(cnpj.ToStringEmptyWhenNull(), @"[./-]", "").ToUpper();
            Suframa = suframa.IsEmptyUseNull();
            RegistroMunicipal = registroMunicipal.IsEmptyUseNull();
            Convenio = convenio;

            Seguradora = seguradora;
            AdministradoraCartao = administradoraCartao;

            // Must stay after every assignment, since the override reads NomeFantasia, Cnpj,
            // Convenio, Seguradora and AdministradoraCartao.
            AdicionarInformacoesPesquisa();
        }

        /// <summary>
        /// Creates an instance with none of the checks above and no search terms.
        /// </summary>
        public Juridica()
        {
        }

        #endregion

        #region Propriedades

        public virtual string NomeFantasia { get; protected set; }
        public virtual string NomeDoResponsavel { get; protected set; }
        public virtual string Cnpj { get; protected set; }
        public virtual string Suframa { get; protected set; }
        public virtual string RegistroMunicipal { get; protected set; }
        public virtual Convenio Convenio { get; protected set; }

        public virtual Seguradora Seguradora { get; protected set; }
        public virtual AdministradoraCartao AdministradoraCartao { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Indexes each whitespace-separated word of NomeFantasia, the normalized Cnpj and the IE
        /// number, then the base class's own terms. Null values are passed through as they are.
        /// </summary>
        protected override void AdicionarInformacoesPesquisa()
        {
            AdicionarInformacaoPesquisa(NomeFantasia?.Split());
            AdicionarInformacaoPesquisa(Cnpj);

            AdicionarInformacaoPesquisa(Carteira?.Ie?.Numero);

            // Adds a literal marker word so that a search for the role finds every person that has
            // one. The same applies to the two lines below.
            if (Convenio != null) AdicionarInformacaoPesquisa("Convenio");

            if (Seguradora != null) AdicionarInformacaoPesquisa("Seguradora");

            if (AdministradoraCartao != null) AdicionarInformacaoPesquisa("AdministradoraCartao");

            base.AdicionarInformacoesPesquisa();
        }

        #region Sobrescribe

        /// <summary>
        /// Obtém o cpfCnpj de acordo com o seu cadastro. 
        /// Se o CNPJ não for nulo ou vazio, retorna o CNPJ. Caso contrário, retorna o CPF.
        /// </summary>
        public override string CpfCnpj => !string.IsNullOrEmpty(Cnpj) ? Cnpj : Cpf;


        /// <summary>
        /// Builds a new proxy on every read, so it reflects the current state rather than a cached
        /// copy. Every Carteira path is null-conditional. The email and phone Select calls are
        /// deferred LINQ projections over the carteira's collections.
        /// </summary>
        public override IPessoaProxy PessoaProxy
        {
            get
            {
                var result = FluentFactory<PessoaProxyFactory>.Init()
                    .SetarTipoPessoa(TipoPessoa.Juridica)
                    .SetarId(Id.ToString())
                    .SetarNome(Nome)
                    .SetarNomeFantasia(NomeFantasia)
                    .SetarCnpj(Cnpj)
                    .SetarCpf(Cpf)
                    .SetarIe(Carteira?.Ie?.Numero)
                    .SetarSuframa(Suframa)
                    .SetarRegistroMunicipal(RegistroMunicipal)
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
                    .SetarCelulares(Carteira?.Celulares?.Select(numero => numero.Numero))
                    .SetarConvenio(ObterConvenioHistorico())
                    .SetarSeguradora(ObterSeguradoraHistorico())
                    .SetarSitePrincipal(Carteira?.Site?.Endereco)
                    .SetarCliente(ClienteProxy)
                    .SetarNaoProtestar(NaoProtestar)
                    .SetarPercentualFunrural(PercentualFunrural)
                    .Criar();
                return result;
            }
        }

        /// <summary>
        /// Returns null without a convenio; otherwise the snapshot keeps only Desconto and
        /// TipoDesconto.
        /// </summary>
        private ConvenioHistorico ObterConvenioHistorico()
        {
            if (Convenio == null)
                return null;

            return FluentFactory<ConvenioHistoricoFactory>.Init()
                .SetarDesconto(Convenio.Desconto)
                .SetarTipoDesconto(Convenio.TipoDesconto)
                .Criar();
        }

        /// <summary>
        /// The snapshot takes no field from Seguradora, so only whether an insurer is present
        /// carries over.
        /// </summary>
        private SeguradoraHistorico ObterSeguradoraHistorico()
        {
            if (Seguradora == null)
                return null;

            return FluentFactory<SeguradoraHistoricoFactory>.Init()
                .Criar();
        }

        /// <summary>
        /// Returns null when Cliente is null; otherwise it copies the credit limit, post-sale
        /// contact days and IR retention percentage.
        /// </summary>
        public virtual IClienteProxy ClienteProxy
        {
            get
            {
                if (Cliente == null)
                    return null;

                return FluentFactory<ClienteHistoricoFactory>.Init()
                    .SetarLimiteCredito(Cliente.LimiteCredito)
                    .SetarDiasContatoPosVenda(Cliente.DiasPrimeiroContatoPosVendaCliente)
                    .SetarPercentualRetencaoIr(Cliente.PercentualRetencaoIr)
                    .Criar();
            }
        }

        /// <summary>
        /// Atualiza um cliente mobile com os dados do cliente.
        /// </summary>
        /// <param name="clienteMobile">Preenche esse cliente com os dados do cliente</param>
        public virtual Pessoa AtualizarPessoa(Pessoa clienteMobile)
        {
            // Runs against clienteMobile before any of its fields are read below.
            AtualizarClienteMobile(clienteMobile);

            // The null-conditional read lets a non-Juridica mobile person take its Nome as the
            // trade name, which keeps the constructor's non-empty trade-name check satisfiable.
            var juridicaMobile = HelperObject.To<Juridica>(clienteMobile);
            string nomeFantasia = !string.IsNullOrEmpty(juridicaMobile?.NomeFantasia)
                ? juridicaMobile.NomeFantasia
                : clienteMobile.Nome;

            // Only Nome, NaoProtestar, CpfCnpj, DiaAcerto, the merged Carteira, IndicadorOperacao
            // and Ativo come from the mobile person; everything else is this instance's. The
            // mobile CpfCnpj goes into the cnpj parameter, so it is revalidated and normalized as
            // a CNPJ field. The result is a new object, and the constructor's checks apply again.
            return new Juridica(
                clienteMobile.Nome,
                Classificacao,
                clienteMobile.NaoProtestar,
                clienteMobile.CpfCnpj,
                Convenio,
                AdministradoraCartao,
                nomeFantasia,
                NomeDoResponsavel,
                Suframa,
                clienteMobile.DiaAcerto,
                Imagem,
                Observacao,
                Carteira.AtualizarCarteira(clienteMobile.Carteira),
                Cliente,
                Fornecedor,
                Transportadora,
                Cpf,
                Autorizacoes,
                CamposPersonalizado,
                RegistroMunicipal,
                Seguradora,
                Segmentacao,
                CreditosServicos,
                PodeReceberDoacaoCashback,
                clienteMobile.IndicadorOperacao,
                PercentualFunrural,
                clienteMobile.Ativo,
                Versao,
                Id
                );
        }

        /// <summary>
        /// True only when the base class sees no registration type and none of the three
        /// Juridica-specific roles is set.
        /// </summary>
        public override bool PessoaSemTipoCadastro => base.PessoaSemTipoCadastro &&
                Convenio == null &&
                AdministradoraCartao == null &&
                Seguradora == null;

        #endregion

        #region Métodos auxiliares


        /// <summary>
        /// Replaces Convenio with no validation and does not rebuild the search terms. It returns
        /// this so calls can be chained.
        /// </summary>
        public virtual Pessoa SetarConvenio(Convenio convenio)
        {
            Convenio = convenio;
            return this;
        }

        #endregion

        #endregion
    }
}
