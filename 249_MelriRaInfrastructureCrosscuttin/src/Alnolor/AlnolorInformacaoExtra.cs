/*
 * Holds one extra-information record (a numeric code, a description and a multi-line text) and
 * turns it into one fixed-width text line. Criar starts an empty instance. The Com methods set
 * values on that same instance and return it for chaining. Build copies the current values into a
 * new instance, so later Com calls on the builder leave built records unchanged.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    public class AlnolorInformacaoExtra : Registro, IAlnolorInformacaoExtra
    {
        public AlnolorInformacaoExtra() { }

        public AlnolorInformacaoExtra(long codigo, string descricao, string informacao)
        {
            Codigo = codigo;
            Descricao = descricao;
            Informacao = informacao;
        }

        public long Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        public string Informacao { get; protected set; }
        public override string REG => string.Empty;

        public static AlnolorInformacaoExtra Criar()
        {
            return new AlnolorInformacaoExtra();
        }

        public AlnolorInformacaoExtra ComCodigo(long codigo)
        {
            Codigo = codigo;

            return this;
        }

        public AlnolorInformacaoExtra ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public AlnolorInformacaoExtra ComInformacao(string informacao)
        {
            // Splits only on Environment.NewLine and drops blank lines. Each remaining line is
            // padded on the right with spaces to 56 characters. A null argument throws here,
            // because Split is called on it.
            var informacaoQuebradaPorLinha = informacao.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(linha => linha.PreencherComCaractereDireita(56, ' ')).ToArray();

            Informacao = informacaoQuebradaPorLinha.LinhasParaTexto();

            return this;
        }

        public AlnolorInformacaoExtra Build()
        {
            return new AlnolorInformacaoExtra(Codigo, Descricao, Informacao);
        }

        public override string Layout()
        {
            // The code is written as 6 zero-padded digits, then the description at width 100, then
            // the joined text at width 840, which is 15 lines of 56.
            return Codigo.ToStringLeftZero(6) + ArquivoBalanca.Functions.Formatos.FormatarAlfanumericoBalanca(Descricao, 100) + ArquivoBalanca.Functions.Formatos.FormatarAlfanumericoBalanca(Informacao, 840);
        }
    }
}
