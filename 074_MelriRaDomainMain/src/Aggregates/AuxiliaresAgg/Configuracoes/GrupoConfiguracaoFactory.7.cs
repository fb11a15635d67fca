/*
 * Fills a configuration-group factory one setting at a time through fluent setters. Each setter
 * takes the general Tipo value and narrows it with an as-cast to the concrete kind that setting
 * needs: Boleano, ComboBox, Texto or Selecao. It then wraps the extracted value in the matching
 * setting object held by the factory. Every setter returns the same factory instance, so calls can
 * be chained in any order, and a later call for the same setting replaces the earlier object. When
 * EhNulo is true for the cast result, the setter leaves its field as it was and still returns the
 * factory, so no error is raised.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
	    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this setter into its callers. Because the method
        /// is virtual, a subclass may override it, but chained callers depend on the override still
        /// returning the factory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarNumeroMesaAoAbrirConta(Tipo solicitarNumeroMesaAoAbrirConta) {
            // The as-cast gives null both for a null argument and for a Tipo of another kind. For
            // example, a Texto passed here leads to the early return, and the setting quietly
            // keeps its prior value.
            Boleano valor = solicitarNumeroMesaAoAbrirConta as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            // The bool from Valor() is wrapped in a new setting object on every call, overwriting
            // whatever the field held before; nothing is merged with the earlier value.
            gSMI7fRDw3M = new SolicitarNumeroMesaAoAbrirConta(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarPessoaAoAbrirMesaConta(Tipo solicitarPessoaAoAbrirMesaConta) {
            // The Boleano pattern is the same as above, so a mistyped argument is skipped rather
            // than rejected.
            Boleano valor = solicitarPessoaAoAbrirMesaConta as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            // Calling this setter twice, with true and then false, leaves only the false setting
            // on the factory.
            hG1I7oTyUE9 = new SolicitarPessoaAoAbrirMesaConta(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAgruparItensConferenciaMesaContaCliente(Tipo agruparItensConferenciaMesaContaCliente)
        {
            // Only a Boleano instance gets past the guard below; any other Tipo subtype returns
            // the factory unchanged.
            Boleano valor = agruparItensConferenciaMesaContaCliente as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            r31IKgD9pAg = new AgruparItensConferenciaMesaContaCliente(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAgruparItensImportacaoPontoDeVendas(Tipo agruparItensImportacaoPontoDeVendas) 
            {
            // The setters do not depend on one another, so this one may be called before or after
            // any other.
            Boleano valor = agruparItensImportacaoPontoDeVendas as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            mynIKSDJVvV = new AgruparItensImportacaoPontoDeVendas(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(Tipo permitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto)
        {
            // This setting follows the same early return, so the caller cannot tell from the
            // return value whether it was applied.
            Boleano valor = permitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            nhIIKZ2clhS = new PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarInformacaoCodigoBarras(Tipo informacaoCodigoBarras)
        {
            // ComboBox values are read with PegarValor, not Valor, so the setting stores the
            // selected entry rather than a bool.
            ComboBox valor = informacaoCodigoBarras as ComboBox;
            if (valor.EhNulo()) {
                return this;
            }

            mD3IKqUnRdg = new InformacaoCodigoBarras(valor.PegarValor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDigitosCodigoInformacaoCodigoBarras(Tipo digitosCodigoInformacaoCodigoBarras)
        {
            // A Boleano or Texto passed here fails the ComboBox cast and leaves this setting
            // untouched.
            ComboBox valor = digitosCodigoInformacaoCodigoBarras as ComboBox;
            if (valor.EhNulo()) {
                return this;
            }

            // The chosen entry is passed through unchanged; any check on its range would belong to
            // the setting's constructor.
            chYIK1KoohS = new DigitosCodigoInformacaoCodigoBarras(valor.PegarValor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarClienteAberturaDocumentoFiscal(Tipo solicitarClienteAberturaDocumentoFiscal)
        {
            Boleano valor = solicitarClienteAberturaDocumentoFiscal as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            RIGIK49NdSv = new SolicitarClienteAberturaDocumentoFiscal(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarVendedorAberturaDocumentoFiscal(
Tipo solicitarVendedorAberturaDocumentoFiscal) {
            Boleano valor = solicitarVendedorAberturaDocumentoFiscal as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            YCCIKz32IkC = new SolicitarVendedorAberturaDocumentoFiscal(valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImagemPontoDeVenda(Tipo imagemPontoDeVenda)
        {
            // Texto is the only accepted kind here; a ComboBox holding the same text would be
            // ignored.
            Texto valor = imagemPontoDeVenda as Texto;
            if (valor.EhNulo()) {
                return this;
            }

            // The explicit string cast means the value held by the Texto must be a string at run
            // time, or the cast fails.
            NMqImrvpNDU = new ImagemPontoDeVenda((System.String)valor.Valor());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloEmailCobrancaInadimplente(Tipo modeloEmail)
        {
            // Selecao carries two parts, a value and a selection, and both are read from the same
            // instance.
            Selecao valor = modeloEmail as Selecao;
            if (valor.EhNulo()) {
                return this;
            }

            // The order of the arguments matters: PegarValor goes first and PegarSelecao second.
            // Swapping them would store each part in the other's slot without a compile error,
            // since both are cast to string.
            uK7ImyTIbPY = new ModeloEmailCobrancaInadimplente((System.String)valor.PegarValor(), (System.String)valor.PegarSelecao());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloEmailCobrancaAdimplente(Tipo modeloEmail)
        {
            Selecao valor = modeloEmail as Selecao;
            if (valor.EhNulo()) {
                return this;
            }

            // This is the same two-part read as the previous setter, but the result is stored in a
            // separate field, so the two models never overwrite each other.
            PUpImeDFlZC = new ModeloEmailCobrancaAdimplente((System.String)valor.PegarValor(), (System.String)valor.PegarSelecao());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloEmailConhecimentoTransporteEletronico(Tipo modeloEmail)
        {
            Selecao valor = modeloEmail as Selecao;
            if (valor.EhNulo()) {
                return this;
            }

            // Each model setter creates its own setting type, so passing one Selecao to two
            // setters produces two independent objects.
            FAfImb1Ybd4 = new ModeloEmailConhecimentoTransporteEletronico((System.String)valor.PegarValor(), (System.String)valor.PegarSelecao());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloEmailConhecimentoTransporteEletronicoCancelado(Tipo modeloEmail)
        {
            Selecao valor = modeloEmail as Selecao;
            if (valor.EhNulo()) {
                return this;
            }

            // If either part of the Selecao is not a string at run time, the string casts throw
            // instead of skipping, unlike the type-mismatch case at the top.
            ilyImGK7GDU = new ModeloEmailConhecimentoTransporteEletronicoCancelado((System.String)valor.PegarValor(), (System.String)valor.PegarSelecao());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloEmailManifestoEletronicoDocumentoFiscal(Tipo modeloEmail)
        {
            Selecao valor = modeloEmail as Selecao;
            if (valor.EhNulo()) {
                return this;
            }

            // The guard only covers the Selecao as a whole; empty parts inside it still pass
            // through to the constructor.
            BNIImoncn1y = new ModeloEmailManifestoEletronicoDocumentoFiscal((System.String)valor.PegarValor(), (System.String)valor.PegarSelecao());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoSaidaAjusteMercadoria(Tipo cfopPadraoSaidaAjusteMercadoria)
        {
            Selecao valor = cfopPadraoSaidaAjusteMercadoria as Selecao;
            if (valor.EhNulo()) {
                return this;
            }

            // The same Selecao shape is reused for a non-email setting, so the setters are told
            // apart by method, not by input type.
            AZIImC3GpHk = new CfopPadraoSaidaAjusteMercadoria((System.String)valor.PegarValor(), (System.String)valor.PegarSelecao());
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(Tipo adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida)
        {
            // This is the last Boleano setter, and it keeps the same skip-on-EhNulo rule as the
            // rest.
            Boleano valor = adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida as Boleano;
            if (valor.EhNulo()) {
                return this;
            }

            // The setting object is replaced whole, so its value comes only from this argument.
            LQbImlBnX40 = new AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(valor.Valor());
            return this;
        }

    }
}
