/*
 * Systel extra-information record, built the same way as the item record: Criar, chained Com
 * calls, then Build. Layout writes the code through ToStringLeftZero(6), a 100-position
 * description and an 840-position text block.
 */
using System;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Systel
{
    public class SystelInformacaoExtra : Registro, ISystelInformacaoExtra
    {
        /// <summary>
        /// Both constructors are public here, unlike the item record, so callers can skip the
        /// builder.
        /// </summary>
        public SystelInformacaoExtra()
        {
            //Criação pelo Builder
        }

        public SystelInformacaoExtra(
            long codigo,
            string descricao,
            string informacao)
        {
            Codigo = codigo;
            Descricao = descricao;
            Informacao = informacao;
        }

        public long Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        public string Informacao { get; protected set; }

        public override string REG => string.Empty;

        public static SystelInformacaoExtra Criar() => new SystelInformacaoExtra();

        public SystelInformacaoExtra ComCodigo(long codigo)
        {
            Codigo = codigo;
            return this;
        }

        public SystelInformacaoExtra ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public SystelInformacaoExtra ComInformacao(string informacao)
        {
            // Splits on Environment.NewLine and drops empty entries, so blank lines disappear.
            // Text that uses any other line ending stays as one entry. Each remaining line goes to
            // PreencherComCaractereDireita with 56 and ' '. A null argument throws
            // NullReferenceException at Split.
            string[] linhas = informacao.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Select(linha => linha.PreencherComCaractereDireita(56, ' ')).ToArray();

            Informacao = linhas.LinhasParaTexto();

            return this;
        }

        public SystelInformacaoExtra Build() =>
            new SystelInformacaoExtra(Codigo, Descricao, Informacao);

        public override string Layout()
        {
            var layout = new StringBuilder();

            layout.Append(Codigo.ToStringLeftZero(6));
            layout.Append(Descricao.FormatarAlfanumericoBalanca(100));
            // Formatar removes \r, \n and tabs, so any line breaks LinhasParaTexto puts between
            // lines vanish and the lines run together. Text past 840 positions is cut.
            layout.Append(Informacao.FormatarAlfanumericoBalanca(840));

            return layout.ToString();
        }
    }
}
