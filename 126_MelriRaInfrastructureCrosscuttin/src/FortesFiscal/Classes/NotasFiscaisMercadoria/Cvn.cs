/*
 * Builds and serializes a CVN record of a participant number, an operation indicator and a chassis
 * string. Criar starts empty, each Com method sets the instance and returns a Build copy, and
 * ObterLinha writes them.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Cvn : IRegistro
    {
        public int Participante { get; protected set; }

        public int IndicadorOperacao { get; protected set; }

        public string ChassiVeiculo { get; protected set; }

        private Cvn(int participante, int indicadoroperacao, string chassiveiculo)
        {
            Participante = participante;
            IndicadorOperacao = indicadoroperacao;
            ChassiVeiculo = chassiveiculo;
        }

        private Cvn()
        {
        }

        public string Tipo => "CVN";

        /// <summary>
        /// Both ints go through FormatarInteiro with no width argument, so their length depends on
        /// that helper; ChassiVeiculo is passed width 17. An unset participant or indicator is
        /// passed as 0.
        /// </summary>
        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarInteiro(Participante)}{Formatos.FormatarInteiro(IndicadorOperacao)}{Formatos.FormatarAlfanumerico(ChassiVeiculo, 17)}";
        }

        protected Cvn Build()
        {
            return new Cvn(Participante, IndicadorOperacao, ChassiVeiculo);
        }

        public static Cvn Criar()
        {
            return new Cvn();
        }

        public Cvn ComParticipante(int participante)
        {
            Participante = participante;
            return Build();
        }

        public Cvn ComIndicadorOperacao(int indicadoroperacao)
        {
            IndicadorOperacao = indicadoroperacao;
            return Build();
        }

        public Cvn ComChassiVeiculo(string chassiveiculo)
        {
            ChassiVeiculo = chassiveiculo;
            return Build();
        }
    }
}
