/*
 * Fluent setters that turn generic Tipo values into typed configuration entries held by the
 * factory. Each method tries an as-cast of its argument to one concrete Tipo subtype. When the
 * cast succeeds, it wraps the inner value in a new object from the Saidas, Automacoes, Gerais or
 * Financeiros namespace and stores that object in a field of the factory. When the argument is
 * null or of another subtype, the method leaves that field as it was and still returns the
 * factory. Every method returns this, so calls can be chained in any order, and a later successful
 * call for the same setting replaces the earlier entry.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method, and virtual lets a subclass override
        /// it; every setter below carries the same pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirSaldoDevedorAposVenda(Tipo imprimirSaldoDevedorAposVenda)
        {
            // The as operator yields null both for a null argument and for a Tipo that is not a
            // Boleano, so a wrong type is silently ignored instead of raising
            // InvalidCastException.
            var valorImprimirSaldoDevedorAposVenda = imprimirSaldoDevedorAposVenda as Boleano;
            // Returning early leaves vYoIxuy2Lxc holding whatever an earlier call stored, or its
            // default if none did.
            if (valorImprimirSaldoDevedorAposVenda == null) return this;

            // A fresh object is built on each successful call, and the Boleano's Valor is passed
            // through unchanged.
            vYoIxuy2Lxc = new Saidas.ImprimirSaldoDevedorAposVenda(valorImprimirSaldoDevedorAposVenda.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirCashbackDisponivelAposVenda(Tipo imprimirCashbackDisponivelAposVenda)
        {
            // The same Boleano cast applies here; passing, say, an Inteiro simply leaves
            // PESIxgKjV00 untouched.
            var valorImprimirCashbackDisponivelAposVenda = imprimirCashbackDisponivelAposVenda as Boleano;
            if (valorImprimirCashbackDisponivelAposVenda == null) return this;

            PESIxgKjV00 = new Saidas.ImprimirCashbackDisponivelAposVenda(valorImprimirCashbackDisponivelAposVenda.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSerasaScore(Tipo serasaScore)
        {
            var valorSerasaScore = serasaScore as Boleano;
            if (valorSerasaScore == null) return this;

            // The Boleano is stored in xhvIxST1mbF the same way, with the result returned for
            // chaining.
            xhvIxST1mbF = new Saidas.SerasaScore(valorSerasaScore.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAnotacaoCompleta(Tipo anotacaoCompleta)
        {
            var valorAnotacaoCompleta = anotacaoCompleta as Boleano;
            if (valorAnotacaoCompleta == null) return this;

            hHWIxZDvvOj = new Saidas.AnotacaoCompleta(valorAnotacaoCompleta.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarRelatoriosGeracaoAutomatica(Tipo relatoriosGeracaoAutomatica)
        {
            // This setting expects a Lista rather than a Boleano, so a Boleano argument is ignored
            // here.
            var valorRelatoriosGeracaoAutomatica = relatoriosGeracaoAutomatica as Lista;
            if (valorRelatoriosGeracaoAutomatica == null) return this;

            // Valores is handed to the constructor as it stands; this method applies no check for
            // an empty list.
            qnUIp21kkaj = new Automacoes.RelatoriosGeracaoAutomatica(valorRelatoriosGeracaoAutomatica.Valores);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDiaGeracaoAutomatica(Tipo diaGeracaoAutomatica)
        {
            // Day settings require an Inteiro.
            var valorDiaGeracaoAutomatica = diaGeracaoAutomatica as Inteiro;
            if (valorDiaGeracaoAutomatica == null) return this;

            // No range check happens in this method, so a value such as 0 or 40 reaches
            // DiaGeracaoAutomatica unchanged.
            HsBIp3UnPsP = new Automacoes.DiaGeracaoAutomatica(valorDiaGeracaoAutomatica.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarRelatoriosParaPortalContador(Tipo enviarRelatoriosParaPortalContador)
        {
            var valorEnviarRelatoriosParaPortalContador = enviarRelatoriosParaPortalContador as Boleano;
            if (valorEnviarRelatoriosParaPortalContador == null) return this;

            sNCIpi19TIT = new Automacoes.EnviarRelatoriosParaPortalContador(valorEnviarRelatoriosParaPortalContador.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarArquivosFiscaisGeracaoAutomatica(Tipo arquivosFiscaisGeracaoAutomatica)
        {
            // Like the reports list above, the fiscal-files list must arrive as a Lista.
            var valorArquivosFiscaisGeracaoAutomatica = arquivosFiscaisGeracaoAutomatica as Lista;
            if (valorArquivosFiscaisGeracaoAutomatica == null) return this;

            T63Ip84Svfu = new Automacoes.ArquivosFiscaisGeracaoAutomatica(valorArquivosFiscaisGeracaoAutomatica.Valores);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDiaGeracaoArquivosFiscais(Tipo diaGeracaoArquivosFiscais)
        {
            // An Inteiro is required, and the same lack of range checking as for
            // DiaGeracaoAutomatica applies.
            var valorDiaGeracaoArquivosFiscais = diaGeracaoArquivosFiscais as Inteiro;
            if (valorDiaGeracaoArquivosFiscais == null) return this;

            kPNIpvV5c0O = new Automacoes.DiaGeracaoArquivosFiscais(valorDiaGeracaoArquivosFiscais.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarArquivosFiscaisParaPortalContador(Tipo enviarArquivosFiscaisParaPortalContador)
        {
            var valorEnviarArquivosFiscaisParaPortalContador = enviarArquivosFiscaisParaPortalContador as Boleano;
            if (valorEnviarArquivosFiscaisParaPortalContador == null) return this;

            hhfIpuOde91 = new Automacoes.EnviarArquivosFiscaisParaPortalContador(valorEnviarArquivosFiscaisParaPortalContador.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarIntervaloRegeneracaoBalancaMinutos(Tipo intervaloRegeneracaoBalancaMinutos)
        {
            // All three regeneration intervals take an Inteiro, which the setter names denote in
            // minutes.
            var valorIntervaloRegeneracaoBalancaMinutos = intervaloRegeneracaoBalancaMinutos as Inteiro;
            if (valorIntervaloRegeneracaoBalancaMinutos == null) return this;

            // A zero or negative Inteiro is not filtered out here and reaches
            // IntervaloRegeneracaoBalancaMinutos unchanged.
            iJ4IpgMe4X1 = new Automacoes.IntervaloRegeneracaoBalancaMinutos(valorIntervaloRegeneracaoBalancaMinutos.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarIntervaloRegeneracaoTerminalConsultaMinutos(Tipo intervaloRegeneracaoTerminalConsultaMinutos)
        {
            var valorIntervaloRegeneracaoTerminalConsultaMinutos = intervaloRegeneracaoTerminalConsultaMinutos as Inteiro;
            if (valorIntervaloRegeneracaoTerminalConsultaMinutos == null) return this;

            qjIIpSGHfJJ = new Automacoes.IntervaloRegeneracaoTerminalConsultaMinutos(valorIntervaloRegeneracaoTerminalConsultaMinutos.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarIntervaloRegeneracaoEtiquetasMinutos(Tipo intervaloRegeneracaoEtiquetasMinutos)
        {
            var valorIntervaloRegeneracaoEtiquetasMinutos = intervaloRegeneracaoEtiquetasMinutos as Inteiro;
            if (valorIntervaloRegeneracaoEtiquetasMinutos == null) return this;

            pePIpZoNYrS = new Automacoes.IntervaloRegeneracaoEtiquetasMinutos(valorIntervaloRegeneracaoEtiquetasMinutos.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEmailAssinanteGuiaDaFarmacia(Tipo emailAssinanteGuiaDaFarmacia)
        {
            // A Texto is required; the text is not validated in this method before being wrapped.
            var valorEmailAssinanteGuiaDaFarmacia = emailAssinanteGuiaDaFarmacia as Texto;
            if (valorEmailAssinanteGuiaDaFarmacia == null) return this;

            MivIprWowiY = new Gerais.EmailAssinanteGuiaDaFarmacia(valorEmailAssinanteGuiaDaFarmacia.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSenhaAssinanteGuiaDaFarmacia(Tipo senhaAssinanteGuiaDaFarmacia)
        {
            // This setter accepts only the Senha subtype, so a Texto carrying the same characters
            // is ignored.
            var valorSenhaAssinanteGuiaDaFarmacia = senhaAssinanteGuiaDaFarmacia as Senha;
            if (valorSenhaAssinanteGuiaDaFarmacia == null) return this;

            // Valor moves from the Senha into SenhaAssinanteGuiaDaFarmacia without any
            // transformation in this method.
            BHAIpyt2bEr = new Gerais.SenhaAssinanteGuiaDaFarmacia(valorSenhaAssinanteGuiaDaFarmacia.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSenhaAssinanteAbcFarma(Tipo senhaAssinanteAbcFarma)
        {
            // The second Senha-based setting follows the same rule, storing into g6vIpI1wkDo.
            var valorSenhaAssinanteAbcFarma = senhaAssinanteAbcFarma as Senha;
            if (valorSenhaAssinanteAbcFarma == null) return this;

            g6vIpI1wkDo = new Gerais.SenhaAssinanteAbcFarma(valorSenhaAssinanteAbcFarma.Valor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSequenciaContrato(Tipo sequenciaContrato)
        {
            // Selecao is the only subtype here whose constructor call takes two values.
            var valorSequenciaContrato = sequenciaContrato as Selecao;
            if (valorSequenciaContrato == null) return this;

            // Both Valor and Selecionado from the Selecao are passed, in that order, so the stored
            // SequenciaContrato receives both.
            f38IKDNnYGr = new Financeiros.SequenciaContrato(valorSequenciaContrato.Valor, valorSequenciaContrato.Selecionado);
            return this;
        }
    }
}
