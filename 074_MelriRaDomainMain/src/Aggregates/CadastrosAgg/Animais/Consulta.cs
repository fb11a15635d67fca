/*
 * Holds one veterinary consultation record: free-text clinical fields, the consultation date, a
 * scheduling flag, a long DavOsGerado value and the items attached to it. The constructor keeps
 * only the items that are of type ItemBase and numbers them through the Itens getter. Whenever any
 * item is not Valido, that getter stamps every item with TipoMovimentacao.Consultas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class Consulta
    {
        public Consulta()
        {
        }

        public Consulta(string veterinarioReferencia, string anamnese, string suspeitaClinica, string sinaisClinicos, string diagnostico, string tratamento, string examesSolicitados, string observacao,
            DateTime dataConsulta, bool agendado, IEnumerable<IItem> itens, long davOsGerado)
        {
            VeterinarioReferencia = veterinarioReferencia;
            Anamnese = anamnese;
            SuspeitaClinica = suspeitaClinica;
            SinaisClinicos = sinaisClinicos;
            Diagnostico = diagnostico;
            Tratamento = tratamento;
            ExamesSolicitados = examesSolicitados;
            Observacao = observacao;
            DataConsulta = dataConsulta;
            Agendado = agendado;
            var listaItens = itens.ToListEmptyWhenNull();
            // OfType is deferred, so ItensBase filters the local list again on each enumeration.
            // An IItem that is not an ItemBase is dropped here.
            ItensBase = listaItens.OfType<ItemBase>();
            // Numerar is called on Itens rather than on ItensBase, so the getter's movement-type
            // stamping runs before numbering.
            Itens.Numerar();
            DavOsGerado = davOsGerado;
        }

        public virtual string VeterinarioReferencia { get; set; }

        public virtual string Anamnese { get; protected set; }

        public virtual string SuspeitaClinica { get; protected set; }

        public virtual string SinaisClinicos { get; protected set; }

        public virtual string Diagnostico { get; protected set; }

        public virtual string Tratamento { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual long DavOsGerado { get; protected set; }

        public virtual string ExamesSolicitados { get; protected set; }

        public virtual DateTime DataConsulta { get; protected set; }

        public virtual bool Agendado { get; protected set; }

        public virtual IEnumerable<IItem> Itens
        {
            get
            {
                // All returns true on an empty sequence, so an empty item set comes back
                // unchanged. If one item out of three is invalid, the loop sets the type on all
                // three, including the valid ones.
                if (ItensBase.OfType<IItem>().All(x => x.Valido))
                    return ItensBase.OfType<IItem>();

                foreach (var item in ItensBase.OfType<IItem>())
                {
                    item.To<ItemBase>().SetarTipoMovimentacao(TipoMovimentacao.Consultas);
                }

                return ItensBase.OfType<IItem>();
            }
        }

        public virtual IEnumerable<ItemBase> ItensBase { get; protected set; }
    }
}
