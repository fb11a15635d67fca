/*
 * Collects unit-of-measure entities in one static shared instance, with no duplicate Ids, and
 * turns them into Und records holding each unit's Sigla and Descricao. Callers obtain the instance
 * from GetInstance, add units, then call Build. This class never clears the list, so units added
 * earlier appear in every later Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ProdutosServicos
{
    public class UndidadeMedidaBuilder
    {
        public static UndidadeMedidaBuilder _instancia;

        private UndidadeMedidaBuilder()
        {
            UnidadesMedida = new List<Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>();
        }

        public virtual IList<Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> UnidadesMedida { get; protected set; }

        /// <summary>
        /// The first call creates the instance, and every later call returns that same object along
        /// with everything already added to it.
        /// </summary>
        public static UndidadeMedidaBuilder GetInstance()
        {
            //Singleton
            if (_instancia != null)
                return _instancia;

            _instancia = new UndidadeMedidaBuilder();

            return _instancia;
        }

        public virtual UndidadeMedidaBuilder AdicionarUnidadeMedida(
            Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida unidadeMedida)
        {
            // A null unit, or one whose Id is already in the list, is ignored. The builder is
            // returned in either case so calls can chain.
            if (unidadeMedida == null ||
                UnidadesMedida.Any(x => x.Id.Equals(unidadeMedida.Id)))
                return this;

            UnidadesMedida.Add(unidadeMedida);
            return this;
        }

        public virtual IEnumerable<Und> Build()
        {
            // Each call creates new Und objects from the current list, in insertion order.
            return UnidadesMedida.Select(x =>
                Und
                    .Criar()
                    .ComUnidadeMedida(x.Sigla)
                    .ComDescricao(x.Descricao))
                .ToListEmptyWhenNull();
        }
    }
}
