/*
 * Collects a description and twelve monthly values through chained setters, then builds a Meta
 * from them. Each Setar method stores one value in a private field and returns the same factory,
 * so calls can come in any order or be repeated, and the last value wins. Criar passes the current
 * fields, plus the inherited Ativo, Versao and Id, to the full Meta constructor, so validation
 * happens only there.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;

using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas
{
    public class MetaFactory : FactoryEntityBase<MetaFactory>
    {
        /// <summary>
        /// Null until SetarDescricao is called; if Criar runs first, Meta's length check receives
        /// null.
        /// </summary>
        private string Descricao;
        /// <summary>
        /// Each month field starts at zero, so a month that is never set is built into the Meta as
        /// zero.
        /// </summary>
        private decimal Janeiro;
        private decimal Fevereiro;
        private decimal Marco;
        private decimal Abril;
        private decimal Maio;
        private decimal Junho;
        private decimal Julho;
        private decimal Agosto;
        private decimal Setembro;
        private decimal Outubro;
        private decimal Novembro;
        private decimal Dezembro;

        /// <summary>
        /// Setters store values unchecked; an empty description is accepted here and only fails
        /// Meta's length check when Criar runs.
        /// </summary>
        public virtual MetaFactory SetarDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public virtual MetaFactory SetarJaneiro(decimal janeiro)
        {
            this.Janeiro = janeiro;
            return this;
        }

        public virtual MetaFactory SetarFevereiro(decimal fevereiro)
        {
            this.Fevereiro = fevereiro;
            return this;
        }

        public virtual MetaFactory SetarMarco(decimal marco)
        {
            this.Marco = marco;
            return this;
        }

        public virtual MetaFactory SetarAbril(decimal abril)
        {
            this.Abril = abril;
            return this;
        }

        public virtual MetaFactory SetarMaio(decimal maio)
        {
            this.Maio = maio;
            return this;
        }

        public virtual MetaFactory SetarJunho(decimal junho)
        {
            this.Junho = junho;
            return this;
        }

        public virtual MetaFactory SetarJulho(decimal julho)
        {
            this.Julho = julho;
            return this;
        }

        public virtual MetaFactory SetarAgosto(decimal agosto)
        {
            this.Agosto = agosto;
            return this;
        }

        public virtual MetaFactory SetarSetembro(decimal setembro)
        {
            this.Setembro = setembro;
            return this;
        }

        public virtual MetaFactory SetarOutubro(decimal outubro)
        {
            this.Outubro = outubro;
            return this;
        }

        public virtual MetaFactory SetarNovembro(decimal novembro)
        {
            this.Novembro = novembro;
            return this;
        }

        public virtual MetaFactory SetarDezembro(decimal dezembro)
        {
            this.Dezembro = dezembro;
            return this;
        }
     
        /// <summary>
        /// Each call builds a new Meta from the current field values, so one factory can produce
        /// several Metas with only some setters changed between calls.
        /// </summary>
        public virtual Meta Criar()
        {
            return new Meta(this.Descricao, this.Janeiro, this.Fevereiro, this.Marco, this.Abril, this.Maio, this.Junho, 
                            this.Julho, this.Agosto, this.Setembro, this.Outubro, this.Novembro, this.Dezembro, this.Ativo, this.Versao, this.Id);
        }
    }
}
