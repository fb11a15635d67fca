/*
 * Turns loosely typed setting values into configuration value objects on the factory, covering
 * NF-e DANFE printing flags, self-service order sequence, password panels, service-order paging,
 * consumption tickets, cashback and integration settings. Each setter checks that the incoming
 * Tipo is the concrete kind it expects, wraps that kind's payload in the matching value object and
 * stores it on a factory property. A null argument or one of another kind leaves the property as
 * it was, so no exception is raised for a mismatch. Every setter returns the same instance, so
 * calls can be chained, and a later matching call for the same property replaces the earlier
 * value.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this call into its caller, and virtual lets a
        /// subclass replace the setter. The same pair is applied to each setter below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSequenciaComandaAutoatendimento(Tipo sequenciaComandaAutoatendimento)
        {
            // Only a Selecao is accepted; for any other Tipo, or null, the "as" cast yields null
            // and the property keeps its current value.
            var tipoSelecao = sequenciaComandaAutoatendimento as Selecao;
            if (tipoSelecao != null)
            {
                // The title is read through the base Tipo reference, while the chosen option comes
                // from the Selecao view. The explicit string cast means the value held in Escolha
                // must be a string or null at runtime, or the cast throws.
                SequenciaComandaAutoatendimento = new SequenciaComandaAutoatendimento(
                    sequenciaComandaAutoatendimento.Titulo, (string)tipoSelecao.Escolha);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirCodigoBarrasItemDanfeNfe(Tipo imprimirCodigoBarrasItemDanfeNfe)
        {
            // A Boleano carries the flag; for example, a Boleano with Valor true becomes
            // ImprimirCodigoBarrasItemDanfeNfe(true), while a Texto argument is ignored.
            var tipoBoleano = imprimirCodigoBarrasItemDanfeNfe as Boleano;
            if (tipoBoleano != null)
            {
                ImprimirCodigoBarrasItemDanfeNfe =
                    new ImprimirCodigoBarrasItemDanfeNfe(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirStItemDanfeNfe(Tipo imprimirStItemDanfeNfe)
        {
            var tipoBoleano = imprimirStItemDanfeNfe as Boleano;
            if (tipoBoleano != null)
            {
                ImprimirStItemDanfeNfe =
                    new ImprimirStItemDanfeNfe(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirFcpItemDanfeNfe(Tipo imprimirFcpItemDanfeNfe)
        {
            var tipoBoleano = imprimirFcpItemDanfeNfe as Boleano;
            if (tipoBoleano != null)
            {
                // Same Boleano check as the neighbouring DANFE flags. Only the wrapped type and
                // the target property differ.
                ImprimirFcpItemDanfeNfe = new ImprimirFcpItemDanfeNfe(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirUnidadeQuantidadeTributariaItemDanfeNfe(Tipo imprimirUnidadeQuantidadeTributariaItemDanfeNfe)
        {
            var tipoBoleano = imprimirUnidadeQuantidadeTributariaItemDanfeNfe as Boleano;
            if (tipoBoleano != null)
            {
                ImprimirUnidadeQuantidadeTributariaItemDanfeNfe =
                    new ImprimirUnidadeQuantidadeTributariaItemDanfeNfe(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirNumeroEItemPedidoCompraItemDanfeNfe(
            Tipo imprimirNumeroEItemPedidoCompraItemDanfeNfe)
        {
            var tipoBoleano = imprimirNumeroEItemPedidoCompraItemDanfeNfe as Boleano;
            if (tipoBoleano != null)
            {
                ImprimirNumeroEItemPedidoCompraItemDanfeNfe = new ImprimirNumeroEItemPedidoCompraItemDanfeNfe(tipoBoleano.Valor);
            }
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDescricaoItemAgrupadoAoFaturarDavOs(Tipo descricaoItemAgrupadoAoFaturarDavOs)
        {
            // Texto is required here. The string payload is passed to the value object without
            // trimming or length checks at this level.
            var tipoTexto = descricaoItemAgrupadoAoFaturarDavOs as Texto;
            if (tipoTexto != null)
            {
                DescricaoItemAgrupadoAoFaturarDavOs = new DescricaoItemAgrupadoAoFaturarDavOs(tipoTexto.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirValoresDescritivoConcatenado(Tipo imprimirValoresDescritivoConcatenado)
        {
            var tipoBoleano = imprimirValoresDescritivoConcatenado as Boleano;
            if (tipoBoleano != null)
            {
                ImprimirValoresDescritivoConcatenado = new ImprimirValoresDescritivoConcatenado(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarQuantidadePaineisSenha(Tipo quantidadePaineisSenha)
        {
            // An Inteiro supplies the panel count. Any range rule, such as rejecting zero or
            // negatives, would have to live in QuantidadePaineisSenha, since nothing is checked
            // here.
            var tipoInteiro = quantidadePaineisSenha as Inteiro;
            if (tipoInteiro != null)
            {
                QuantidadePaineisSenha =new QuantidadePaineisSenha(tipoInteiro.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarRegistrosPorPaginaOrdemServico(Tipo registrosPorPaginaOrdemServico)
        {
           // Unlike the Selecao setter, the ComboBox choice is passed through as is, with no cast
           // to string.
           var tipoComboBox = registrosPorPaginaOrdemServico as ComboBox;
            if (tipoComboBox != null)
            {
                RegistrosPorPaginaOrdemServico = new RegistrosPorPaginaOrdemServico(tipoComboBox.Escolha);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUtilizarValidacaoTicketConsumo(
            Tipo utilizarValidacaoTicketConsumo)
        {
            var tipoBoleano = utilizarValidacaoTicketConsumo as Boleano;
            if (tipoBoleano != null)
            {
                UtilizarValidacaoTicketConsumo =
                    new UtilizarValidacaoTicketConsumo(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDiasValidadeCashback(Tipo diasValidadeCashback)
        {
            // The number of days is taken straight from the Inteiro. For example, Valor 30 gives
            // DiasValidadeCashback(30).
            var tipoInteiro = diasValidadeCashback as Inteiro;
            if (tipoInteiro != null)
            {
                DiasValidadeCashback = new DiasValidadeCashback(tipoInteiro.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPermitirSincronizacaoGalsazaPro(Tipo permitirSincronizacaoGalsazaPro)
        {
            var tipoBoleano = permitirSincronizacaoGalsazaPro as Boleano;
            if (tipoBoleano != null)
            {
                PermitirSincronizacaoGalsazaPro = new PermitirSincronizacaoGalsazaPro(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarApiKeyGalsazaPro(Tipo apiKeyGalsazaPro)
        {
            // The API key must arrive as a Texto. A Tipo of any other concrete class is skipped
            // without error.
            var tipoTexto = apiKeyGalsazaPro as Texto;
            if (tipoTexto != null)
            {
                ApiKeyGalsazaPro = new ApiKeyGalsazaPro(tipoTexto.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSecretGalsazaPro(Tipo secretGalsazaPro)
        {
            // The secret is accepted only as a Senha. Its Valor goes directly into
            // SecretGalsazaPro and is not copied anywhere else by this method.
            var tipoSenha = secretGalsazaPro as Senha;
            if (tipoSenha != null)
            {
                SecretGalsazaPro = new SecretGalsazaPro(tipoSenha.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUtilizarShipayDePagar(Tipo utilizarShipayDePagar)
        {
            // A Boleano switches this payment option; for non-Boleano input the previous setting
            // stays in place.
            var tipoBoleano = utilizarShipayDePagar as Boleano;
            if (tipoBoleano != null)
            {
                UtilizarShipayDePagar = new UtilizarShipayDePagar(tipoBoleano.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDiasValidadeTicketConsumo(Tipo diasValidadeTicketConsumo)
        {
            // Validity in days for consumption tickets, stored as the Inteiro payload. This is
            // separate from HoraFinalValidadeTicketConsumo, which is set by its own call.
            var tipoInteiro = diasValidadeTicketConsumo as Inteiro;
            if (tipoInteiro != null)
            {
                DiasValidadeTicketConsumo = new DiasValidadeTicketConsumo(tipoInteiro.Valor);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarHoraFinalValidadeTicketConsumo(
            Tipo horaFinalValidadeTicketConsumo)
        {
            // Only a DataHora is accepted. Its whole Valor is handed over, so any reduction to a
            // time of day must happen inside HoraFinalValidadeTicketConsumo.
            var tipoDataHora = horaFinalValidadeTicketConsumo as DataHora;
            if (tipoDataHora != null)
            {
                HoraFinalValidadeTicketConsumo =
                    new HoraFinalValidadeTicketConsumo(tipoDataHora.Valor);
            }
            // Returning this keeps the chain going even when the argument was rejected, so a
            // caller cannot tell from the return value whether the property changed.
            return this;
        }
    }
}
