/*
 * Represents one vaccine application together with the items attached to it. The full constructor
 * stores the scalar values, keeps only the ItemBase items from the given sequence, numbers them
 * through ItemHelper and stores davOsGerado. Reading Itens can change the items: when any item is
 * not Valido, every item is given TipoMovimentacao.ModuloAnimal before the sequence is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class Vacinacao
    {
        /// <summary>
        /// This constructor leaves ItensBase null, so reading Itens throws until ItensBase is
        /// assigned.
        /// </summary>
        public Vacinacao()
        {
        }

        public Vacinacao(IEnumerable<IItem> itens, 
            string lote, 
            string laboratorioReferencia, 
            string veterinarioReferencia, 
            int numeroDose, 
            string observacao, 
            DateTime dataAplicacao, 
            bool agendado,
            bool aplicada,
            long davOsGerado)
        {
            this.Lote = lote;
            this.LaboratorioReferencia = laboratorioReferencia;
            this.VeterinarioReferencia = veterinarioReferencia;
            this.NumeroDose = numeroDose;
            this.Observacao = observacao;
            this.DataAplicacao = dataAplicacao;
            this.Agendado = agendado;
            this.Aplicada = aplicada;

            // OfType keeps only elements that are ItemBase. IItem implementations of other types
            // and null elements are dropped and never numbered.
            var itensInterface = itens.ToListEmptyWhenNull().OfType<ItemBase>();

            // ItensBase must be assigned before Numerar runs, because Itens enumerates it and
            // OfType throws on a null source.
            ItensBase = itensInterface;

            // Numerar receives the Itens getter, so the ModuloAnimal stamping in that getter
            // already runs during construction.
            ItemHelper.Numerar(Itens);

            this.DavOsGerado = davOsGerado;
        }

        public virtual IEnumerable<IItem> Itens
        {
            get
            {
                // An empty sequence passes All, so nothing is stamped. If even one item is not
                // Valido, every item, valid ones included, gets ModuloAnimal.
                if (ItensBase.OfType<IItem>().All(x => x.Valido))
                    return ItensBase.OfType<IItem>();

                foreach (var item in ItensBase.OfType<IItem>())
                {
                    item.To<ItemBase>().SetarTipoMovimentacao(TipoMovimentacao.ModuloAnimal);
                }

                return ItensBase.OfType<IItem>();
            }
        }

        public virtual IEnumerable<ItemBase> ItensBase { get; protected set; }
        public virtual string Lote { get; set; }
        /// <summary>
        /// The constructor fills only the Referencia strings. Laboratorio and Veterinario stay null
        /// unless they are set afterwards.
        /// </summary>
        public virtual Pessoa Laboratorio { get; set; }
        public virtual string LaboratorioReferencia { get; set; }
        public virtual Pessoa Veterinario { get; set; }
        public virtual string VeterinarioReferencia { get; set; }
        public virtual int NumeroDose { get; set; }
        public virtual string Observacao { get; set; }
        public virtual long DavOsGerado { get; set; }
        public virtual DateTime DataAplicacao { get; set; }
        public virtual bool Agendado { get; set; }
        public virtual bool Aplicada { get; set; }
    }
}
