/*
 * Filizola department record built the same way as Filizola: ComCodigo and ComDescricao set fields
 * on the instance from Criar, and Build copies them into a new one. Layout puts the description
 * first, then the code, then a run of zeros.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Filizola
{
    public class FilizolaDepartamento : Registro, IFilizolaDepartamento
    {
        private FilizolaDepartamento() { }

        private FilizolaDepartamento(string codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public string Codigo { get; protected set; }
        public string Descricao { get; protected set; }

        public override string REG
        {
            get { return string.Empty; }
        }

        public static FilizolaDepartamento Criar()
        {
            return new FilizolaDepartamento();
        }

        public FilizolaDepartamento ComCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }

        public FilizolaDepartamento ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public FilizolaDepartamento Build()
        {
            return new FilizolaDepartamento(Codigo, Descricao);
        }

        public override string Layout()
        {
            // Insert(6, "0000000") puts seven zeros right after a six-character code part c,
            // giving c followed by "0000000". Insert throws ArgumentOutOfRangeException if the
            // copied code is shorter than 6 characters.
            return Descricao.FormatarAlfanumericoBalanca(12) +
                HelperString.CopiarTexto(Codigo.FormatarNumericoBalanca(6, true), Sentido.Esquerda, 6).Insert(6, "0000000");
        }
    }
}
