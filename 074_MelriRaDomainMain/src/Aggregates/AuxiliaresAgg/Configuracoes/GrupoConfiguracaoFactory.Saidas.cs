/*
 * Collects typed configuration values for a GrupoConfiguracaoFactory, with one setter for each
 * value, and each setter takes a loosely typed Tipo. Every setter checks whether the argument is
 * the single Tipo case it accepts: Texto, Selecao, Boleano or the Decimal case. On a match it
 * wraps that case's payload in a dedicated value object and stores it in a private field of the
 * factory. An argument of any other case, or null, is ignored and leaves the field as it was. Each
 * setter returns the same factory, so calls chain in any order, and repeating a setter replaces
 * the earlier value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Setar Mensagem Via Estabelecimento
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarMensagemViaEstabelecimento(Tipo mensagemViaEstabelecimento)
        {
            // The `is` pattern is false both for null and for any Tipo that is not a Texto, so in
            // those cases nothing is assigned and the field keeps its previous value.
            if (mensagemViaEstabelecimento is Texto mensagemViaEstabelecimentoTexto)
            {
                // Only the Texto's Valor is carried over, into a newly built wrapper on each
                // accepted call, so a second call with another Texto overwrites the first.
                _mensagemViaEstabelecimento = new MensagemViaEstabelecimento(mensagemViaEstabelecimentoTexto.Valor);
            }

            // Returning the factory itself is what allows chaining, e.g.
            // factory.SetarMensagemViaEstabelecimento(a).SetarModeloMensagemDav(b), where each
            // call sees and returns the same instance.
            return this;
        }


        /// <summary>
        /// Setar Administradora Cartao Shipay
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAdministradoraCartaoShipay(Tipo administradoraCartaoShipay)
        {
            // Only a Selecao is accepted here. A Texto or Boleano passed by mistake is silently
            // dropped rather than rejected, so a mismatch in the caller's mapping shows up only as
            // an unchanged field.
            if (administradoraCartaoShipay is Selecao administradoraCartaoShipaySelecao)
            {
                // The selection's Id and Descricao are both copied into the wrapper, in the order
                // the constructor takes them.
                _administradoraCartaoShipay = new AdministradoraCartaoShipay(administradoraCartaoShipaySelecao.Id, administradoraCartaoShipaySelecao.Descricao);
            }

            return this;
        }


        /// <summary>
        /// Setar ObservacaoComprovanteReserva
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarObservacaoComprovanteReserva(Tipo observacaoComprovanteReserva)
        {
            // Same Texto-only rule as the establishment message above: any other case leaves the
            // earlier observation in place.
            if (observacaoComprovanteReserva is Texto observacaoComprovanteReservaTexto)
            {
                _observacaoComprovanteReserva = new ObservacaoComprovanteReserva(observacaoComprovanteReservaTexto.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Observacao Padrao Impresso Generico Animal
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarObservacaoPadraoImpressoGenericoAnimal(Tipo observacaoPadraoImpressoGenericoAnimal)
        {
            // Although the name reads like free text, this value is taken from a Selecao (Id plus
            // Descricao), so a Texto argument is ignored.
            if (observacaoPadraoImpressoGenericoAnimal is Selecao observacaoPadraoImpressoGenericoAnimalSelecao)
            {
                // Both parts of the selection are stored together; there is no path here that sets
                // only one of them.
                _observacaoPadraoImpressoGenericoAnimal = new ObservacaoPadraoImpressoGenericoAnimal(observacaoPadraoImpressoGenericoAnimalSelecao.Id, observacaoPadraoImpressoGenericoAnimalSelecao.Descricao);
            }

            return this;
        }


        /// <summary>
        /// Setar Adicionar Observacao Contrato Nfse
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAdicionarObservacaoContratoNfse(Tipo adicionarObservacaoContratoNfse)
        {
            // Boolean settings accept only the Boleano case. A Boleano whose Valor is false is
            // still a match and is stored, so false overwrites an earlier true, whereas a
            // non-Boleano argument overwrites nothing.
            if (adicionarObservacaoContratoNfse is Boleano adicionarObservacaoContratoNfseBoleano)
            {
                _adicionarObservacaoContratoNfse = new AdicionarObservacaoContratoNfse(adicionarObservacaoContratoNfseBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Limitar Utilizacao Valor Cashback
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarLimitarUtilizacaoValorCashback(Tipo limitarUtilizacaoValorCashback)
        {
            // Only the on/off flag is stored here. The percentage is set by the separate setter
            // below, and neither method reads the other's field, so either can be called without
            // the other.
            if (limitarUtilizacaoValorCashback is Boleano limitarUtilizacaoValorCashbackBoleano)
            {
                _limitarUtilizacaoValorCashback = new LimitarUtilizacaoValorCashback(limitarUtilizacaoValorCashbackBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Percentual Limite Valor Utilizacao CashBack
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPercentualLimiteValorUtilizacaoCashBack(Tipo percentualLimiteValorUtilizacaoCashBack)
        {
            // Only the Decimal case matches, so a number sent as Texto is ignored. Valor reaches
            // the wrapper unchanged, with no range check in this method, e.g. 150 is passed on as
            // 150.
            if (percentualLimiteValorUtilizacaoCashBack is Decimal percentualLimiteValorUtilizacaoCashBackDecimal)
            {
                _percentualLimiteValorUtilizacaoCashBack = new PercentualLimiteValorUtilizacaoCashBack(percentualLimiteValorUtilizacaoCashBackDecimal.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Imprimir Imagem Produto Orcamento
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirImagemProdutoOrcamento(Tipo imprimirImagemProdutoOrcamento)
        {
            // Follows the Boleano-only rule. It is independent of the image-printing settings that
            // follow, and each one is kept in its own field.
            if (imprimirImagemProdutoOrcamento is Boleano imprimirImagemProdutoOrcamentoBoleano)
            {
                _imprimirImagemProdutoOrcamento = new ImprimirImagemProdutoOrcamento(imprimirImagemProdutoOrcamentoBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Solicitar Impressao Imagens Itens Movimentacao
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarImpressaoImagensItensMovimentacao(Tipo solicitarImpressaoImagensItensMovimentacao)
        {
            // Independent Boleano flag: setting it does not touch the DAV/OS attachment flag in
            // the next setter, even though both concern printing images.
            if (solicitarImpressaoImagensItensMovimentacao is Boleano solicitarImpressaoImagensItensMovimentacaoBoleano)
            {
                _solicitarImpressaoImagensItensMovimentacao = new SolicitarImpressaoImagensItensMovimentacao(solicitarImpressaoImagensItensMovimentacaoBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Solicitar Impressao Imagens Anexas Dav Os
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSolicitarImpressaoImagensAnexasDavOs(Tipo solicitarImpressaoImagensAnexasDavOs)
        {
            // Same Boleano pattern; a null argument fails the match and leaves the flag as it was.
            if (solicitarImpressaoImagensAnexasDavOs is Boleano solicitarImpressaoImagensAnexasDavOsBoleano)
            {
                _solicitarImpressaoImagensAnexasDavOs = new SolicitarImpressaoImagensAnexasDavOs(solicitarImpressaoImagensAnexasDavOsBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Imprimir Dados De Tributacao No Item
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirDadosDeTributacaoNoItem(Tipo imprimirDadosDeTributacaoNoItem)
        {
            // Stores the flag as given. Nothing in this method ties it to the DANFE suppression
            // flags below.
            if (imprimirDadosDeTributacaoNoItem is Boleano imprimirDadosDeTributacaoNoItemBoleano)
            {
                _imprimirDadosDeTributacaoNoItem = new ImprimirDadosDeTributacaoNoItem(imprimirDadosDeTributacaoNoItemBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Suprimir Total Nota Danfe Simplificado Etiqueta
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSuprimirTotalNotaDanfeSimplificadoEtiqueta(Tipo suprimirTotalNotaDanfeSimplificadoEtiqueta)
        {
            // Boleano only; the value is passed straight into the wrapper's constructor without
            // transformation.
            if (suprimirTotalNotaDanfeSimplificadoEtiqueta is Boleano suprimirTotalNotaDanfeSimplificadoEtiquetaBoleano)
            {
                _suprimirTotalNotaDanfeSimplificadoEtiqueta = new SuprimirTotalNotaDanfeSimplificadoEtiqueta(suprimirTotalNotaDanfeSimplificadoEtiquetaBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Suprimir Totais Reforma Tributaria Danfe Nfe
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSuprimirTotaisReformaTributariaDanfeNfe(Tipo suprimirTotaisReformaTributariaDanfeNfe)
        {
            // Separate from the simplified DANFE flag above, so each must be set on its own.
            if (suprimirTotaisReformaTributariaDanfeNfe is Boleano suprimirTotaisReformaTributariaDanfeNfeBoleano)
            {
                _suprimirTotaisReformaTributariaDanfeNfe = new SuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributariaDanfeNfeBoleano.Valor);
            }

            return this;
        }


        /// <summary>
        /// Setar Modelo Mensagem Dav
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemDav(Tipo modeloMensagemDav)
        {
            // The message-template setters below all take a Selecao and store Id and Descricao.
            // Each writes a different field, so setting the DAV template leaves the DAV/OS, budget
            // and electronic invoice templates untouched.
            if (modeloMensagemDav is Selecao modeloMensagemDavSelecao)
            {
                _modeloMensagemDav = new ModeloMensagemDav(modeloMensagemDavSelecao.Id, modeloMensagemDavSelecao.Descricao);
            }

            return this;
        }


        /// <summary>
        /// Setar Modelo Mensagem Dav Os
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemDavOs(Tipo modeloMensagemDavOs)
        {
            // Distinct from SetarModeloMensagemDav even though the names differ only by the
            // suffix. Passing the same Selecao to both stores two separate wrapper objects.
            if (modeloMensagemDavOs is Selecao modeloMensagemDavOsSelecao)
            {
                _modeloMensagemDavOs = new ModeloMensagemDavOs(modeloMensagemDavOsSelecao.Id, modeloMensagemDavOsSelecao.Descricao);
            }

            return this;
        }


        /// <summary>
        /// Setar Modelo Mensagem Orcamento
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemOrcamento(Tipo modeloMensagemOrcamento)
        {
            // Selecao only; a non-matching argument keeps any template chosen by an earlier call.
            if (modeloMensagemOrcamento is Selecao modeloMensagemOrcamentoSelecao)
            {
                _modeloMensagemOrcamento = new ModeloMensagemOrcamento(modeloMensagemOrcamentoSelecao.Id, modeloMensagemOrcamentoSelecao.Descricao);
            }

            return this;
        }


        /// <summary>
        /// Setar Modelo Mensagem Nota Fiscal Eletronica
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemNotaFiscalEletronica(Tipo modeloMensagemNotaFiscalEletronica)
        {
            // Same Selecao rule as the other template setters, storing into its own field.
            if (modeloMensagemNotaFiscalEletronica is Selecao modeloMensagemNotaFiscalEletronicaSelecao)
            {
                _modeloMensagemNotaFiscalEletronica = new ModeloMensagemNotaFiscalEletronica(modeloMensagemNotaFiscalEletronicaSelecao.Id, modeloMensagemNotaFiscalEletronicaSelecao.Descricao);
            }

            // As with every setter here, the factory is returned whether or not the argument
            // matched, so a caller cannot tell from the return value if anything was stored.
            return this;
        }
    }
}
