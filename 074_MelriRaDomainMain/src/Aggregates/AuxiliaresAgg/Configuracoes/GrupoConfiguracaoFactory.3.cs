/*
 * Fluent setters that fill the factory's configuration fields one at a time. Each method takes a
 * general Tipo and tries to view it as the subtype it needs: Boleano for the on/off flags and
 * Selecao for the pick-from-list settings. If the cast succeeds, the method wraps the value in its
 * own setting object and stores it in one field. If the cast fails, the method leaves the factory
 * unchanged. Every method returns the same factory instance, so calls can be chained in any order.
 * A later call to the same setter replaces the value stored by an earlier one.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Reads the flag from a Boleano and stores it as EnviarCopiaRemetente in VJtI5ucMWGW. The
        /// method is virtual, so a subclass may change this mapping.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarEnviarCopiaRemetente(Tipo enviarCopiaRemetente)
        {   
            // An "as" cast gives null for a null argument and for any Tipo that is not a Boleano,
            // so both cases reach the early return without an exception.
            var _boleano = enviarCopiaRemetente as Boleano;
            if (_boleano == null)
                return this;
            // Overwrites any earlier value. Calling this with true and then with false leaves the
            // field holding false.
            VJtI5ucMWGW = new EnviarCopiaRemetente(_boleano.Valor);
            return this;
        }        

        /// <summary>
        /// Same Boleano pattern as above, storing into nVYICcwipXT. A non-Boleano argument leaves
        /// that field as it was.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarEnviarEmailAutomaticamente(Tipo enviarEmailAutomaticamente)
        {   
            var _boleano = enviarEmailAutomaticamente as Boleano;
            if (_boleano == null)
                return this;
            nVYICcwipXT = new EnviarEmailAutomaticamente(_boleano.Valor);
            return this;
        }        

        /// <summary>
        /// Same Boleano pattern, with the flag stored as IgnorarCertificadoInvalido in sYeICtg6A6b.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarIgnorarCertificadoInvalido(Tipo ignorarCertificadoInvalido)
        {   
            var _boleano = ignorarCertificadoInvalido as Boleano;
            if (_boleano == null)
                return this;
            sYeICtg6A6b = new IgnorarCertificadoInvalido(_boleano.Valor);
            return this;
        }        

        /// <summary>
        /// From here on, the setters expect a Selecao and copy both its selected value and its
        /// display name into the new setting object.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailRecibo(Tipo modeloEmailRecibo)
        {   
            var _selecao = modeloEmailRecibo as Selecao;
            if (_selecao == null)
                return this;
            // ValorSelecionado is passed first and NomeSelecionado second. Each setting
            // constructor below receives them in that same order.
            YJHIKIh4wZ6 = new ModeloEmailRecibo(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        public virtual GrupoConfiguracaoFactory SetarModeloEmailBoleto(Tipo modeloEmailBoleto)
        {   
            var _selecao = modeloEmailBoleto as Selecao;
            if (_selecao == null)
                return this;
            Nu4IKeqeiDB = new ModeloEmailBoleto(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// The parameter is named planoContaPadrao, but the result always goes to the entrada-side
        /// field cYZIKniNUdb.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarPlanoContaEntradaPadrao(Tipo planoContaPadrao)
        {   
            var _selecao = planoContaPadrao as Selecao;
            if (_selecao == null)
                return this;
            cYZIKniNUdb = new PlanoContaEntradaPadrao(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// Stores into WT7I58H3txP. A Tipo that is not a Selecao, including null, leaves it
        /// untouched.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarCentroCustoEntradaPadrao(Tipo centroCustoPadrao)
        {   
            var _selecao = centroCustoPadrao as Selecao;
            if (_selecao == null)
                return this;
            WT7I58H3txP = new CentroCustoEntradaPadrao(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// This is the saida counterpart of the entrada plan setter and writes to a separate field,
        /// QMSIKlOYZ8m.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarPlanoContaSaidaPadrao(Tipo planoContaSaidaPadrao)
        {   
            var _selecao = planoContaSaidaPadrao as Selecao;
            if (_selecao == null)
                return this;
            QMSIKlOYZ8m = new PlanoContaSaidaPadrao(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        public virtual GrupoConfiguracaoFactory SetarCentroCustoSaidaPadrao(Tipo centroCustoSaidaPadrao)
        {   
            var _selecao = centroCustoSaidaPadrao as Selecao;
            if (_selecao == null)
                return this;
            iBIIKYf9b6N = new CentroCustoSaidaPadrao(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// The sequence setters follow the same Selecao pattern, each filling its own field.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoDav(Tipo sequenciaMovimentacaoDav)
        {   
            var _selecao = sequenciaMovimentacaoDav as Selecao;
            if (_selecao == null)
                return this;
            VFLIKH1satE = new SequenciaMovimentacaoDav(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoNotaManual(Tipo sequenciaMovimentacaoNotaManual)
        {   
            var _selecao = sequenciaMovimentacaoNotaManual as Selecao;
            if (_selecao == null)
                return this;
            nuNICsOElNL = new SequenciaMovimentacaoNotaManual(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        public virtual GrupoConfiguracaoFactory SetarSequenciaControleEntrega(Tipo sequenciaControleEntrega)
        {   
            var _selecao = sequenciaControleEntrega as Selecao;
            if (_selecao == null)
                return this;
            TPrImHr8iKj = new SequenciaControleEntrega(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// This method and the entrada variant below both build a SequenciaMovimentacaoNFe. They
        /// differ only in the target field: snZIKaqs3Y5 here and h6cIKXR2Ked there.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoNFeSaida(Tipo sequenciaMovimentacaoNFeSaida)
        {   
            var _selecao = sequenciaMovimentacaoNFeSaida as Selecao;
            if (_selecao == null)
                return this;
            snZIKaqs3Y5 = new SequenciaMovimentacaoNFe(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// Same setting type as the saida method above, stored in h6cIKXR2Ked, so the two NFe
        /// sequences can be set independently.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoNFeEntrada(Tipo sequenciaMovimentaNFeEntrada)
        {   
            var _selecao = sequenciaMovimentaNFeEntrada as Selecao;
            if (_selecao == null)
                return this;
            h6cIKXR2Ked = new SequenciaMovimentacaoNFe(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoNFCe(Tipo sequenciaMovimentacaoNFCe)
        {   
            var _selecao = sequenciaMovimentacaoNFCe as Selecao;
            if (_selecao == null)
                return this;
            o3yIKwRa4jM = new SequenciaMovimentacaoNFCe(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// Uses its own SequenciaMovimentacaoNFCeContingencia type, kept apart from the regular
        /// NFCe sequence stored in o3yIKwRa4jM.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoNFCeContingencia(Tipo sequenciaMovimentacaoNFCeContingencia)
        {   
            var _selecao = sequenciaMovimentacaoNFCeContingencia as Selecao;
            if (_selecao == null)
                return this;
            mFKIKLCsHi3 = new SequenciaMovimentacaoNFCeContingencia(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        

        /// <summary>
        /// The last setter in this group follows the same pattern: a non-Selecao argument leaves
        /// LqfIKRVJlT1 unchanged, and the method still returns the factory for chaining.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoPedidoCompra(Tipo sequenciaMovimentacaoPedidoCompra)
        {   
            var _selecao = sequenciaMovimentacaoPedidoCompra as Selecao;
            if (_selecao == null)
                return this;
            LqfIKRVJlT1 = new SequenciaMovimentacaoPedidoCompra(_selecao.ValorSelecionado, _selecao.NomeSelecionado);
            return this;
        }        
    }
}
