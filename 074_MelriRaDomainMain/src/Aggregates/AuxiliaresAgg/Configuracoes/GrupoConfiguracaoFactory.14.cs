/*
 * Each method takes a general Tipo argument and tries to narrow it with `as` to one concrete kind:
 * Selecao, Boleano, Inteiro or Texto. When that works, the method wraps the extracted value in a
 * dedicated setting object and stores it in a field of the factory. When the argument is null or
 * of another kind, the method returns early and leaves that field as it was. Every method returns
 * the same factory instance, so calls can be chained in any order, and a later call for the same
 * setting overwrites the earlier one.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Reads a Selecao and builds the setting from two pieces of it: the Selecionado value and
        /// the text produced by its ToString. The result is stored in V8BI74BkYQE.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTributacaoFederalPadrao(Tipo tributacaoFederalPadrao)
        {
            Selecao auxSelecao;

            auxSelecao = tributacaoFederalPadrao as Selecao;
            // The `as` cast yields null both for a null argument and for a Tipo that is not a
            // Selecao. Either case ends here, and V8BI74BkYQE keeps any value set by an earlier
            // call.
            if (auxSelecao == default(Selecao))
                return this;

            // The second constructor argument is whatever Selecao's ToString returns, so changing
            // that override changes what this setting stores.
            V8BI74BkYQE = new TributacaoFederalPadrao(auxSelecao.Selecionado, auxSelecao.ToString());

            return this;
        }

        /// <summary>
        /// Follows the same Selecao pattern as the federal setting, writing yevI7zTx15p. A
        /// non-Selecao argument is ignored without error.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTributacaoEstadualPadrao(Tipo tributacaoEstadualPadrao)
        {
            Selecao auxSelecao;

            auxSelecao = tributacaoEstadualPadrao as Selecao;
            if (auxSelecao == default(Selecao))
                return this;

            yevI7zTx15p = new TributacaoEstadualPadrao(auxSelecao.Selecionado, auxSelecao.ToString());

            return this;
        }

        /// <summary>
        /// Follows the same Selecao pattern, storing Selecionado and the ToString text in
        /// DYUICrwFPx5.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTributacaoIbsCbsPadrao(Tipo tributacaoIbsCbsPadrao)
        {
            Selecao auxSelecao;

            auxSelecao = tributacaoIbsCbsPadrao as Selecao;
            if (auxSelecao == default(Selecao))
                return this;

            DYUICrwFPx5 = new TributacaoIbsCbsPadrao(auxSelecao.Selecionado, auxSelecao.ToString());

            return this;
        }

        /// <summary>
        /// Boleano settings pass only the Verdadeiro flag to the setting object.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarUsarPrecoCustoComoPrecoVendaImportacaoXml(Tipo usarPrecoCustoComoPrecoVendaImportacaoXml)
        {
            Boleano auxBoleano;

            auxBoleano = usarPrecoCustoComoPrecoVendaImportacaoXml as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            // A Boleano whose Verdadeiro is false still replaces zCSICy6G4dk. Only a missing or
            // mismatched argument leaves the field untouched, so "set to false" and "not supplied"
            // stay distinct.
            zCSICy6G4dk = new UsarPrecoCustoComoPrecoVendaImportacaoXml(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Texto settings pass Valor to the constructor as is. This method does no format check, so
        /// an empty string still produces a Url.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarUrlEcommerce(Tipo url)
        {
            Texto auxTexto;

            auxTexto = url as Texto;
            if (auxTexto == default(Texto))
                return this;

            BIWICILJnwy = new Url(auxTexto.Valor);

            return this;
        }

        /// <summary>
        /// Stores the Texto's Valor in a Token in AtPICVspOyu. A non-Texto argument leaves the
        /// previous token in place.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTokenEcommerce(Tipo token)
        {
            Texto auxTexto;

            auxTexto = token as Texto;
            if (auxTexto == default(Texto))
                return this;

            AtPICVspOyu = new Token(auxTexto.Valor);

            return this;
        }

        /// <summary>
        /// Applies the Boleano pattern to gsAICQrrJ6r.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSincronizarQuantidadesAutomaticamente(Tipo sincronizarQuantidadesAutomaticamente)
        {
            Boleano auxBoleano;

            auxBoleano = sincronizarQuantidadesAutomaticamente as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            gsAICQrrJ6r = new SincronizarQuantidadesAutomaticamente(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Applies the Boleano pattern to unrICgJ7tGm.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSincronizarPrecosAutomaticamente(Tipo sincronizarPrecosAutomaticamente)
        {
            Boleano auxBoleano;

            auxBoleano = sincronizarPrecosAutomaticamente as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            unrICgJ7tGm = new SincronizarPrecosAutomaticamente(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Inteiro settings pass Valor unchanged. No range check happens here, so a zero or
        /// negative Valor reaches the constructor as given.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarIntervaloSincronizarQuantidadesAutomaticamente(Tipo intervaloSincronizarQuantidadesAutomaticamente)
        {
            Inteiro auxInteiro;

            auxInteiro = intervaloSincronizarQuantidadesAutomaticamente as Inteiro;
            if (auxInteiro == default(Inteiro))
                return this;

            ayJICntVCca = new IntervaloSincronizarQuantidadesAutomaticamente(auxInteiro.Valor);

            return this;
        }

        /// <summary>
        /// Applies the Inteiro pattern to oihICjqRphp. Valor is forwarded without conversion.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTempoMedioAtendimento(Tipo tempoMedioAtendimento)
        {
            Inteiro auxInteiro;

            auxInteiro = tempoMedioAtendimento as Inteiro;
            if (auxInteiro == default(Inteiro))
                return this;

            oihICjqRphp = new TempoMedioAtendimento(auxInteiro.Valor);

            return this;
        }

        /// <summary>
        /// Reads a Texto and builds a NaturezaOperacaoPadrao, which is stored in kmiICH5j2gi.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNaturezaOperacaoPadraoMobile(Tipo naturezaOperacaoPadrao)
        {
            Texto auxTexto;

            auxTexto = naturezaOperacaoPadrao as Texto;
            if (auxTexto == default(Texto))
                return this;

            kmiICH5j2gi = new NaturezaOperacaoPadrao(auxTexto.Valor);

            return this;
        }

        /// <summary>
        /// Applies the Inteiro pattern to aJuIC9NeqZS.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNumeroRegistrosSaneamentoIMendes(Tipo numeroRegistrosSaneamentoIMendes)
        {
            Inteiro auxInteiro;

            auxInteiro = numeroRegistrosSaneamentoIMendes as Inteiro;
            if (auxInteiro == default(Inteiro))
                return this;

            aJuIC9NeqZS = new NumeroRegistrosSaneamentoIMendes(auxInteiro.Valor);

            return this;
        }

        /// <summary>
        /// Applies the Boleano pattern to TEXICU2RgtE.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarImprimirNotificacoesAutoatendimentoMobile(Tipo imprimirNotificacoes)
        {
            Boleano auxBoleano;

            auxBoleano = imprimirNotificacoes as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            TEXICU2RgtE = new ImprimirNotificacoesAutoatendimentoMobile(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// The parameter is a Boleano flag. Its Verdadeiro value becomes a NaoDescontarTaraProduto
        /// stored in m1MICEPKNpL.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNaoDescontarTara(Tipo naoDescontarTaraProduto)
        {
            Boleano auxBoleano;

            auxBoleano = naoDescontarTaraProduto as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            m1MICEPKNpL = new NaoDescontarTaraProduto(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Applies the Boleano pattern to DCWICF0KZft.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarNaoImprimirCasoPesoMenorTara(Tipo naoImprimirCasoPesoMenorTara)
        {
            Boleano auxBoleano;

            auxBoleano = naoImprimirCasoPesoMenorTara as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            DCWICF0KZft = new NaoImprimirCasoPesoMenorTara(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Applies the Boleano pattern to zKgICTlDOmk.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSolicitarQuantidadeItemUnidade(Tipo solicitarQuantidadeItemUnidade)
        {
            Boleano auxBoleano;

            auxBoleano = solicitarQuantidadeItemUnidade as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            zKgICTlDOmk = new SolicitarQuantidadeItemUnidade(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Applies the Boleano pattern to n3WIC0tvM5C.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarInterfaceAmpliadaAutoatendimento(Tipo interfaceAmpliadaAutoatendimento)
        {
            Boleano auxBoleano;

            auxBoleano = interfaceAmpliadaAutoatendimento as Boleano;
            if (auxBoleano == default(Boleano))
                return this;

            n3WIC0tvM5C = new InterfaceAmpliadaAutoatendimento(auxBoleano.Verdadeiro);

            return this;
        }

        /// <summary>
        /// Applies the Texto pattern and wraps Valor in an AccessKeyShipay kept in O9fICkBoo7T. A
        /// null or non-Texto argument leaves any earlier key in place.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarAccessKeyShipay(Tipo accessKeyShipay)
        {
            Texto auxTexto;

            auxTexto = accessKeyShipay as Texto;
            if (auxTexto == default(Texto))
                return this;

            O9fICkBoo7T = new AccessKeyShipay(auxTexto.Valor);

            return this;
        }
    }
}
