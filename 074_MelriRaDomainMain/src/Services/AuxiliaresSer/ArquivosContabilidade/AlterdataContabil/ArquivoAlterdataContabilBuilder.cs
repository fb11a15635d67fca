/*
 * Turns a sequence of account movements into an Alterdata accounting file object, with one entry
 * per movement. A single shared builder comes from GetInstance. The caller supplies movements
 * through ComMovimentosConta and then calls Build, which maps each movement to a Lancamento and
 * attaches them to one shared ArquivoAlterdataContabil. Dispose clears both shared fields, so the
 * next GetInstance starts with a fresh builder and a fresh file.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.AlterdataContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.AlterdataContabil
{
    /// <summary>
    /// Lazily created singleton. Its file object and the instance itself live in static fields, so
    /// every caller that uses GetInstance shares the same state until Dispose runs.
    /// </summary>
    public class ArquivoAlterdataContabilBuilder
    {
        /// <summary>
        /// Created once in the private constructor. Every Build on the same instance attaches
        /// entries to this same object, and Dispose sets it to null.
        /// </summary>
        private static ArquivoAlterdataContabil _Obj;
        /// <summary>
        /// Stays null until the first GetInstance, and becomes null again after Dispose.
        /// </summary>
        private static ArquivoAlterdataContabilBuilder _Instance;
        /// <summary>
        /// Input for Build. It is held as given, without copying, and it must be set before Build,
        /// because Select on a null source throws ArgumentNullException.
        /// </summary>
        public virtual IEnumerable<MovimentoConta> MovimentosConta { get; protected set; }

        /// <summary>
        /// Private, so the only way to create an instance is GetInstance. Each new instance also
        /// replaces the shared file object.
        /// </summary>
        private ArquivoAlterdataContabilBuilder()
        {
            _Obj = ArquivoAlterdataContabil.Criar();
        }

        public static ArquivoAlterdataContabilBuilder GetInstance()
        {
            // The first call builds the instance and stores it. Later calls return that stored
            // instance until Dispose clears the field.
            return _Instance ?? (_Instance = new ArquivoAlterdataContabilBuilder());
        }

        /// <summary>
        /// Replaces any earlier sequence rather than adding to it. It returns the builder so Build
        /// can be chained right after.
        /// </summary>
        public virtual ArquivoAlterdataContabilBuilder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta)
        {
            MovimentosConta = movimentosConta;
            return this;
        }

        /// <summary>
        /// Maps every movement to one entry and hands the whole set to the shared file object.
        /// </summary>
        public virtual ArquivoAlterdataContabil Build()
        {
            // The side of the movement picks which account and cost-centre codes are filled. For a
            // Debito whose PlanoConta code is "1.1", the debit account becomes "1.1" and the
            // credit account becomes "". If that Debito has no PlanoConta, the debit account is
            // null and the credit account is still "". Cost centres follow the same rule, and a
            // movement that is neither Debito nor Credito gets "" on both sides. CreditoDebito
            // must not be null, because ValorEditavel is read from it without a check. The history
            // code comes from Conta and is null when Conta is null. The query is lazy, so this
            // mapping runs only when the sequence is enumerated.
            var lancamentos = MovimentosConta.Select(movimentoConta => Lancamento.Criar().ComCodigoLancamentoAutomatico(null)
                                                                                         .ComCodigoContaDebito(
                                                                                             movimentoConta.CreditoDebito is Debito
                                                                                                 ? (movimentoConta.PlanoConta != null
                                                                                                     ? HelperString.ToStringEmptyWhenNull(
                                                                                                         movimentoConta.PlanoConta.CodigoContabil)
                                                                                                     : null)
                                                                                                 : string.Empty)
                                                                                         .ComCodigoContaCredito(
                                                                                             movimentoConta.CreditoDebito is Credito
                                                                                                 ? (movimentoConta.PlanoConta != null
                                                                                                     ? HelperString.ToStringEmptyWhenNull(
                                                                                                         movimentoConta.PlanoConta.CodigoContabil)
                                                                                                     : null)
                                                                                                 : string.Empty)
                                                                                         .ComDataLancamento(
                                                                                             movimentoConta
                                                                                                 .DataHoraCompetencia)
                                                                                         .ComValorLancamento(
                                                                                             movimentoConta
                                                                                                 .CreditoDebito
                                                                                                 .ValorEditavel)
                                                                                         .ComCodigoHistorico(
                                                                                             movimentoConta.Conta != null
                                                                                                 ? HelperString
                                                                                                     .ToStringEmptyWhenNull(
                                                                                                         movimentoConta
                                                                                                             .Conta
                                                                                                             .CodigoContabil)
                                                                                                 : null)
                                                                                         .ComDescricaoHistorico(
                                                                                             movimentoConta
                                                                                                 .Descricao)
                                                                                         .ComCodigoCentroCustoDebito(
                                                                                             movimentoConta
                                                                                                         .CreditoDebito is
                                                                                                     Debito
                                                                                                 ? (movimentoConta.CentroCusto != null
                                                                                                     ? HelperString
                                                                                                         .ToStringEmptyWhenNull(
                                                                                                             movimentoConta
                                                                                                                 .CentroCusto
                                                                                                                 .CodigoContabil)
                                                                                                     : null)
                                                                                                 : string.Empty)
                                                                                         .ComCodigoCentroCustoCredito(
                                                                                             movimentoConta
                                                                                                         .CreditoDebito is
                                                                                                     Credito
                                                                                                 ? (movimentoConta.CentroCusto != null
                                                                                                     ? HelperString
                                                                                                         .ToStringEmptyWhenNull(
                                                                                                             movimentoConta
                                                                                                                 .CentroCusto
                                                                                                                 .CodigoContabil)
                                                                                                     : null)
                                                                                                 : string.Empty)
                                                                                         .ComNumeroDocumento(
                                                                                             movimentoConta
                                                                                                 .Documento));

            // The result is whatever ComLancamentos returns on the shared file object. Repeated
            // Build calls therefore act on that same object, not on a new one.
            return _Obj.ComLancamentos(lancamentos.ToListEmptyWhenNull());
        }

        /// <summary>
        /// Resets the singleton so the next GetInstance creates a new builder and a new file
        /// object. A reference to the old builder kept after this point has a null _Obj, so callers
        /// should get a fresh instance from GetInstance before they call Build again.
        /// </summary>
        public virtual void Dispose()
        {
            // Clearing this first means that even a kept reference no longer reaches the old file.
            _Obj = null;
            // With this cleared, the next GetInstance runs the constructor again.
            _Instance = null;
        }
    }
}
