/*
 * Configuracao holds one company's settings, split into ten sections, as a MongoDB entity in the
 * "Configuracoes" collection. The main constructor rejects a default company reference or any null
 * section, then stores them. The other methods read or change those sections: they fill missing
 * values from a default configuration, refresh sequence numbers, build SMTP settings from
 * Auxiliar, check integration credentials and pick which negative-stock flag applies. Setters are
 * protected, so outside code changes the sections only through these methods.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    [CollectionName("Configuracoes")]
    public class Configuracao : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// Leaves every section null, so Valido and most methods below throw NullReferenceException
        /// until the sections are filled in.
        /// </summary>
        public Configuracao()
        {
        }

        public Configuracao(ObjectId empresaReferencia, Geral geral, Financeiro financeiro, Entrada entrada, Saida saida, Auxiliar auxiliar, Industria industria, AutoatendimentoRestaurante autoatendimento, Ecommerce ecommerce, Automacao automacao, ObjectId id = new ObjectId())
        {
            Id = id;

            // A default or empty company reference is rejected, and the message labels it
            // "Emitente". Every check here runs before any property is assigned.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));

            // The sections are checked in this order and the first null one throws, so a call with
            // both geral and saida null reports Geral.
            AssertionConcern.AssertArgumentNotNull(geral, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Geral), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(financeiro, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Financeiro), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(entrada, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Entrada), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(saida, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Saida), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(auxiliar, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Auxiliar), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(industria, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Industria), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(autoatendimento, string.Format(Messages.exception_NaoPodeSerNulo, nameof(AutoatendimentoRestaurante), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ecommerce, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Ecommerce), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(automacao, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Automacao), GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Geral = geral;
            Financeiro = financeiro;
            Entrada = entrada;
            Saida = saida;
            Auxiliar = auxiliar;
            Industria = industria;
            AutoatendimentoRestaurante = autoatendimento;
            Ecommerce = ecommerce;
            Automacao = automacao;
        }

        /// <summary>
        /// The company reference is the only key that ties a configuration to its company.
        /// </summary>
        [UniqueProperty("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual Geral Geral { get; protected set; }
        public virtual Financeiro Financeiro { get; protected set; }
        public virtual Entrada Entrada { get; protected set; }
        public virtual Saida Saida { get; protected set; }
        public virtual Auxiliar Auxiliar { get; protected set; }
        public virtual Industria Industria { get; protected set;  }
        public virtual AutoatendimentoRestaurante AutoatendimentoRestaurante { get; protected set; }
        public virtual Ecommerce Ecommerce { get; protected set; }
        public virtual Automacao Automacao { get; protected set; }

        /// <summary>
        /// Builds T by reflection, passing these nine values in this order, so T needs a public
        /// constructor with matching parameter types or Activator throws. The password is passed as
        /// ValorDescifrado rather than the stored Valor.
        /// </summary>
        public virtual T ObterConfiguracaoEmail<T>(EmailModelo emailModelo)
        {
            return (T) Activator.CreateInstance(typeof(T), Auxiliar.UsuarioEmail.Valor, Auxiliar.SenhaEmail.ValorDescifrado, Auxiliar.PortaEmail.Valor, Auxiliar.ServidorSmtp.Valor, Auxiliar.UsaSsl.Valor, Auxiliar.EnviarCopiaRemetente.Valor, Auxiliar.EnviarEmailAutomaticamente.Valor, Auxiliar.IgnorarCertificadoInvalido.Valor, emailModelo);
        }

        /// <summary>
        /// Same eight Auxiliar values as the generic overload, without a template, always producing
        /// ConfiguracaoEmailDefault.
        /// </summary>
        public virtual ConfiguracaoEmailDefault ObterConfiguracaoEmail()
        {
            return new ConfiguracaoEmailDefault(Auxiliar.UsuarioEmail.Valor, Auxiliar.SenhaEmail.ValorDescifrado, Auxiliar.PortaEmail.Valor, Auxiliar.ServidorSmtp.Valor, Auxiliar.UsaSsl.Valor, Auxiliar.EnviarCopiaRemetente.Valor, Auxiliar.EnviarEmailAutomaticamente.Valor, Auxiliar.IgnorarCertificadoInvalido.Valor);
        }

        /// <summary>
        /// Only Saida, Entrada, Geral and Financeiro hold sequence numbers to refresh, in that
        /// order; the other six sections are not touched.
        /// </summary>
        public virtual void AtualizarNumerosDasSequenciasMovimentacao(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            Saida.AtualizarNumerosSequenciasMovimentacao(sequenciaMovimentacaoRepositoryRead);
            Entrada.AtualizarNumerosSequenciasMovimentacao(sequenciaMovimentacaoRepositoryRead);
            Geral.AtualizarNumerosSequenciasMovimentacao(sequenciaMovimentacaoRepositoryRead);
            Financeiro.AtualizarNumerosSequenciasMovimentacao(sequenciaMovimentacaoRepositoryRead);
        }

        /// <summary>
        /// The entity-level fill runs before any section is dereferenced, then each section fills
        /// its own null properties from the matching section of configuracaoPadrao.
        /// configuracaoPadrao and its sections must be non-null, or the call for that section
        /// throws. It returns this so calls can be chained.
        /// </summary>
        public virtual Configuracao AtualizarConfiguracaoPadrao(Configuracao configuracaoPadrao)
        {
            this.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao);
            Geral.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Geral);
            Financeiro.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Financeiro);
            Entrada.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Entrada);
            Saida.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Saida);
            Auxiliar.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Auxiliar);
            Industria.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Industria);
            AutoatendimentoRestaurante.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.AutoatendimentoRestaurante);
            Ecommerce.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Ecommerce);
            Automacao.AtualizarPropriedadesNulasComValorPadrao(configuracaoPadrao.Automacao);

            return this;
        }

        /// <summary>
        /// Accounting settings live only in Geral. This wrapper forwards the four values and
        /// returns this for chaining.
        /// </summary>
        public virtual Configuracao AtualizarConfiguracaoContabil(string emailContabil, string emailContador, string empresaRelacionadaContabil, string tokenContabil)
        {
            Geral.AtualizarConfiguracaoContabil(emailContabil, emailContador, empresaRelacionadaContabil, tokenContabil);
            return this;
        }

        /// <summary>
        /// True only when no section reports a null property. The &amp;&amp; chain stops at the
        /// first section that fails, and a null section itself throws rather than giving false.
        /// </summary>
        public virtual bool Valido
        {
            get
            {
                return Geral.NenhumaPropriedadeNula() && Financeiro.NenhumaPropriedadeNula() && Entrada.NenhumaPropriedadeNula() &&
                       Saida.NenhumaPropriedadeNula() && Auxiliar.NenhumaPropriedadeNula() && Industria.NenhumaPropriedadeNula() &&
                       AutoatendimentoRestaurante.NenhumaPropriedadeNula() && AutoatendimentoRestaurante.NenhumaPropriedadeNula() &&
                       Ecommerce.NenhumaPropriedadeNula() && Automacao.NenhumaPropriedadeNula();
            }
        }

        /// <summary>
        /// Static and null-tolerant, so it can be called before either configuration is loaded. It
        /// is true when the company asks to suppress the totals, or when the server config does not
        /// explicitly enable those fields. For example, with configuracao null and the server flag
        /// true it gives false || !true = false, and with both arguments null it gives false ||
        /// !false = true.
        /// </summary>
        public static bool SuprimirTotaisReformaTributariaDanfeNfe(Configuracao configuracao, ConfiguracaoServidor configuracaoServidor)
        {
            return (configuracao?.Saida?.SuprimirTotaisReformaTributariaDanfeNfe?.Valor ?? false) ||
                   !(configuracaoServidor?.NFe?.GerarCamposReferenteReformaTributariaConsumo ?? false);
        }

        /// <summary>
        /// Throws a plain Exception when either AccessToken or MerchantId is null or empty.
        /// Saida.Ifood and both value objects must exist, or a NullReferenceException comes first.
        /// </summary>
        public virtual void ValidarConfiguracaoIfood()
        {
            if (string.IsNullOrEmpty(Saida.Ifood.AccessToken.Valor) || string.IsNullOrEmpty(Saida.Ifood.MerchantId.Valor))
            {
                throw new Exception("Verifique as configurações para o iFood!");
            }
        }

        /// <summary>
        /// All three DePagar values in Geral are required, and a single message covers whichever
        /// one is missing.
        /// </summary>
        public virtual void ValidarConfiguracaoDePagar()
        {
            if (string.IsNullOrEmpty(Geral.EmailDePagar.Valor) || string.IsNullOrEmpty(Geral.SenhaDePagar.Valor) ||
                string.IsNullOrEmpty(Geral.TokenDePagar.Valor))
            {
                throw new Exception("Verifique as configurações para o DePagar!");
            }
        }

        /// <summary>
        /// Only the license value is checked; no other Geral field is required for this
        /// integration.
        /// </summary>
        public virtual void ValidarConfiguracaoParametriza()
        {
            if (string.IsNullOrEmpty(Geral.LicencaParametrizaSoft.Valor))
            {
                throw new Exception("Verifique as configurações para integração com ADV Integra/Parametriza Soft!");
            }
        }

        /// <summary>
        /// The three keys are checked in order (access key, secret key, responsible CPF), so the
        /// message names the first missing one and later ones are not reported in the same call.
        /// </summary>
        public virtual void ValidarConfiguracaoFNRH()
        {
            if (string.IsNullOrEmpty(Geral.AccessKeyFNRH.Valor))
            {
                throw new Exception("Verifique as configurações para integração com FNRH (Fichas nacionais de registro de hospedes)(Usuário)!");
            }

            if (string.IsNullOrEmpty(Geral.SecretKeyFNRH.Valor))
            {
                throw new Exception("Verifique as configurações para integração com FNRH (Fichas nacionais de registro de hospedes)(Chave)!");
            }

            if (string.IsNullOrEmpty(Geral.ResponsavelKeyFNRH.Valor))
            {
                throw new Exception("Verifique as configurações para integração com FNRH (Fichas nacionais de registro de hospedes)(CPF responsável)!");
            }
        }

        /// <summary>
        /// The four sale-type movements use the flag for auxiliary sale documents. Every other
        /// TipoMovimentacao falls through to the general flag, so TipoMovimentacao.Venda reads
        /// PermitirEstoqueNegativoDocumentoAuxiliarVenda while any other type reads
        /// PermitirEstoqueNegativo.
        /// </summary>
        public virtual bool RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
        {
            if (tipoMovimentacao == TipoMovimentacao.VendaCupomFiscal || tipoMovimentacao == TipoMovimentacao.Venda || tipoMovimentacao == TipoMovimentacao.VendaFoodServiceEcommerce || tipoMovimentacao == TipoMovimentacao.PreVenda)
            {
                return Saida.PermitirEstoqueNegativoDocumentoAuxiliarVenda.Valor;
            }

            return Saida.PermitirEstoqueNegativo.Valor;
        }
    }
}
