/*
 * Builds a serializable municipal taxation record. SetarTributacaoMunicipal stores the id, active
 * flag and description, then attaches the municipality of the selected company, read from
 * InformacaoPadrao. SetarTributacaoIss replaces the null ISS object with one built from the given
 * code and amounts. Both reference properties start as null objects, so they serialize even if
 * never set.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects;
using TalriBex.Framework.Services.Dados;
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.TributacoesMunicipais
{
    [DataContract(Name = "tributacaomunicipal")]
    public class TributacaoMunicipalConversao
    {
        [DataMember(Name = "cod")]
        public int Id { get; private set; }

        [DataMember(Name = "estado")]
        public bool Ativo { get; private set; }

        [DataMember(Name = "descricao")]
        public string Descricao { get; private set; }

        [DataMember(Name = "municipio")]
        public Municipio Municipio { get; private set; } = new MunicipioNull();

        [DataMember(Name = "issqn")]
        public TributacaoIss TributacaoIss { get; private set; } = new TributacaoIssNull();

        public void SetarTributacaoMunicipal(int id, bool ativo, string descricao)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;

            // Reads the shared value at call time, so it must already hold the selected company's
            // IBGE code; a later change to it does not update this record.
            SetarMunicipio(InformacaoPadrao.MunicipioCodigoIbgeEmpresaSelecionada);
        }

        private void SetarMunicipio(int municipioCodigoIbge)
        {
            // A code of zero or below keeps MunicipioNull.
            if (municipioCodigoIbge > 0)
            {
                Municipio = new Municipio(municipioCodigoIbge);
            }
        }

        public void SetarTributacaoIss(int codigoCstIss, decimal percentual, decimal percentualBaseCalculo, decimal percentualIrrf,
            decimal valorDispensaIrrf, decimal valorBaseCalculo)
        {
            // Can be called before or after SetarTributacaoMunicipal, because it touches only
            // TributacaoIss.
            TributacaoIss = new TributacaoIss(codigoCstIss, percentual, percentualBaseCalculo, percentualIrrf, valorDispensaIrrf, valorBaseCalculo);
        }
    }
}
