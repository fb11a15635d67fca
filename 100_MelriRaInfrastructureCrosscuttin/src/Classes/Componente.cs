/*
 * Builds the lines of the technical production index table. A Composicao stands for one product
 * and writes a "P" line with its code and description. Each Componente is one of its inputs and
 * writes an "I" line with code, description, unit and quantity. Both Layout methods chain the
 * TabIndiceTecnicoProducao helpers of Formatos, and each helper puts the "|" delimiter before its
 * field. A closing delimiter ends the line, so a product line reads |P|code|description|.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class Componente : Registro
    {

        public Componente(string codigoDoProduto, string descricao, decimal quantidade, string unidade)
        {
            CodigoDoProduto = codigoDoProduto;
            Descricao = descricao;
            Quantidade = quantidade;
            Unidade = unidade;
        }

        public override string REG => "I";
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public string CodigoDoProduto { get; }
        public string Descricao { get; }
        public decimal Quantidade { get; }
        public string Unidade { get; }
        public override string Layout()
        {
             // Unidade is written before Quantidade, which is the reverse of the constructor
             // order. The 3 passed for Quantidade is a count of decimal places, not a width. The
             // text helpers call Replace on their value, so a null Descricao or Unidade throws
             // NullReferenceException. The code field has '.', '/', '(', ')', ',', '-' and spaces
             // removed, is cut to 14 characters, and is then filled with '0' from the left.
             return $"{REG.FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(1,true)}" +
                   $"{CodigoDoProduto.FormatarNumericoPafEcfTabIndiceTecnicoProducao(14)}" +
                   $"{Descricao.FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(100,true)}" +
                   $"{Unidade.FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(3,true)}" +
                   $"{Quantidade.FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(3)}" +
                   $"{Formatos.Delimitador}";
        }
    }

    public class Composicao : Registro
    {
        public Composicao(string codigoDoProduto, string descricao,
            IEnumerable<Componente> componentes)
        {
            CodigoDoProduto = codigoDoProduto;
            Descricao = descricao;
            Componentes = componentes.ToListEmptyWhenNull();
        }

        public override string REG => "P";
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public string CodigoDoProduto { get; }
        public string Descricao { get; }
        public IEnumerable<Componente> Componentes { get; }

        public override string Layout()
        {
            // Only the product's own code and description go on this line; Layout does not write
            // the Componentes list.
            return $"{REG.FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(1, true)}" +
                   $"{CodigoDoProduto.FormatarNumericoPafEcfTabIndiceTecnicoProducao(14)}" +
                   $"{Descricao.FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(100, true)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
