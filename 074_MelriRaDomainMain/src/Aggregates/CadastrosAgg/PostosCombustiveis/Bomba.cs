/*
 * Models a fuel pump as a validated domain object that stores its manufacturer and nozzles both as
 * full objects and as id references. The constructor checks its inputs and fills both forms. The
 * full objects are kept out of serialization, so after a pump is loaded only the references
 * remain. SetarInformacoesBicos then rebuilds Fabricante and Bicos from candidate lists, using
 * those stored ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class Bomba
    {
        public Bomba()
        {
        }

        public Bomba(ObjectId id, bool ativo, int numero, string numeroSerie, Pessoa pessoa, string modelo, TipoMedicao tipoMedicao, IEnumerable<LacreBomba> lacres, IEnumerable<Bico> bicos, Impressora impressora)
        {
            // Each check throws through AssertionConcern before any property is set, so a rejected
            // pump is never partly built. Numero must be at least 1, and NumeroSerie and Modelo
            // must have at least one character.
            AssertionConcern.AssertArgumentNotNull(pessoa, string.Format(Messages.exception_NaoPodeSerNulo, "Fabricante", GetType().Name));
            AssertionConcern.AssertArgumentFalse(numero <= 0, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
            AssertionConcern.AssertArgumentLength(numeroSerie, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "NumeroSerie", GetType().Name));
            AssertionConcern.AssertArgumentLength(modelo, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Modelo", GetType().Name));
            AssertionConcern.AssertArgumentTrue(lacres.Any(), string.Format(Messages.exception_Invalido, "Lacres", GetType().Name));
            AssertionConcern.AssertArgumentTrue(bicos.Any(), string.Format(Messages.exception_Invalido, "Bicos", GetType().Name));

            // A default or empty id, such as the one a builder passes when no id was set, gets a
            // freshly generated ObjectId. Any other id is kept.
            Id = HelperObjectId.IsDefaultOrEmpty(id) ? ObjectId.GenerateNewId() : id;
            Ativo = ativo;
            Numero = numero;
            NumeroSerie = numeroSerie;
            Modelo = modelo;
            TipoMedicao = tipoMedicao;
            Lacres = lacres;
            PessoaReferencia = pessoa.Id;
            // Only these nozzle ids are meant to persist. SetarBicosDaBomba later uses them to
            // pick this pump's nozzles out of a larger list.
            BicosReferencia = bicos.Select(x => x.Id);
            Bicos = bicos;
            Fabricante = pessoa;
            Impressora = impressora;
        }

        public virtual ObjectId Id { get; protected set; }
        public virtual bool Ativo { get; protected set; }
        public virtual int Numero { get; protected set; }
        public virtual string NumeroSerie{ get; protected set; }
        public virtual ObjectId PessoaReferencia { get; protected set; }
        public virtual string Modelo { get; protected set; }
        public virtual TipoMedicao TipoMedicao { get; protected set; }
        public virtual IEnumerable<LacreBomba> Lacres { get; protected set; }
        public virtual IEnumerable<ObjectId> BicosReferencia { get; protected set; }
        /// <summary>
        /// Returning false follows the ShouldSerialize naming convention, so serializers that honor
        /// it leave Bicos out and keep BicosReferencia.
        /// </summary>
        public virtual bool ShouldSerializeBicos()
        {
            return false;
        }
        public virtual IEnumerable<Bico> Bicos { get; protected set; }
        /// <summary>
        /// Fabricante is likewise left out of serialization; PessoaReferencia carries the link
        /// instead.
        /// </summary>
        public virtual bool ShouldSerializeFabricante()
        {
            return false;
        }
        public virtual Pessoa Fabricante { get; protected set; }
        public virtual Impressora Impressora { get; protected set; }

        /// <summary>
        /// Both lists may hold entries for other pumps. The matching ones are chosen by this pump's
        /// stored references.
        /// </summary>
        public virtual void SetarInformacoesBicos(IEnumerable<Pessoa> fabricantes, IEnumerable<Bico> bicos)
        {
            SetarFabricanteDoBico(fabricantes);
            SetarBicosDaBomba(bicos);
        }

        private void SetarFabricanteDoBico(IEnumerable<Pessoa> fabricantes)
        {
            var pessoa = fabricantes.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));
            // If no candidate has PessoaReferencia as its Id, the assertion throws and Fabricante
            // keeps its previous value.
            AssertionConcern.AssertArgumentNotNull(pessoa, string.Format(Messages.exception_Invalido, "Fabricante", GetType().Name));
            Fabricante = pessoa;
        }
        private void SetarBicosDaBomba(IEnumerable<Bico> bicos)
        {
            // Referenced ids with no matching nozzle are silently left out. Because Where is
            // deferred, the filter runs each time Bicos is enumerated.
            Bicos = bicos.Where(a => a.Id.In(BicosReferencia.ToArray()));
        }

        /// <summary>
        /// Replaces the whole seal collection rather than merging into it.
        /// </summary>
        public virtual void AtualizarLacres(IEnumerable<LacreBomba> lacres)
        {
            this.Lacres = lacres;
        }
    }
}
