/*
 * Turns a set of records into CSV lines. The file object keeps the records, the chosen columns, a
 * header flag and a separator. Each Com method writes one of these on the current instance and
 * then returns the copy made by the subclass's Build. Salvar hands the separator and the column
 * list to every record before asking it for its line, so all lines share one layout.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes
{
    public abstract class ArquivoCsv<T, TRegistro>
        where TRegistro : RegistroCsv<TRegistro>
    {
        /// <summary>
        /// Must return a new instance carrying Registros, PropriedadesSelecionadas, GerarCabecalho
        /// and Separador as they stand at the moment of the call.
        /// </summary>
        protected abstract T Build();

        protected ArquivoCsv()
        {
        }

        protected ArquivoCsv(IEnumerable<TRegistro> registros, IEnumerable<PropriedadeCsv> propriedadesSelecionadas, bool gerarCabecalho, char separador)
        {
            Registros = registros;
            PropriedadesSelecionadas = propriedadesSelecionadas;
            GerarCabecalho = gerarCabecalho;
            Separador = separador;
        }

        public IEnumerable<TRegistro> Registros { get; protected set; }

        public IEnumerable<PropriedadeCsv> PropriedadesSelecionadas { get; protected set; }

        public bool GerarCabecalho { get; protected set; }

        public char Separador { get; protected set; }

        public IEnumerable<string> ConteudoArquivo { get; protected set; }

        public T ComSeparador(char separador)
        {
            Separador = separador;
            return Build();
        }

        public T ComPropriedadesSelecionadas(IEnumerable<PropriedadeCsv> propriedadesSelecionadas)
        {
            PropriedadesSelecionadas = propriedadesSelecionadas;
            return Build();
        }

        public T ComRegistros(IEnumerable<TRegistro> registros)
        {
            Registros = registros;
            return Build();
        }

        public T ComGerarCabecalho(bool gerarCabecalho)
        {
            GerarCabecalho = gerarCabecalho;
            return Build();
        }

        public IEnumerable<string> Salvar()
        {
            var registros = new List<string>();
            // An unset char is '\0', so a file never given a separator is written with ';'.
            var separador = Separador == '\0' ? ';' : Separador;

            // The header joins the column descriptions sorted by Posicao, e.g. Posicao 2 "Valor"
            // and Posicao 1 "Data" give "Data;Valor". Without a column list no header is written,
            // even when GerarCabecalho is true.
            if (GerarCabecalho && PropriedadesSelecionadas != null)
                registros.Add(string.Join(separador.ToString(), PropriedadesSelecionadas.OrderBy(x => x.Posicao).Select(x => x.Descricao)));

            // Registros must be set before Salvar, since Select on a null sequence throws.
            registros.AddRange(Registros.Select(x => x.ComSeparador(separador).ComPropriedadesSelecionadas(PropriedadesSelecionadas).ObterLinha()));

            return registros;
        }
    }
}
