/*
 * Holds a company product's converted data: location, tax references, import sheet number,
 * own-consumption flag and a stock model. Most values enter through the Setar methods, which
 * normalize some inputs and fall back to a default state tax reference. Each stock setter replaces
 * Estoque with one of four models (plain, lot, grid, serial), built from overall quantities and,
 * for the last three, a per-item list. Estoque starts as a NormalNull, so it holds an object
 * before any stock setter runs, and the last stock setter called wins.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque;
using TalriBex.Framework.Services.Dados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ProdutoEmpresaConversao
    {
        public int Id { get; private set; }

        public string Localizacao { get; private set; }

        public string CodigoEspecificadorSubstituicaoTributaria { get; set; }

        public string TributacaoEstadualReferencia { get; private set; }

        public string NumeroFichaConteudoImportacao { get; private set; }

        public bool ConsumoProprio { get; private set; }

        public Normal Estoque { get; private set; } = new NormalNull();

        public void SetarId(int id)
        {
            Id = id;
        }

        public void SetarLocalizacao(string localizacao)
        {
            // When nothing is left after RemoverEspacosEmBranco, an empty string is stored;
            // otherwise the input is kept as given, not the stripped text.
            Localizacao = localizacao.RemoverEspacosEmBranco().Length > 0 ? localizacao : string.Empty;
        }

        public void SetarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;
        }

        public void SetarIdTributacaoEstadual(int idTributacaoEstadual)
        {
            // Ids of zero or below skip the lookup, and an entry with no element yields null; both
            // cases store the default from InformacaoPadrao. SingleOrDefault throws if the entry
            // holds more than one element.
            var tributacaoEstadualId = idTributacaoEstadual > 0 ? InformacaoPropriedade.TributacoesEstaduais[idTributacaoEstadual].SingleOrDefault()?.ObjectId : null;

            TributacaoEstadualReferencia = tributacaoEstadualId ?? InformacaoPadrao.TributacaoEstadualPadrao;
        }

        public void SetarNumeroFichaConteudoImportacao(string numeroFichaConteudoImportacao)
        {
            NumeroFichaConteudoImportacao = numeroFichaConteudoImportacao.ToStringEmpty();
        }

        public void SetarConsumoProprio(bool consumoProprio)
        {
            ConsumoProprio = consumoProprio;
        }

        public void SetarEstoqueNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima)
        {
            Estoque = new Normal(quantidade, quantidadeMaxima, quantidadeMinima);
        }

        public void SetarEstoqueLoteNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, bool medicamento,
            IEnumerable<dynamic> lotes)
        {
            // Each dynamic lot is read through explicit casts, so a missing member or a null in a
            // decimal field throws at runtime. The one medicamento flag is applied to every lot.
            Estoque = new Lote(
                quantidade, quantidadeMinima, quantidadeMaxima,
                lotes.Select(lote => new ItemLote(
                        (string)lote.Numero,
                        (DateTime?)lote.DataFabricacao,
                        (DateTime?)lote.DataValidade,
                        (decimal)lote.PrecoMaximoOuTabelado,
                        medicamento,
                        new Normal((decimal)lote.Quantidade, (decimal)lote.QuantidadeMaxima, (decimal)lote.QuantidadeMinima)))
                    .ToList()
            );
        }

        public void SetarEstoqueGrade(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidaeMinima, IEnumerable<dynamic> grades)
        {
            // Grid items are read the same way as lots, by explicit casts on each dynamic member.
            Estoque = new Grade(
                quantidade, quantidadeMaxima, quantidaeMinima,
                grades.Select(grade => new ItemGrade(
                    (string)grade.CodigoBarras,
                    (string)grade.Linha,
                    (string)grade.Coluna,
                    quantidade: (decimal)grade.Quantidade,
                    quantidadeMinima: (decimal)grade.QuantidadeMinima,
                    quantidadeMaxima: (decimal)grade.QuantidadeMaxima)
                ).ToList()
            );

            ((Grade)Estoque).ValidarGrade();
        }

        public void SetarEstoqueSerial(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, IEnumerable<string> seriais)
        {
            // Each serial string becomes one ItemSerial.
            Estoque = new Serial(
                quantidade, quantidadeMaxima, quantidadeMinima,
                seriais.Select(serial => new ItemSerial(
                    serial
                ))
            );
        }
    }
}
