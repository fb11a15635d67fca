/*
 * Flattens a product's stock DTO into Id/description pairs, one for each lot, grade or serial
 * item. Criar resets the shared static list, tries each kind of stock in turn and returns the
 * filled list. The Processar methods add entries to that list and descend from lots into grades
 * and serials, and from grades into serials, passing the parent's text on as a prefix.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MoreLinq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class EstoqueReferenciaLista
    {
        #region Fields

        private static List<EstoqueReferencia> _lista;

        #endregion

        #region Criar

        public static IEnumerable<EstoqueReferencia> Criar(EstoqueDto estoqueDto)
        {
            // A new list is assigned on each call, so a list returned by an earlier call is not
            // changed later. A cast that does not match gives null, and the Processar method that
            // receives it returns at once.
            _lista = new List<EstoqueReferencia>();                        
            ProcessarLote(estoqueDto as EstoqueLoteDto);
            ProcessarGrade(estoqueDto as EstoqueGradeDto, string.Empty);
            ProcessarSerial(estoqueDto as EstoqueSerialDto, string.Empty);
            return _lista;
        }

        #endregion

        #region ProcessarLote

        private static void ProcessarLote(EstoqueLoteDto estoqueLoteDto)
        {
            if (estoqueLoteDto.IsNull() || !estoqueLoteDto.Lotes.Any())
                return;
            // Only lots whose own stock IsNormal get an entry, but every lot is descended into. A
            // lot "L1" holding grade "Azul" yields the entry "L1 Azul".
            _lista.AddRange(estoqueLoteDto.Lotes.Where(x=>x.Estoque.IsNormal).Select(lote => new EstoqueReferencia(lote.Estoque.Id, lote.ToText)));
            //PERCORRE CADA LOTE
            estoqueLoteDto.Lotes.ForEach(lote =>
            {                
                ProcessarGrade(lote.Estoque as EstoqueGradeDto, lote.ToText);
                ProcessarSerial(lote.Estoque as EstoqueSerialDto, lote.ToText);
            });
        }

        #endregion

        #region ProcessarGrade

        private static void ProcessarGrade(EstoqueGradeDto estoqueGradeDto, string prefixo)
        {
            if (estoqueGradeDto.IsNull() || !estoqueGradeDto.Grades.Any())
                return;
            // With the empty prefix passed by Criar, the text starts with a space, for example "
            // Azul".
            _lista.AddRange(estoqueGradeDto.Grades.Where(x=>x.Estoque.IsNormal).Select(grade => new EstoqueReferencia(grade.Estoque.Id, $"{prefixo} {grade.ToText}")));
            //PERCORRE CADA GRADE
            estoqueGradeDto.Grades.ForEach(grade =>
            {
                ProcessarSerial(grade.Estoque as EstoqueSerialDto, $"{prefixo} {grade.ToText}");
            });
        }

        #endregion

        #region ProcessarSerial

        private static void ProcessarSerial(EstoqueSerialDto estoqueSerialDto, string prefixo)
        {
            if (estoqueSerialDto.IsNull() || !estoqueSerialDto.Itens.Any())
                return;
            // Every serial item is added, with no IsNormal filter, under the item's own Id.
            _lista.AddRange(estoqueSerialDto.Itens.Select(serial => new EstoqueReferencia(serial.Id, $"{prefixo} {serial.ToText}")));
        }

        #endregion
    }

    public struct EstoqueReferencia
    {
        public EstoqueReferencia(string id, string descricao)
        {
            Id = id;
            Descricao = descricao;
        }

        public string Id { get; }
        public string Descricao { get; }
    }
}
