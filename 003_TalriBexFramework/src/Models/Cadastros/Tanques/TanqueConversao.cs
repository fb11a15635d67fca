/*
 * Tank record holding its pumps. SetarTanque fills the tank fields, and AdicionarBomba builds a
 * complete Bomba with its nozzles and seals before appending it.
 */
using System;
using TalriBex.Framework.Models.Cadastros.Tanques.Objects;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.Tanques
{
    public class TanqueConversao
    {
        public int Id { get; private set; }
        public int Numero { get; private set; }
        public string Descricao { get; private set; }
        public decimal CapacidadeNominal { get; private set; }
        public IList<Bomba> Bombas { get;}

        public TanqueConversao()
        {
            Bombas = new List<Bomba>();
        }

        public void SetarTanque(int id, int numero, string descricao, decimal capacidadeNominal)
        {
            Id = id;
            Numero = numero;
            Descricao = descricao;
            CapacidadeNominal = capacidadeNominal;
        }

        /// <summary>
        /// lacres is bound at run time: each item must expose Numero and DataAplicacao whose values
        /// cast to string and DateTime, or the call throws. A null sequence also throws.
        /// </summary>
        public void AdicionarBomba(int id, bool ativo, int numero, string numeroSerie, string modelo, string tipoMedicao,
            int idFornecedor, IEnumerable<int> idsBicos, IEnumerable<dynamic> lacres)
        {
            var bomba = new Bomba(id, ativo, numero, numeroSerie, modelo, tipoMedicao, idFornecedor);

            foreach (var idBico in idsBicos)
            {
                bomba.AdicionarBico(idBico);
            }

            foreach (var lacre in lacres)
            {
                bomba.AdicionarLacre((string)lacre.Numero, (DateTime)lacre.DataAplicacao);
            }

            // The pump is appended last, so an exception while adding nozzles or seals leaves
            // Bombas unchanged.
            Bombas.Add(bomba);
        }
    }
}
