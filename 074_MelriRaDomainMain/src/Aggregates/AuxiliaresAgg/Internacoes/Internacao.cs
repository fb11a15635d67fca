/*
 * Holds one animal's hospitalization record for a company, stored in the Internacoes collection.
 * The full constructor rejects an empty company reference, copies its arguments into protected-set
 * properties and adds search terms from the box description, the animal name and the person's own
 * search terms. The Animal and Veterinario objects are filled in afterwards by SetarAnimal and
 * SetarVeterinario, which match candidate ids against the stored references. Items go in through
 * AdicionarItens, which keeps only ItemBase instances and numbers them through the Itens getter,
 * and that getter stamps the hospitalization movement type on the items whenever any item is not
 * valid.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    /// <summary>
    /// Both compound indexes lead with the company reference, so queries scoped to a company can
    /// filter by animal or by box description; neither is unique, so one animal may have many
    /// records.
    /// </summary>
    [CollectionName("Internacoes")]
    [CompoundIndex("EmpresaReferencia_1_AnimalReferencia_1", nameof(EmpresaReferencia), nameof(AnimalReferencia), Unique = false)]
    [CompoundIndex("EmpresaReferencia_1_Box.Descricao_1", nameof(EmpresaReferencia), "Box.Descricao", Unique = false)]
    public class Internacao : Entity, IEntityEmpresa
    {
        public Internacao(
            ObjectId empresaReferencia,
            string nomeAnimal,
            ObjectId animalReferencia,
            Pessoa pessoa,
            SituacaoInternacao situacaoInternacao,
            RiscoInternacao riscoInternacao,
            ObjectId veterinarioReferencia,
            Box box,
            DateTime previsaoAlta,
            string queixa,
            string diagnostico,
            string prognostico,
            string alergiasMarcacoes,
            IEnumerable<Pesagem> pesagens,
            IEnumerable<Ocorrencia> ocorrencias,
            IEnumerable<RelatoMedico> relatosMedicos,
            IEnumerable<PrescricaoMedica> prescricoesMedicas,
            Alta alta,
            Obito obito,
            long davOsGerado,
            string usuario,
            bool edicao,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // Only the company reference is checked here; a default or empty ObjectId throws, with
            // a message naming the property and this type.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), Messages.exception_NaoPodeSerNulo
                .JustFormat(nameof(EmpresaReferencia), GetType().Name));

            EmpresaReferencia = empresaReferencia;
            AnimalReferencia = animalReferencia;
            SituacaoInternacao = situacaoInternacao;
            RiscoInternacao = riscoInternacao;
            VeterinarioReferencia = veterinarioReferencia;
            Box = box;
            PrevisaoAlta = previsaoAlta;
            Queixa = queixa;
            Diagnostico = diagnostico;
            Prognostico = prognostico;
            AlergiasMarcacoes = alergiasMarcacoes;
            Pesagens = pesagens;
            Ocorrencias = ocorrencias;
            RelatosMedicos = relatosMedicos;
            PrescricaoMedicas = prescricoesMedicas;
            Alta = alta;
            Obito = obito;
            DavOsGerado = davOsGerado;
            Usuario = usuario;
            Edicao = edicao;

            // box, nomeAnimal and pessoa must be non-null because they are dereferenced here.
            // Split() with no arguments breaks on whitespace, so a description "Box 3" adds "Box"
            // and "3" as separate terms.
            AdicionarInformacaoPesquisa(box.Descricao.Split());
            AdicionarInformacaoPesquisa(nomeAnimal.Split());
            AdicionarInformacaoPesquisa(pessoa.InformacoesPesquisa);
        }

        /// <summary>
        /// Leaves every property at its default and skips the company check.
        /// </summary>
        public Internacao()
        {
        }

        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual ObjectId AnimalReferencia { get; protected set; }
        public virtual SituacaoInternacao SituacaoInternacao { get; protected set; }
        public virtual bool Edicao { get; protected set; }
        public virtual DateTime DataUltimaEdicao { get; protected set; }
        public virtual RiscoInternacao RiscoInternacao { get; protected set; }
        [Index("Box.Descricao")]
        public virtual Box Box { get; protected set; }
        public virtual DateTime PrevisaoAlta { get; protected set; }
        public virtual string Queixa { get; protected set; }
        public virtual string Diagnostico { get; protected set; }
        public virtual string Prognostico { get; protected set; }
        public virtual string AlergiasMarcacoes { get; protected set; }
        public virtual string Usuario { get; protected set; }
        public virtual ObjectId VeterinarioReferencia { get; protected set; }
        public virtual IEnumerable<Pesagem> Pesagens { get; protected set; }
        public virtual IEnumerable<Ocorrencia> Ocorrencias { get; protected set; }
        public virtual IEnumerable<RelatoMedico> RelatosMedicos { get; protected set; }
        public virtual IEnumerable<PrescricaoMedica> PrescricaoMedicas { get; protected set; }
        public virtual Alta Alta { get; protected set; }
        public virtual Obito Obito { get; protected set; }
        public virtual IEnumerable<IItem> Itens
        {
            get
            {
                // Null ItensBase makes the null-conditional return null; if every item is valid,
                // the items come back untouched.
                if (ItensBase == null || ItensBase.OfType<IItem>().All(x => x.Valido))
                    return ItensBase?.OfType<IItem>();

                // Reached when at least one item is invalid; then every item, valid ones included,
                // gets the INTERNACAO movement type before being returned, so reading this
                // property can change the items.
                foreach (var item in ItensBase.OfType<IItem>())
                    item.To<ItemBase>().SetarTipoMovimentacao(TipoMovimentacao.INTERNACAO);

                return ItensBase.OfType<IItem>();
            }
        }

        public virtual IEnumerable<ItemBase> ItensBase { get; protected set; }
        public virtual Animal Animal { get; set; }
        public virtual Pessoa Veterinario { get; set; }
        public virtual long DavOsGerado { get; protected set; }

        public virtual Internacao SetarAnimal(params Animal[] animais)
        {
            // Picks the first animal whose id equals AnimalReferencia; with no match or no
            // arguments, Animal becomes null. Returning this allows chained calls.
            Animal = animais.FirstOrDefault(a => a.Id.Equals(AnimalReferencia));
            return this;
        }

        public virtual Internacao SetarVeterinario(params Pessoa[] pessoas)
        {
            // Same matching as SetarAnimal, against VeterinarioReferencia; no match leaves
            // Veterinario null.
            Veterinario = pessoas.FirstOrDefault(a => a.Id.Equals(VeterinarioReferencia));
            return this;
        }
        public virtual Internacao AdicionarItens(IEnumerable<IItem> itens)
        {
            var itensLista = itens.ToListEmptyWhenNull();

            // Items that are not ItemBase are dropped here and so never show up in Itens.
            // ItensBase stays a lazy filter over the list, re-run on each enumeration.
            ItensBase = itensLista.OfType<ItemBase>();

            // Numbering goes through the Itens getter, so an invalid item first sets the movement
            // type on every item.
            ItemHelper.Numerar(Itens);

            return this;
        }
    }
}
