/*
 * Links a transaction to an object, with warranty end date, defect and diagnosis. Null texts
 * become empty strings. The object is looked up by id, and it keeps the ObjetoNull default when
 * the id is zero or no record matches.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Objetos
{
    public class ObjetoMovimentacao
    {
        public ObjetoMovimentacao(DateTime dataFinalGarantia, string defeito, string diagnostico, int idObjeto)
        {
            DataFinalGarantia = dataFinalGarantia;
            Defeito = defeito ?? string.Empty;
            Diagnostico = diagnostico ?? string.Empty;

            SetarObjeto(idObjeto);
        }

        private void SetarObjeto(int idObjeto)
        {
            if (idObjeto == 0)
            {
                return;
            }

            // SingleOrDefault throws when more than one record matches the id.
            var objeto = InformacaoPropriedade.Objetos[idObjeto].SingleOrDefault();

            if (objeto == null)
            {
                return;
            }

            Objeto = new Objeto(objeto);
        }

        public DateTime DataFinalGarantia { get; private set; }
        public string Defeito { get; private set; }
        public string Diagnostico { get; private set; }
        public Objeto Objeto { get; private set; } = new ObjetoNull();
    }
}
