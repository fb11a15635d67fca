/*
 * Fills in a group of configuration settings on GrupoConfiguracaoFactory from loosely typed Tipo
 * values, with one fluent setter per setting. Each setter checks the runtime type of its argument:
 * Boleano for flag settings and Selecao for key/value settings. On a match it wraps the value in
 * the class named after the setting and stores it in the property of the same name. An argument of
 * any other type, or null, is ignored and the stored setting is left as it was. Every setter
 * returns this same factory instance, so calls can be chained in any order, and a later call for a
 * setting replaces what an earlier call stored.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Stores the Boleano flag AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada.
        /// NoInlining stops the JIT from inlining the method, so it keeps its own stack frame, and
        /// virtual lets a subclass replace it. Every setter in this part of the class carries both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada(Tipo adicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada)
        {
            Boleano valor;
            // The type test is the only validation. A Selecao or null argument returns the factory
            // untouched and throws nothing, so the return value does not tell the caller whether
            // the setting was applied.
            if (!(adicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada is Boleano))
            {
                return this;
            }

            valor = (Boleano)adicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada;

            if (valor == null)
            {
                return this;
            }

            // A new wrapper is built on each successful call and overwrites any earlier one. The
            // Boleano object itself is passed to the constructor.
            this.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada = new AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada((Boleano)adicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada);

            return this;
        }

        /// <summary>
        /// Follows the same pattern for SolicitarVendedorOuTecnicoAoLancarItem. Passing a Selecao
        /// here, for example, leaves the property exactly as it was before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarVendedorOuTecnicoAoLancarItem(Tipo solicitarVendedorOuTecnicoAoLancarItem)
        {
            Boleano valor;
            if (!(solicitarVendedorOuTecnicoAoLancarItem is Boleano))
            {
                return this;
            }

            valor = (Boleano)solicitarVendedorOuTecnicoAoLancarItem;

            if (valor == null)
            {
                return this;
            }

            // Only this property is written. The other settings held by the factory are not read
            // or changed.
            this.SolicitarVendedorOuTecnicoAoLancarItem = new SolicitarVendedorOuTecnicoAoLancarItem((Boleano)solicitarVendedorOuTecnicoAoLancarItem);

            return this;
        }

        /// <summary>
        /// Sets SolicitarOndeFaturarServicosDavOs from a Boleano. Any other Tipo subtype is
        /// silently skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarOndeFaturarServicosDavOs(Tipo solicitarOndeFaturarServicosDavOs)
        {
            Boleano valor;
            if (!(solicitarOndeFaturarServicosDavOs is Boleano))
            {
                return this;
            }

            valor = (Boleano)solicitarOndeFaturarServicosDavOs;

            if (valor == null)
            {
                return this;
            }

            // Because the method returns the same instance, a chain such as
            // SetarManterItemRemovidoDav(x).SetarSolicitarOndeFaturarContrato(y) keeps building
            // the same factory.
            this.SolicitarOndeFaturarServicosDavOs = new SolicitarOndeFaturarServicosDavOs((Boleano)solicitarOndeFaturarServicosDavOs);

            return this;
        }

        /// <summary>
        /// Sets ManterItemRemovidoDav. Calling it twice with different flags keeps only the second
        /// flag, since each call overwrites the property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarManterItemRemovidoDav(Tipo manterItemRemovidoDav)
        {
            Boleano valor;
            if (!(manterItemRemovidoDav is Boleano))
            {
                return this;
            }

            valor = (Boleano)manterItemRemovidoDav;

            if (valor == null)
            {
                return this;
            }

            // Assigned only after both the type check and the null check have passed.
            this.ManterItemRemovidoDav = new ManterItemRemovidoDav((Boleano)manterItemRemovidoDav);

            return this;
        }

        /// <summary>
        /// Sets SolicitarOndeFaturarContrato from a Boleano.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarOndeFaturarContrato(Tipo solicitarOndeFaturarContrato)
        {
            Boleano valor;
            if (!(solicitarOndeFaturarContrato is Boleano))
            {
                return this;
            }

            valor = (Boleano)solicitarOndeFaturarContrato;

            if (valor == null)
            {
                return this;
            }

            this.SolicitarOndeFaturarContrato = new SolicitarOndeFaturarContrato((Boleano)solicitarOndeFaturarContrato);

            return this;
        }

        /// <summary>
        /// Sets EnviarEmailAutomaticoFaturamentoAutomaticoContrato from a Boleano. As with the
        /// other flags, the method does not inspect the flag's content; it only checks the
        /// argument's type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEnviarEmailAutomaticoFaturamentoAutomaticoContrato(Tipo enviarEmailAutomaticoFaturamentoAutomaticoContrato)
        {
            Boleano valor;
            if (!(enviarEmailAutomaticoFaturamentoAutomaticoContrato is Boleano))
            {
                return this;
            }

            valor = (Boleano)enviarEmailAutomaticoFaturamentoAutomaticoContrato;

            if (valor == null)
            {
                return this;
            }

            this.EnviarEmailAutomaticoFaturamentoAutomaticoContrato = new EnviarEmailAutomaticoFaturamentoAutomaticoContrato((Boleano)enviarEmailAutomaticoFaturamentoAutomaticoContrato);

            return this;
        }

        /// <summary>
        /// The first of the Selecao setters. A Selecao is unpacked into its Key and its Value
        /// instead of being passed whole, and a Boleano argument is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoEntradaAjusteMercadoria(Tipo cfopPadraoEntradaAjusteMercadoria)
        {
            Selecao valor;
            // The test here is against Selecao, not Boleano. Swapping the argument kinds between
            // the two groups of setters turns each call into a silent no-op.
            if (!(cfopPadraoEntradaAjusteMercadoria is Selecao))
            {
                return this;
            }

            valor = (Selecao)cfopPadraoEntradaAjusteMercadoria;

            if (valor == null)
            {
                return this;
            }

            // Key is passed as the first constructor argument and Value as the second, each cast
            // to string. Both are read from the same Selecao instance, so they always come from
            // one selection.
            this.CfopPadraoEntradaAjusteMercadoria = new CfopPadraoEntradaAjusteMercadoria((string)((Selecao)cfopPadraoEntradaAjusteMercadoria).Key, (string)((Selecao)cfopPadraoEntradaAjusteMercadoria).Value);

            return this;
        }

        /// <summary>
        /// Sets CfopPadraoEntrada from a Selecao in the same way as the setter above. The two
        /// properties are independent, so setting one does not fill in the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoEntrada(Tipo cfopPadraoEntrada)
        {
            Selecao valor;
            if (!(cfopPadraoEntrada is Selecao))
            {
                return this;
            }

            valor = (Selecao)cfopPadraoEntrada;

            if (valor == null)
            {
                return this;
            }

            // Key and Value are passed in the same order as in CfopPadraoEntradaAjusteMercadoria.
            this.CfopPadraoEntrada = new CfopPadraoEntrada((string)((Selecao)cfopPadraoEntrada).Key, (string)((Selecao)cfopPadraoEntrada).Value);

            return this;
        }

        /// <summary>
        /// Back to the Boleano pattern, for ImprimirDuplicataUnica.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirDuplicataUnica(Tipo imprimirDuplicataUnica)
        {
            Boleano valor;
            if (!(imprimirDuplicataUnica is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirDuplicataUnica;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirDuplicataUnica = new ImprimirDuplicataUnica((Boleano)imprimirDuplicataUnica);

            return this;
        }

        /// <summary>
        /// Sets ImprimirDadosFatorConversaoSaida from a Boleano. Non-Boleano input leaves the
        /// property unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirDadosFatorConversaoSaida(Tipo imprimirDadosFatorConversaoSaida)
        {
            Boleano valor;
            if (!(imprimirDadosFatorConversaoSaida is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirDadosFatorConversaoSaida;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirDadosFatorConversaoSaida = new ImprimirDadosFatorConversaoSaida((Boleano)imprimirDadosFatorConversaoSaida);

            return this;
        }

        /// <summary>
        /// Sets ImprimirCanhotoDestacavelDav. This property is separate from
        /// ImprimirCanhotoDestacavelDavOs below, and each needs its own call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirCanhotoDestacavelDav(Tipo imprimirCanhotoDestacavelDav)
        {
            Boleano valor;
            if (!(imprimirCanhotoDestacavelDav is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirCanhotoDestacavelDav;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirCanhotoDestacavelDav = new ImprimirCanhotoDestacavelDav((Boleano)imprimirCanhotoDestacavelDav);

            return this;
        }

        /// <summary>
        /// Sets ImprimirCanhotoDestacavelDavOs, independently of the Dav variant above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirCanhotoDestacavelDavOs(Tipo imprimirCanhotoDestacavelDavOs)
        {
            Boleano valor;
            if (!(imprimirCanhotoDestacavelDavOs is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirCanhotoDestacavelDavOs;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirCanhotoDestacavelDavOs = new ImprimirCanhotoDestacavelDavOs((Boleano)imprimirCanhotoDestacavelDavOs);

            return this;
        }

        /// <summary>
        /// Sets ImprimirRecibo40Colunas from a Boleano.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirRecibo40Colunas(Tipo imprimirRecibo40Colunas)
        {
            Boleano valor;
            if (!(imprimirRecibo40Colunas is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirRecibo40Colunas;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirRecibo40Colunas = new ImprimirRecibo40Colunas((Boleano)imprimirRecibo40Colunas);

            return this;
        }

        /// <summary>
        /// Sets ImprimirUmReciboPorDocumentoQuitado from a Boleano.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirUmReciboPorDocumentoQuitado(Tipo imprimirUmReciboPorDocumentoQuitado)
        {
            Boleano valor;
            if (!(imprimirUmReciboPorDocumentoQuitado is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirUmReciboPorDocumentoQuitado;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirUmReciboPorDocumentoQuitado = new ImprimirUmReciboPorDocumentoQuitado((Boleano)imprimirUmReciboPorDocumentoQuitado);

            return this;
        }

        /// <summary>
        /// Sets ImprimirCarne40Colunas from a Boleano. Like every setter here, it returns this
        /// whether or not the value was stored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirCarne40Colunas(Tipo imprimirCarne40Colunas)
        {
            Boleano valor;
            if (!(imprimirCarne40Colunas is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirCarne40Colunas;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirCarne40Colunas = new ImprimirCarne40Colunas((Boleano)imprimirCarne40Colunas);

            return this;
        }

        /// <summary>
        /// Sets ImprimirSaldoDevedorRecibo from a Boleano.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirSaldoDevedorRecibo(Tipo imprimirSaldoDevedorRecibo)
        {
            Boleano valor;
            if (!(imprimirSaldoDevedorRecibo is Boleano))
            {
                return this;
            }

            valor = (Boleano)imprimirSaldoDevedorRecibo;

            if (valor == null)
            {
                return this;
            }

            this.ImprimirSaldoDevedorRecibo = new ImprimirSaldoDevedorRecibo((Boleano)imprimirSaldoDevedorRecibo);

            return this;
        }

        /// <summary>
        /// Sets AnexarBoletoEmailAdimplenteInadimplente from a Boleano.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAnexarBoletoEmailAdimplenteInadimplente(Tipo anexarBoletoEmailAdimplenteInadimplente)
        {
            Boleano valor;
            if (!(anexarBoletoEmailAdimplenteInadimplente is Boleano))
            {
                return this;
            }

            valor = (Boleano)anexarBoletoEmailAdimplenteInadimplente;

            if (valor == null)
            {
                return this;
            }

            this.AnexarBoletoEmailAdimplenteInadimplente = new AnexarBoletoEmailAdimplenteInadimplente((Boleano)anexarBoletoEmailAdimplenteInadimplente);

            return this;
        }

        /// <summary>
        /// The last setter here, and a Selecao one: TabelaPrecoPadrao is built from the selection's
        /// Key and Value, and any other argument type is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTabelaPrecoPadrao(Tipo tabelaPrecoPadrao)
        {
            Selecao valor;
            if (!(tabelaPrecoPadrao is Selecao))
            {
                return this;
            }

            valor = (Selecao)tabelaPrecoPadrao;

            if (valor == null)
            {
                return this;
            }

            // Key goes in first and Value second, each cast to string, matching the order used by
            // the other Selecao setters above.
            this.TabelaPrecoPadrao = new TabelaPrecoPadrao((string)((Selecao)tabelaPrecoPadrao).Key, (string)((Selecao)tabelaPrecoPadrao).Value);

            return this;
        }
    }
}
