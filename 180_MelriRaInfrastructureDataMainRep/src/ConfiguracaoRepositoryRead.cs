/*
 * Reads a company's Configuracao document from MongoDB and derives related objects from it: the
 * default cost centre and chart-of-accounts entries, interest and fine rules built with fluent
 * factories, and e-mail configurations linked to stored EmailModelo templates. Each lookup first
 * loads the configuration for a company reference through Get, then follows a reference stored in
 * that configuration into another collection. The typed e-mail methods pass a selector lambda to
 * one shared private helper, which resolves the template and asks the configuration to build the
 * typed result. The last method writes instead, pointing the four industry default physical-stock
 * settings at a single stock.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ConfiguracaoRepositoryRead : RepositoryRead<Configuracao>, IConfiguracaoRepositoryRead
    {
        #region Métodos

        /// <summary>
        /// Takes the company from the identity's IdEmpresa and returns the one configuration that
        /// matches the company specification.
        /// </summary>
        public Configuracao Get(IUsuarioIdentity usuarioIdentity)
        {
            return FindOne(EntityBaseEmpresaSpecification<Configuracao>.PorEmpresa(usuarioIdentity.IdEmpresa));
        }

        /// <summary>
        /// Takes the company reference directly. Every other read in this class goes through this
        /// overload.
        /// </summary>
        public Configuracao Get(string empresaReferencia)
        {
            return FindOne(EntityBaseEmpresaSpecification<Configuracao>.PorEmpresa(empresaReferencia));
        }

        /// <summary>
        /// T only chooses which setting to build, and TResult is the cast target. Because the cast
        /// uses as, a mismatched TResult gives null rather than an exception. For example, T =
        /// TipoCalculoJuro builds an interest rule from the stored percentage, grace days and
        /// calculation type.
        /// </summary>
        public TResult ObterConfiguracao<T, TResult>(string empresaReferencia) where TResult : class
        {
            // The configuration is loaded outside the try block, so an exception from this load
            // reaches the caller unchanged and is not wrapped.
            var configuracao = Get(empresaReferencia);

            try
            {
                // Finds the first CentroCusto whose CodigosUnico array contains the stored
                // reference, then calls Obter on it with that same reference.
                if (typeof(T) == typeof(CentroCustoSaidaPadrao))
                    return GetCollection<CentroCusto>().Find(Builders<CentroCusto>.Filter.AnyEq(x => x.CodigosUnico, configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia)).FirstOrDefault().Obter(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia) as TResult;

                if (typeof(T) == typeof(PlanoContaSaidaPadrao))
                    return GetCollection<PlanoConta>().Find(Builders<PlanoConta>.Filter.AnyEq(x => x.CodigosUnico, configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia)).FirstOrDefault().Obter(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia) as TResult;

                // DiasCarenciaJuroMulta is a single grace-period value that the interest rule here
                // and the fine rule below both use.
                if (typeof(T) == typeof(TipoCalculoJuro))
                    return FluentFactory<JuroFactory>.Init().SetarPercentual(configuracao.Financeiro.PercentualJuro.Valor).SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor).SetarTipo(configuracao.Financeiro.TipoCalculoJuro.Valor).Criar() as TResult;

                // The fine factory is given only a percentage and grace days; it has no
                // calculation type.
                if (typeof(T) == typeof(PercentualMulta))
                    return FluentFactory<MultaFactory>.Init().SetarPercentual(configuracao.Financeiro.PercentualMulta.Valor).SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor).Criar() as TResult;
            }
            catch (Exception)
            {
                // The original exception is discarded. The caller sees only this message, which
                // names T.
                throw new Exception("Falha ao obter configuração: " + typeof(T).Name);
            }

            // Reached when T matches none of the four types above.
            throw new NotImplementedException("Configuração não implementada!");
        }

        /// <summary>
        /// Synchronous variant: loads the configuration and lets the entity build its default
        /// e-mail settings without fetching a template.
        /// </summary>
        public ConfiguracaoEmailDefault ObterConfiguracaoEmail(IUsuarioIdentity usuarioIdentity) => Get(usuarioIdentity).ObterConfiguracaoEmail();

        public ConfiguracaoEmailDefault ObterConfiguracaoEmail(string idEmpresa) => Get(idEmpresa).ObterConfiguracaoEmail();

        /// <summary>
        /// Each typed wrapper below differs only in its result type and in the lambda that picks
        /// which template reference in the configuration to use.
        /// </summary>
        public async Task<ConfiguracaoEmailRecibo> ObterConfiguracaoEmailRecibo(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailRecibo>(usuarioIdentity, configuracao => configuracao.Financeiro.ModeloEmailRecibo.Referencia);

        public async Task<ConfiguracaoEmailComprovanteEntrega> ObterConfiguracaoEmailComprovanteEntrega(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailComprovanteEntrega>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailComprovanteEntrega.Referencia);

        public async Task<ConfiguracaoEmailBoleto> ObterConfiguracaoEmailBoleto(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailBoleto>(usuarioIdentity, configuracao => configuracao.Financeiro.ModeloEmailBoleto.Referencia);

        public async Task<ConfiguracaoEmailDav> ObterConfiguracaoEmailDav(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailDav>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailDav.Referencia);

        public async Task<ConfiguracaoEmailDavOs> ObterConfiguracaoEmailDavOs(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailDavOs>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailDavOs.Referencia);

        public async Task<ConfiguracaoEmailOrcamento> ObterConfiguracaoEmailOrcamento(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailOrcamento>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailOrcamento.Referencia);

        public async Task<ConfiguracaoEmailNfe> ObterConfiguracaoEmailNfe(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailNfe>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailNotaFiscalEletronica.Referencia);

        /// <summary>
        /// Shares the ConfiguracaoEmailNfe result type with the normal NF-e method but reads the
        /// separate reference for cancelled notes.
        /// </summary>
        public async Task<ConfiguracaoEmailNfe> ObterConfiguracaoEmailNfeCancelada(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailNfe>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailNotaFiscalEletronicaCancelada.Referencia);

        public async Task<ConfiguracaoEmailNfse> ObterConfiguracaoEmailNfse(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailNfse>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailNotaFiscalServicoEletronica.Referencia);

        public async Task<ConfiguracaoEmailNfse> ObterConfiguracaoEmailNfseCancelada(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailNfse>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailNotaFiscalServicoEletronicaCancelada.Referencia);

        public async Task<ConfiguracaoEmailPedidoCompra> ObterConfiguracaoEmailPedidoCompra(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailPedidoCompra>(usuarioIdentity, configuracao => configuracao.Entrada.ModeloEmailPedidoCompra.Referencia);

        public async Task<ConfiguracaoEmailCotacao> ObterConfiguracaoEmailCotacao(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailCotacao>(usuarioIdentity, configuracao => configuracao.Entrada.ModeloEmailCotacao.Referencia);

        public async Task<ConfiguracaoEmailCobrancaInadimplente> ObterConfiguracaoEmailCobrancaInadimplente(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailCobrancaInadimplente>(usuarioIdentity, configuracao => configuracao.Financeiro.ModeloEmailCobrancaInadimplente.Referencia);

        public async Task<ConfiguracaoEmailCobrancaAdimplente> ObterConfiguracaoEmailCobrancaAdimplente(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailCobrancaAdimplente>(usuarioIdentity, configuracao => configuracao.Financeiro.ModeloEmailCobrancaAdimplente.Referencia);

        public async Task<ConfiguracaoEmailCce> ObterConfiguracaoEmailCce(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailCce>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailCartaCorrecao.Referencia);

        public async Task<ConfiguracaoEmailSat> ObterConfiguracaoEmailSat(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailSat>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailCupomFiscalEletronico.Referencia);

        /// <summary>
        /// Same pattern as the NF-e pair: one result type and two distinct template references.
        /// </summary>
        public async Task<ConfiguracaoEmailSat> ObterConfiguracaoEmailSatCancelado(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailSat>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailCupomFiscalEletronicoCancelado.Referencia);

        public async Task<ConfiguracaoEmailCte> ObterConfiguracaoEmailCte(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailCte>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailConhecimentoTransporteEletronico.Referencia);

        public async Task<ConfiguracaoEmailCte> ObterConfiguracaoEmailCteCancelado(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailCte>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailConhecimentoTransporteEletronicoCancelado.Referencia);

        public async Task<ConfiguracaoEmailMdfe> ObterConfiguracaoEmailMdfe(IUsuarioIdentity usuarioIdentity) => await ObterConfiguracaoEmail<ConfiguracaoEmailMdfe>(usuarioIdentity, configuracao => configuracao.Saida.ModeloEmailManifestoEletronicoDocumentoFiscal.Referencia);

        /// <summary>
        /// Passes on the identity's IdEmpresa so that both entry points share one implementation.
        /// </summary>
        private async Task<T> ObterConfiguracaoEmail<T>(IUsuarioIdentity usuarioIdentity, Func<Configuracao, string> modeloEmailReferencia) => await ObterConfiguracaoEmail<T>(usuarioIdentity.IdEmpresa, modeloEmailReferencia);

        private async Task<T> ObterConfiguracaoEmail<T>(string idEmpresa, Func<Configuracao, string> modeloEmailReferencia)
        {
            // The configuration is loaded once and used twice: first to pick the template
            // reference, then to build the result.
            var configuracao = Get(idEmpresa);
            // Unlike the public overload below, nothing here checks for a missing template or a
            // null result before returning.
            return configuracao.ObterConfiguracaoEmail<T>(await RetornarModeloEmail(modeloEmailReferencia(configuracao)));
        }

        /// <summary>
        /// The caller supplies the selector, which returns a whole Selecao. Its Titulo is used only
        /// in the error message when the lookup fails.
        /// </summary>
        public async Task<ConfiguracaoEmail> ObterConfiguracaoEmail(string idEmpresa, Func<Configuracao, Selecao> funcConfiguracaoModeloEmail)
        {
            var configuracao = Get(idEmpresa);
            var configuracaoModeloEmail = funcConfiguracaoModeloEmail(configuracao);
            var emailModelo = await RetornarModeloEmail(configuracaoModeloEmail.Referencia);
            var modeloEmailModelo = configuracao.ObterConfiguracaoEmail<ConfiguracaoEmail>(emailModelo);

            // Fails when either the built configuration or its attached template is null, for
            // example when the stored reference matches no EmailModelo document.
            if (modeloEmailModelo.IsNull() || modeloEmailModelo.ObterEmailModelo().IsNull())
                throw new Exception($"Configuração {configuracaoModeloEmail.Titulo} não localizada!");

            return modeloEmailModelo;
        }

        private async Task<EmailModelo> RetornarModeloEmail(string idModeloEmail)
        {
            // The boolean from TryParse is ignored. The query below runs with whatever value
            // TryParse leaves in the out variable, even when the text is not a valid ObjectId.
            ObjectId.TryParse(idModeloEmail, out var object_id_modelo_email);
            // FirstOrDefaultAsync returns null when no template has that id, and callers receive
            // that null.
            return await GetCollection<EmailModelo>().Find(x => x.Id.Equals(object_id_modelo_email)).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Sets all four industry defaults (entrada, saída, produção and composição) to the same
        /// stock. Each default is built from the stock's id string and description.
        /// </summary>
        public void AtualizarEstoqueFisicoPadrao(EstoqueFisico estoqueFisico)
        {
            var update = Builders<Configuracao>.Update
                .Set(x => x.Industria.EstoqueFisicoPadraoEntrada, new EstoqueFisicoPadraoEntrada(estoqueFisico.Id.ToString(), estoqueFisico.Descricao))
                .Set(x => x.Industria.EstoqueFisicoPadraoSaida, new EstoqueFisicoPadraoSaida(estoqueFisico.Id.ToString(), estoqueFisico.Descricao))
                .Set(x => x.Industria.EstoqueFisicoPadraoProducao, new EstoqueFisicoPadraoProducao(estoqueFisico.Id.ToString(), estoqueFisico.Descricao))
                .Set(x => x.Industria.EstoqueFisicoPadraoComposicao, new EstoqueFisicoPadraoComposicao(estoqueFisico.Id.ToString(), estoqueFisico.Descricao));

            // UpdateOne changes at most the first configuration whose EmpresaReferencia matches.
            // If no configuration matches, nothing is written and no error is raised.
            Collection.UpdateOne(x => x.EmpresaReferencia.Equals(estoqueFisico.EmpresaReferencia), update);
        }

        #endregion
    }
}
