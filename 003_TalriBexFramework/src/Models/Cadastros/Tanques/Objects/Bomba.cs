/*
 * Pump record built in one constructor call, which converts the measurement type text and resolves
 * the supplier from InformacaoPropriedade. Nozzles and seals are then appended one at a time
 * through AdicionarBico and AdicionarLacre, each creating or looking up its item on the spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Bombas.Objects;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.Tanques.Objects
{
    public class Bomba
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public int Numero { get; private set; }
        public string NumeroSerie { get; private set; }
        public string Modelo { get; private set; }
        public TipoMedicao TipoMedicao { get; private set; }
        /// <summary>
        /// The initializer runs before the constructor body, so a supplier id of 0 leaves this
        /// PessoaNull instance in place.
        /// </summary>
        public Pessoa Fornecedor { get; private set; } = new PessoaNull();

        public IList<Lacre> Lacres { get;}

        public IList<Bico> Bicos { get;}
       

        public Bomba(int id, bool ativo, int numero, string numeroSerie, string modelo, string tipoMedicao, int idFornecedor)
        {
            Id = id;
            Ativo = ativo;
            Numero = numero;
            NumeroSerie = numeroSerie;
            Modelo = modelo;
            TipoMedicao = tipoMedicao.StringToEnum<TipoMedicao>();
            SetarFornecedor(idFornecedor);
            Lacres = new List<Lacre>();
            Bicos = new List<Bico>();
        }

        private void SetarFornecedor(int idFornecedor)
        {
            if (idFornecedor == 0) return;
            // SingleOrDefault throws when several entries share the id, and passes null on when
            // there is none.
            Fornecedor = new Pessoa(InformacaoPropriedade.Pessoas[idFornecedor].SingleOrDefault());
        }

        public void AdicionarBico(int idBico)
        {
            if(idBico == 0) return;
            // FirstOrDefault yields null when no nozzle has this Identificador, and that null goes
            // to the Bico constructor. Repeated ids add repeated entries.
            var bico = new Bico(InformacaoPropriedade.Bicos.FirstOrDefault(b => b.Identificador == idBico));
            Bicos.Add(bico);
        }

        /// <summary>
        /// Seals are appended without checks, so duplicate numbers are kept.
        /// </summary>
        public void AdicionarLacre(string numero, DateTime dataAplicacao)
        {
            var lacre = new Lacre(numero, dataAplicacao);
            Lacres.Add(lacre);
        }
    }
}
