/*
 * Patient data for a consumer sale. The name goes through HelperString.RemoverAcentos, the age is
 * derived from the birth date and given a unit code, and the sex and CID are stored as text.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class PacienteMedicamento
    {
        public PacienteMedicamento()
        {
        }

        public PacienteMedicamento(string nome, DateTime dataNascimento, int sexo, string cid)
        {
            Nome = HelperString.RemoverAcentos(nome);
            // The completed years from CalcularIdade choose the branch. Any nonzero result is
            // stored with unit "1", while zero switches to the month branch with unit "2".
            var idade = CalcularIdade(dataNascimento);
            if (idade == 0)
            {
                var idadeMeses = DateTime.Today;
                idadeMeses = idadeMeses.AddMonths(-dataNascimento.Month);
                Idade = idadeMeses.Month;
                UnidadeIdade = "2"; //meses
            }
            else
            {
                Idade = idade;
                UnidadeIdade = "1"; //anos
            }
            Sexo = sexo.ToString();
            Cid = cid;
        }

        [XmlElement(ElementName = "nome")]
        public string Nome { get; set; }
        [XmlElement(ElementName = "idade")]
        public int Idade { get; set; }
        [XmlElement(ElementName = "unidadeIdade")]
        public string UnidadeIdade { get; set; }
        [XmlElement(ElementName = "sexo")]
        public string Sexo { get; set; }
        [XmlElement(ElementName = "cid")]
        public string Cid { get; set; }

        /// <summary>
        /// Counts whole years from DateTime.Now. It subtracts the years, then takes away one more
        /// if today's month and day come before the birth month and day. For someone born on the
        /// 20th of this month, on the 10th the result is one lower.
        /// </summary>
        public int CalcularIdade(DateTime dataNascimento)
        {
            int idade = DateTime.Now.Year - dataNascimento.Year;
            if (DateTime.Now.Month < dataNascimento.Month || (DateTime.Now.Month == dataNascimento.Month && DateTime.Now.Day < dataNascimento.Day))
                idade--;
            return idade;
        }
    }
}
