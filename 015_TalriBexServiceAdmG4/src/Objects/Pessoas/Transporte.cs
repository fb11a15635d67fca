/*
 * Carrier record that starts active and holds its plate, plate UF, ANTT and custom field values.
 * Setting Razao_Social also sets the inherited Nome, so when this carrier is the base for a
 * Pessoa, SetarPessoa takes the person's name from it.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Transporte : PessoaBase, ITransporteBase
    {
        private string _razaoSocial;

        public Transporte()
        {
            Ativo = true;
        }

        public string Razao_Social
        {
            get => _razaoSocial;
            set
            {
                _razaoSocial = value;
                Nome = _razaoSocial;
            }
        }

        public string Placa { get; set; }
        public string Uf_Placa { get; set; }
        public string Antt { get; set; }

        /// <summary>
        /// Matched in Pessoa against definitions whose ModuloOrigem is Transportes.
        /// </summary>
        public IDictionary<string, object> InformacoesCamposPersonalizados { get; set; }
    }
}
