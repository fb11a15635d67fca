/*
 * Fills in one configuration group through chained setters. Each setter takes a general Tipo
 * value, checks whether it is the expected kind, and if so wraps its data in a dedicated value
 * type stored on the factory's matching property. Selection-style settings read opcaoSelecionada
 * and opcoesSelecao from a Selecao, and on/off settings read booleVal from a Boleano. Every setter
 * returns the same factory instance, and no setter reads another's property, so calls can be
 * chained in any order. A later call for the same setting replaces the earlier value, while input
 * of another kind, or null, is ignored.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Returns this unchanged when the argument is not a Selecao; a null argument also fails
        /// the pattern test, so passing null is a silent no-op rather than an exception.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailDavOs(Tipo modeloEmailDavOs)
        {
            if (!(modeloEmailDavOs is Selecao _modeloEmailDavOs)) return this;
            if (_modeloEmailDavOs != null)
            {
                // A fresh ModeloEmailDavOs is built from the selected option and the option list,
                // overwriting whatever was stored; calling the setter twice with selections A then
                // B keeps only B.
                ModeloEmailDavOs = new ModeloEmailDavOs(_modeloEmailDavOs.opcaoSelecionada, _modeloEmailDavOs.opcoesSelecao);
            }
            // Returning the factory itself allows chains such as
            // SetarModeloEmailDavOs(a).SetarModeloEmailOrcamento(b) in a single expression.
            return this;
        }

        /// <summary>
        /// Same shape as SetarModeloEmailDavOs but targets ModeloEmailComprovanteEntrega; passing a
        /// Boleano here matches nothing and leaves the property as it was.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailComprovanteEntrega(Tipo modeloEmailComprovanteEntrega)
        {
            if (!(modeloEmailComprovanteEntrega is Selecao _modeloEmailComprovanteEntrega)) return this;
            if (_modeloEmailComprovanteEntrega != null)
            {
                // Both the chosen option and the full list of options are forwarded, so the stored
                // value carries the available choices along with the pick.
                ModeloEmailComprovanteEntrega = new ModeloEmailComprovanteEntrega(_modeloEmailComprovanteEntrega.opcaoSelecionada, _modeloEmailComprovanteEntrega.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Declared virtual like every setter here, so a derived factory can override it to check
        /// or alter the selection before it reaches ModeloEmailOrcamento.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailOrcamento(Tipo modeloEmailOrcamento)
        {
            if (!(modeloEmailOrcamento is Selecao _modeloEmailOrcamento)) return this;
            if (_modeloEmailOrcamento != null)
            {
                ModeloEmailOrcamento = new ModeloEmailOrcamento(_modeloEmailOrcamento.opcaoSelecionada, _modeloEmailOrcamento.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Selection setter for ModeloEmailNotaFiscalEletronica, independent of the cancelled
        /// variant set further down; setting one leaves the other untouched.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailNotaFiscalEletronica(Tipo modeloEmailNotaFiscalEletronica)
        {
            if (!(modeloEmailNotaFiscalEletronica is Selecao _modeloEmailNotaFiscalEletronica)) return this;
            if (_modeloEmailNotaFiscalEletronica != null)
            {
                ModeloEmailNotaFiscalEletronica = new ModeloEmailNotaFiscalEletronica(_modeloEmailNotaFiscalEletronica.opcaoSelecionada, _modeloEmailNotaFiscalEletronica.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Stores into ModeloEmailNotaFiscalServicoEletronica only when given a Selecao; otherwise
        /// the chain continues with no change.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailNotaFiscalServicoEletronica(Tipo modeloEmailNotaFiscalServicoEletronica)
        {
            if (!(modeloEmailNotaFiscalServicoEletronica is Selecao _modeloEmailNotaFiscalServicoEletronica)) return this;
            if (_modeloEmailNotaFiscalServicoEletronica != null)
            {
                ModeloEmailNotaFiscalServicoEletronica = new ModeloEmailNotaFiscalServicoEletronica(_modeloEmailNotaFiscalServicoEletronica.opcaoSelecionada, _modeloEmailNotaFiscalServicoEletronica.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// The cancelled variant has its own property and value type, so it must be set by its own
        /// call.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailNotaFiscalServicoEletronicaCancelada(Tipo modeloEmailNotaFiscalServicoEletronicaCancelada)
        {
            if (!(modeloEmailNotaFiscalServicoEletronicaCancelada is Selecao _modeloEmailNotaFiscalServicoEletronicaCancelada)) return this;
            if (_modeloEmailNotaFiscalServicoEletronicaCancelada != null)
            {
                ModeloEmailNotaFiscalServicoEletronicaCancelada = new ModeloEmailNotaFiscalServicoEletronicaCancelada(_modeloEmailNotaFiscalServicoEletronicaCancelada.opcaoSelecionada, _modeloEmailNotaFiscalServicoEletronicaCancelada.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Same Selecao check and rebuild as the other selection setters, targeting
        /// ModeloEmailCupomFiscalEletronico.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailCupomFiscalEletronico(Tipo modeloEmailCupomFiscalEletronico)
        {
            if (!(modeloEmailCupomFiscalEletronico is Selecao _modeloEmailCupomFiscalEletronico)) return this;
            if (_modeloEmailCupomFiscalEletronico != null)
            {
                ModeloEmailCupomFiscalEletronico = new ModeloEmailCupomFiscalEletronico(_modeloEmailCupomFiscalEletronico.opcaoSelecionada, _modeloEmailCupomFiscalEletronico.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Wraps the selection into a new ModeloEmailCartaCorrecao; the argument's fields are read
        /// once, at the moment of the call.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailCartaCorrecao(Tipo modeloEmailCartaCorrecao)
        {
            if (!(modeloEmailCartaCorrecao is Selecao _modeloEmailCartaCorrecao)) return this;
            if (_modeloEmailCartaCorrecao != null)
            {
                ModeloEmailCartaCorrecao = new ModeloEmailCartaCorrecao(_modeloEmailCartaCorrecao.opcaoSelecionada, _modeloEmailCartaCorrecao.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Separate from SetarModeloEmailNotaFiscalEletronica above; each needs its own Selecao.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailNotaFiscalEletronicaCancelada(Tipo modeloEmailNotaFiscalEletronicaCancelada)
        {
            if (!(modeloEmailNotaFiscalEletronicaCancelada is Selecao _modeloEmailNotaFiscalEletronicaCancelada)) return this;
            if (_modeloEmailNotaFiscalEletronicaCancelada != null)
            {
                ModeloEmailNotaFiscalEletronicaCancelada = new ModeloEmailNotaFiscalEletronicaCancelada(_modeloEmailNotaFiscalEletronicaCancelada.opcaoSelecionada, _modeloEmailNotaFiscalEletronicaCancelada.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Targets ModeloEmailCupomFiscalEletronicoCancelado, distinct from the non-cancelled
        /// property set earlier.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailCupomFiscalEletronicoCancelado(Tipo modeloEmailCupomFiscalEletronicoCancelado)
        {
            if (!(modeloEmailCupomFiscalEletronicoCancelado is Selecao _modeloEmailCupomFiscalEletronicoCancelado)) return this;
            if (_modeloEmailCupomFiscalEletronicoCancelado != null)
            {
                ModeloEmailCupomFiscalEletronicoCancelado = new ModeloEmailCupomFiscalEletronicoCancelado(_modeloEmailCupomFiscalEletronicoCancelado.opcaoSelecionada, _modeloEmailCupomFiscalEletronicoCancelado.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Selection setter for ModeloEmailPedidoCompra; ModeloMensagemPedidoCompra right below is
        /// a separate property with its own setter.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloEmailPedidoCompra(Tipo modeloEmailPedidoCompra)
        {
            if (!(modeloEmailPedidoCompra is Selecao _modeloEmailPedidoCompra)) return this;
            if (_modeloEmailPedidoCompra != null)
            {
                ModeloEmailPedidoCompra = new ModeloEmailPedidoCompra(_modeloEmailPedidoCompra.opcaoSelecionada, _modeloEmailPedidoCompra.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// Last of the Selecao-based setters; same no-op on any other input kind.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarModeloMensagemPedidoCompra(Tipo modeloMensagemPedidoCompra)
        {
            if (!(modeloMensagemPedidoCompra is Selecao _modeloMensagemPedidoCompra)) return this;
            if (_modeloMensagemPedidoCompra != null)
            {
                ModeloMensagemPedidoCompra = new ModeloMensagemPedidoCompra(_modeloMensagemPedidoCompra.opcaoSelecionada, _modeloMensagemPedidoCompra.opcoesSelecao);
            }
            return this;
        }

        /// <summary>
        /// First of the on/off setters: the argument must be a Boleano, and only its booleVal is
        /// carried into the new PermitirEstoqueNegativo value.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarPermitirEstoqueNegativo(Tipo permitirEstoqueNegativo)
        {
            if (!(permitirEstoqueNegativo is Boleano _permitirEstoqueNegativo)) return this;
            if (_permitirEstoqueNegativo != null)
            {
                PermitirEstoqueNegativo = new PermitirEstoqueNegativo(_permitirEstoqueNegativo.booleVal);
            }
            return this;
        }

        /// <summary>
        /// Stored apart from PermitirEstoqueNegativo, so setting it true does not change the
        /// general flag, and each one needs its own call.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarPermitirEstoqueNegativoDocumentoAuxiliarVenda(Tipo permitirEstoqueNegativoDocumentoAuxiliarVenda)
        {
            if (!(permitirEstoqueNegativoDocumentoAuxiliarVenda is Boleano _permitirEstoqueNegativoDocumentoAuxiliarVenda)) return this;
            if (_permitirEstoqueNegativoDocumentoAuxiliarVenda != null)
            {
                PermitirEstoqueNegativoDocumentoAuxiliarVenda = new PermitirEstoqueNegativoDocumentoAuxiliarVenda(_permitirEstoqueNegativoDocumentoAuxiliarVenda.booleVal);
            }
            return this;
        }

        /// <summary>
        /// A Selecao passed here is ignored even if it describes a yes/no choice; only a Boleano
        /// updates EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarEvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento(Tipo evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento)
        {
            if (!(evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento is Boleano _evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento)) return this;
            if (_evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento != null)
            {
                EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento = new EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento(_evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.booleVal);
            }
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarAlertarQuantidadeMinimaMaximaAtingida(Tipo alertarQuantidadeMinimaMaximaAtingida)
        {
            if (!(alertarQuantidadeMinimaMaximaAtingida is Boleano _alertarQuantidadeMinimaMaximaAtingida )) return this;
            if (_alertarQuantidadeMinimaMaximaAtingida  != null)
            {
                // The new value copies booleVal from the Boleano; calling with true and then false
                // leaves the stored value holding false.
                AlertarQuantidadeMinimaMaximaAtingida = new AlertarQuantidadeMinimaMaximaAtingida(_alertarQuantidadeMinimaMaximaAtingida.booleVal);
            }
            return this;
        }

        /// <summary>
        /// Last on/off setter; like the rest, it returns the factory whether or not the argument
        /// was applied, so callers cannot tell from the result if anything changed.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarAlertarClienteInadimplente(Tipo alertarClienteInadimplente)
        {
            if (!(alertarClienteInadimplente is Boleano _alertarClienteInadimplente )) return this;
            if (_alertarClienteInadimplente  != null)
            {
                AlertarClienteInadimplente = new AlertarClienteInadimplente(_alertarClienteInadimplente.booleVal);
            }
            return this;
        }
    }
}
