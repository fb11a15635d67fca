/*
 * Holds the per-company server configuration as one record. It is keyed by a company ObjectId and
 * made of six configuration groups. The checked constructor requires all six groups and a
 * non-default company id. The parameterless constructor skips those checks.
 * AtualizarConfiguracaoPadrao merges values from a default instance into this one and its groups.
 * Valido then reports whether every group is fully populated.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    [CollectionName("ConfiguracoesServidor")]
    public class ConfiguracaoServidor : EntityBase, IEntityEmpresa
    {
        [UniqueProperty("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual NFe NFe { get; protected set; }

        public virtual Geral Geral { get; protected set; }

        public virtual Revenda Revenda { get; protected set; }

        public virtual Backup Backup { get; protected set; }

        public virtual Catraca Catraca { get; protected set; }

        public virtual RotinaAutomatizada RotinaAutomatizada { get; protected set; }

        /// <summary>
        /// Performs no validation, so the company id may be default and every group may be null.
        /// </summary>
        public ConfiguracaoServidor()
        {
        }

        public ConfiguracaoServidor(ObjectId empresaReferencia, NFe nfe, Geral geral, Revenda revenda,
                                    Backup backup, Catraca catraca, RotinaAutomatizada rotinaAutomatizada, ObjectId id = default(ObjectId))
        {
            // Id is set before the assertions, so a failing assertion leaves an object that
            // already has its id.
            Id = id;

            // The message labels this argument "Emitente", not "EmpresaReferencia"; the check
            // itself is on the company id.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(nfe, string.Format(Messages.exception_NaoPodeSerNulo, "NFe", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(geral, string.Format(Messages.exception_NaoPodeSerNulo, "Geral", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(revenda, string.Format(Messages.exception_NaoPodeSerNulo, "Revenda", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(backup, string.Format(Messages.exception_NaoPodeSerNulo, "Backup", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(catraca, string.Format(Messages.exception_NaoPodeSerNulo, "Catraca", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(rotinaAutomatizada, string.Format(Messages.exception_NaoPodeSerNulo, "RotinaAutomatizada", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            NFe = nfe;
            Geral = geral;
            Revenda = revenda;
            Backup = backup;
            Catraca = catraca;
            RotinaAutomatizada = rotinaAutomatizada;
        }

        /// <summary>
        /// Mutates this instance and returns it, so calls can be chained; the default must be
        /// non-null, since its groups are read directly.
        /// </summary>
        public virtual ConfiguracaoServidor AtualizarConfiguracaoPadrao(ConfiguracaoServidor configuracaoServidorPadrao)
        {
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(this, configuracaoServidorPadrao);

            // The groups are read only after the whole-object call, so each per-group call
            // receives whatever that call left in the group properties.
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(Geral, configuracaoServidorPadrao.Geral);
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(NFe, configuracaoServidorPadrao.NFe);
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(Revenda, configuracaoServidorPadrao.Revenda);
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(Backup, configuracaoServidorPadrao.Backup);
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(Catraca, configuracaoServidorPadrao.Catraca);
            HelperObject.AtualizarPropriedadesNulasComValorPadrao(RotinaAutomatizada, configuracaoServidorPadrao.RotinaAutomatizada);

            return this;
        }

        /// <summary>
        /// Evaluated with short-circuit &amp;&amp;, stopping at the first group that fails;
        /// EmpresaReferencia takes no part in this check.
        /// </summary>
        public virtual bool Valido => HelperObject.NenhumaPropriedadeNula(Geral) && HelperObject.NenhumaPropriedadeNula(NFe)
            && HelperObject.NenhumaPropriedadeNula(Revenda) && HelperObject.NenhumaPropriedadeNula(Backup)
            && HelperObject.NenhumaPropriedadeNula(Catraca)
            && HelperObject.NenhumaPropriedadeNula(RotinaAutomatizada);
    }
}
