/*
 * Collects the values for a pump through chained setters, each of which stores one field and
 * returns the same builder. Criar then passes all of them to the validating Bomba constructor.
 * Setters may be called in any order, and a field that is never set reaches the constructor with
 * its default value. Checks such as a positive number or non-empty nozzles therefore fail only at
 * Criar, not when a value is set.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class BombaBuilder
    {
        /// <summary>
        /// Defaults to false, so a pump built without calling SetarAtivo is inactive.
        /// </summary>
        private bool _ativo;
        private int _numero;
        private string _numeroSerie;
        private Pessoa _pessoaReferencia;
        private string _modelo;
        private TipoMedicao _tipoMedicao;
        private IEnumerable<LacreBomba> _lacres;
        private IEnumerable<Bico> _bicos;
        /// <summary>
        /// Left as the default ObjectId unless SetarId is called. The constructor then treats it as
        /// empty and generates a new id.
        /// </summary>
        private ObjectId _bombaId;
        private Impressora _impressora;

        public virtual BombaBuilder SetarNumero(int numero)
        {
            _numero = numero;
            return this;
        }
        public virtual BombaBuilder SetarNumeroSerie(string numeroSerie)
        {
            _numeroSerie = numeroSerie;
            return this;
        }
        public virtual BombaBuilder SetarPessoaReferencia(Pessoa pessoa)
        {
            _pessoaReferencia = pessoa;
            return this;
        }
        public virtual BombaBuilder SetarModelo(string modelo)
        {
            _modelo = modelo;
            return this;
        }
        public virtual BombaBuilder SetarTipoMedicao(TipoMedicao tipoMedicao)
        {
            _tipoMedicao = tipoMedicao;
            return this;
        }
        public virtual BombaBuilder SetarLacres(IEnumerable<LacreBomba> lacres)
        {
            _lacres = lacres;
            return this;
        }
        public virtual BombaBuilder SetarBicos(IEnumerable<Bico> bicos)
        {
            _bicos = bicos;
            return this;
        }

        public virtual BombaBuilder SetarImpressora(Impressora impressora)
        {
            _impressora = impressora;
            return this;
        }

        public virtual BombaBuilder SetarAtivo(bool ativo)
        {
            _ativo = ativo;
            return this;
        }
        public virtual BombaBuilder SetarId(string bombaId)
        {
            // The string goes through TryParseReferencia. If the result is default or empty, the
            // pump still receives a generated id.
            _bombaId = HelperObjectId.TryParseReferencia(bombaId);
            return this;
        }

        public virtual Bomba Criar()
        {
            // Each call builds a new Bomba from the current fields. Repeated calls share the same
            // collection and object instances.
            return new Bomba(_bombaId, _ativo, _numero, _numeroSerie, _pessoaReferencia, _modelo, _tipoMedicao, _lacres, _bicos, _impressora );
        }



    }
}
