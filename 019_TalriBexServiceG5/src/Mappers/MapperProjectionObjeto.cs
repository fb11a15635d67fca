/*
 * Maps rows whose position 0 holds an Objeto into Objeto instances, each with its ObjetoVeiculo
 * and its custom-field values attached. The vehicles, the custom fields and the custom-field
 * values are each read from the whole row set into lookups first. Each value is linked to its
 * CampoPersonalizado and grouped by IdPai. Duplicate rows per Objeto id are then collapsed to the
 * first row, and the lookups fill in each object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.CamposPersonalizados;
using TalriBex.ServiceG5.Mappers.Base.Movimentacoes;
using TalriBex.ServiceG5.Objects.Objetos;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionObjeto : MapperProjection<Objeto>
    {
        private readonly MapperProjectionObjetoVeiculo _mapperProjectionObjetoVeiculo;
        private readonly MapperProjectionCampoPersonalizado _mapperProjectionCampoPersonalizado;
        private readonly MapperProjectionInformacaoCampoPersonalizado _mapperProjectionInformacaoCampoPersonalizado;

        public MapperProjectionObjeto()
        {
            _mapperProjectionObjetoVeiculo = new MapperProjectionObjetoVeiculo();
            _mapperProjectionCampoPersonalizado = new MapperProjectionCampoPersonalizado();
            _mapperProjectionInformacaoCampoPersonalizado = new MapperProjectionInformacaoCampoPersonalizado();
        }

        public override IEnumerable<Objeto> Map(IEnumerable<Object[]> allObjs)
        {
            var objetos = new List<Objeto>();

            var objetosVeiculos = _mapperProjectionObjetoVeiculo.Get(allObjs).ToLookup(o => o.Id);

            // Custom fields are fully mapped with Map rather than Get, then keyed by Id. A value
            // whose CampoPersonalizadoId has no match is mapped with a null field.
            var camposPersonalizados = _mapperProjectionCampoPersonalizado.Map(allObjs).ToLookup(c => c.Id);
            var informacoesCampoPersonalizado = _mapperProjectionInformacaoCampoPersonalizado.Get(allObjs)
                .Select(informacaoCampoPersonalizado => _mapperProjectionInformacaoCampoPersonalizado.Map(informacaoCampoPersonalizado, camposPersonalizados[informacaoCampoPersonalizado.CampoPersonalizadoId].FirstOrDefault()))
                .ToLookup(c => c.IdPai);

            var allObjsMapeados = allObjs.GroupBy(objeto => ((Objeto)objeto[0]).Id).Select(x => x.FirstOrDefault());

            foreach (var objs in allObjsMapeados)
            {
                var objeto = objs.To<Objeto>();
                // A missing vehicle id gives null here, and an object with no custom-field values
                // gets an empty list on the next step.
                objeto.ObjetoVeiculo = objetosVeiculos[objeto.ObjetoVeiculoId].FirstOrDefault();

                objeto.InformacoesCamposPersonalizados = informacoesCampoPersonalizado[objeto.Id].ToList();

                objetos.Add(objeto);
            }

            return objetos;
        }
    }
}
