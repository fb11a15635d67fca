/*
 * Builds product label data with a mutable fluent builder whose setters each store one field and
 * return the same instance, so calls can be chained. Criar() snapshots the current fields into a
 * new DadoProduto, and Criar(EstoqueDto) expands a stock description into one or more DadoProduto
 * items. In that expansion the serial, grade and lot helpers overwrite the shared fields before
 * each Criar call and reset some of them afterwards, so every item captures the state set just
 * before it was created. Because all calls share one set of fields, the order of calls decides
 * what each item contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class DadoProdutoFactory
    {
        /// <summary>
        /// Divisor for the reference price computed in Criar; it starts at zero, so
        /// SetarBaseCalculoPrecoReferencia must run before Criar or the decimal division throws
        /// DivideByZeroException.
        /// </summary>
        private decimal _baseCalculoPrecoReferencia;
        private string _caracteristica;
        private string _codigoBarras;
        private string _codigoBarrasTributavel;
        private string _codigoInterno;
        private DateTime _dataUltimaCompra;
        private string _descricao;
        private string _descricaoGradeLinhaColuna;
        private string _descricaoPrecoReferencia;
        private long _etiquetasPorItem;
        private string _gradeColuna;
        private string _gradeLinha;
        private string _localizacao;
        private string _marca;
        private string _observacao;
        private decimal _pesoBruto;
        private decimal _pesoLiquido;
        private decimal _precoCusto;
        private decimal _precoVendaVigente;
        private decimal _quantidade;
        private string _condicaoEspecialX;
        private decimal _condicaoEspecialN;
        private string _siglaUnidadeMedida;
        private string _lote;
        private string _serial;
        private DateTime _dataFabricacaoLote;
        private DateTime _dataValidadeLote;
        private DateTime _dataConclusaoOrdemProducao;
        private string _idTabelaPreco;
        private Dictionary<string, decimal> _tabelasPreco;
        private string _condicaoEspecial;
        private string _link;
        private DateTime _dataUltimaAlteracaoPrecoVenda;
        private decimal _precoVendaCadastro;
        private decimal _precoVendaPromocional;
        private bool _isPesavel;

        private decimal _tara;
        private string _produtoServicoEmpresaReferencia;

        public DadoProdutoFactory SetarDescricaoGradeLinhaColuna(string descricaoGradeLinhaColuna)
        {
            _descricaoGradeLinhaColuna = descricaoGradeLinhaColuna;
            return this;
        }

        public DadoProdutoFactory SetarGradeLinha(string gradeLinha)
        {
            _gradeLinha = gradeLinha;
            return this;
        }

        public DadoProdutoFactory SetarGradeColuna(string gradeColuna)
        {
            _gradeColuna = gradeColuna;
            return this;
        }

        public DadoProdutoFactory SetarEtiquetasPorItem(long etiquetasPorItem)
        {
            _etiquetasPorItem = etiquetasPorItem;
            return this;
        }

        public DadoProdutoFactory SetarCodigoBarras(string codigoBarras)
        {
            _codigoBarras = codigoBarras;
            return this;
        }

        public DadoProdutoFactory SetarCodigoBarrasTributavel(string codigoBarrasTributavel)
        {
            _codigoBarrasTributavel = codigoBarrasTributavel;
            return this;
        }

        /// <summary>
        /// Any value of zero or less is replaced by one, so the later division in Criar cannot be
        /// by zero: with a current sale price of 10, a base of 0 becomes 1 and gives a reference of
        /// 10, while a base of 2 gives 5.
        /// </summary>
        public DadoProdutoFactory SetarBaseCalculoPrecoReferencia(decimal precoReferencia)
        {
            _baseCalculoPrecoReferencia = precoReferencia > decimal.Zero ? precoReferencia : decimal.One;
            return this;
        }

        public DadoProdutoFactory SetarDescricaoPrecoReferencia(string descricaoPrecoReferencia)
        {
            _descricaoPrecoReferencia = descricaoPrecoReferencia;
            return this;
        }

        public DadoProdutoFactory SetarPrecoCusto(decimal precoCusto)
        {
            _precoCusto = precoCusto;
            return this;
        }

        public DadoProdutoFactory SetarPrecoVendaVigente(decimal precoVendaVigente)
        {
            _precoVendaVigente = precoVendaVigente;
            return this;
        }

        public DadoProdutoFactory SetarLocalizacao(string localizacao)
        {
            _localizacao = localizacao;
            return this;
        }

        public DadoProdutoFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public DadoProdutoFactory SetarDataUltimaCompra(DateTime dataUltimaCompra)
        {
            _dataUltimaCompra = dataUltimaCompra;
            return this;
        }

        public DadoProdutoFactory SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;
            return this;
        }

        public DadoProdutoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public DadoProdutoFactory SetarSiglaUnidadeMedida(string siglaUnidadeMedida)
        {
            _siglaUnidadeMedida = siglaUnidadeMedida;
            return this;
        }

        public DadoProdutoFactory SetarCaracteristica(string caracteristica)
        {
            _caracteristica = caracteristica;
            return this;
        }

        public DadoProdutoFactory SetarMarca(string marca)
        {
            _marca = marca;
            return this;
        }

        public DadoProdutoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }


        public DadoProdutoFactory SetarPesoLiquido(decimal pesoLiquido)
        {
            _pesoLiquido = pesoLiquido;
            return this;
        }

        public DadoProdutoFactory SetarPesoBruto(decimal pesoBruto)
        {
            _pesoBruto = pesoBruto;
            return this;
        }

        public DadoProdutoFactory SetarLote(string lote)
        {
            _lote = lote;
            return this;
        }

        public DadoProdutoFactory SetarSerial(string serial)
        {
            _serial = serial;
            return this;
        }

        public DadoProdutoFactory SetarDataFabricacaoLote(DateTime dataFabricacao)
        {
            _dataFabricacaoLote = dataFabricacao;
            return this;
        }

        public DadoProdutoFactory SetarDataValidadeLote(DateTime dataValidade)
        {
            _dataValidadeLote = dataValidade;
            return this;
        }

        public DadoProdutoFactory SetarDataConclusaoOrdemProducao(DateTime dataConclusaoOrdemProducao)
        {
            _dataConclusaoOrdemProducao = dataConclusaoOrdemProducao;
            return this;
        }

        public DadoProdutoFactory SetarIdTabelaPreco(string idTabelaPreco)
        {
            _idTabelaPreco = idTabelaPreco;
            return this;
        }

        public DadoProdutoFactory SetarTabelasPreco(Dictionary<string, decimal> tabelasPreco)
        {
            _tabelasPreco = tabelasPreco;
            return this;
        }

        public DadoProdutoFactory SetarCondicaoEspecial(string condicaoEspecial)
        {
            _condicaoEspecial = condicaoEspecial;
            return this;
        }

        public DadoProdutoFactory SetarLink(string linkQrCode)
        {
            _link = linkQrCode;
            return this;
        }

        public DadoProdutoFactory SetarDataUltimaAlteracaoPrecoVenda(DateTime dataUltimaAlteracaoPrecoVenda)
        {
            _dataUltimaAlteracaoPrecoVenda = dataUltimaAlteracaoPrecoVenda;
            return this;
        }

        public DadoProdutoFactory SetarCondicaoEspecialX(string condicaoEspecialX)
        {
            _condicaoEspecialX = condicaoEspecialX;
            return this;
        }

        public DadoProdutoFactory SetarCondicaoEspecialN(decimal condicaoEspecialN)
        {
            _condicaoEspecialN = condicaoEspecialN;
            return this;
        }

        public DadoProdutoFactory SetarPrecoVendaCadastro(decimal precoVendaCadastro)
        {
            _precoVendaCadastro = precoVendaCadastro;
            return this;
        }

        public DadoProdutoFactory SetarPrecoVendaPromocional(decimal precoVendaPromocional)
        {
            _precoVendaPromocional = precoVendaPromocional;
            return this;
        }

        public DadoProdutoFactory SetarIsPesavel(bool isPesavel)
        {
            _isPesavel = isPesavel;
            return this;
        }

        public DadoProdutoFactory SetarTara(decimal tara)
        {
            _tara = tara;
            return this;
        }

        public DadoProdutoFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            _produtoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            return this;
        }

        /// <summary>
        /// Copies the fields as they are at this moment, so later setter calls do not change items
        /// already created; the grade description, grade line and column, location and
        /// reference-price description go through ToStringEmptyWhenNull, while the other strings
        /// are passed as stored.
        /// </summary>
        public DadoProduto Criar()
        {
            // The reference price is the current sale price divided by the base set earlier; for
            // example 12 / 3 gives 4.
            return new DadoProduto(_codigoInterno, _codigoBarras, _descricao, _descricaoGradeLinhaColuna.ToStringEmptyWhenNull(), _precoCusto, _precoVendaVigente, _siglaUnidadeMedida, _caracteristica, _marca, _observacao, _pesoLiquido, _pesoBruto, _localizacao.ToStringEmptyWhenNull(), _gradeLinha.ToStringEmptyWhenNull(), _gradeColuna.ToStringEmptyWhenNull(), string.Empty, _quantidade, _etiquetasPorItem, _precoVendaVigente / _baseCalculoPrecoReferencia, _descricaoPrecoReferencia.ToStringEmptyWhenNull(), _dataUltimaCompra, _lote, _serial, _dataFabricacaoLote, _dataValidadeLote, _dataConclusaoOrdemProducao, _tabelasPreco, _idTabelaPreco, _condicaoEspecial, _link, _dataUltimaAlteracaoPrecoVenda, _codigoBarrasTributavel, _condicaoEspecialN, _condicaoEspecialX, _precoVendaCadastro, _precoVendaPromocional, _isPesavel, _produtoServicoEmpresaReferencia, _tara);
        }

        /// <summary>
        /// Each type check is a separate if rather than an else-if, so the result holds whatever
        /// every matching branch adds.
        /// </summary>
        public IEnumerable<DadoProduto> Criar(EstoqueDto estoqueDto)
        {
            var listaRetorno = new List<DadoProduto>();

            // A null-object stock produces exactly one item using the current fields, with the
            // quantity left unchanged.
            if (estoqueDto.Is<EstoqueDtoNull>())
                listaRetorno.Add(Criar());

            // SetarQuantidade changes the shared field, so this quantity also stays in place for
            // any later Criar on the same factory.
            if (estoqueDto.IsNormal)
                listaRetorno.Add(SetarQuantidade(estoqueDto.Quantidade).Criar());

            if (estoqueDto.Is<EstoqueSerialDto>())
                listaRetorno.AddRange(ProcessarEstoqueSerial(estoqueDto as EstoqueSerialDto));

            if (estoqueDto.Is<EstoqueGradeDto>())
                listaRetorno.AddRange(ProcessarEstoqueGrade(estoqueDto as EstoqueGradeDto));

            if (estoqueDto.Is<EstoqueLoteDto>())
                listaRetorno.AddRange(ProcessarEstoqueLote(estoqueDto as EstoqueLoteDto));

            return listaRetorno;
        }

        private IEnumerable<DadoProduto> ProcessarEstoqueSerial(EstoqueSerialDto estoqueSerialDto)
        {
            // ToListEmptyWhenNull forces the lazy Select to run in order, so each serial is stored
            // and then captured by its own Criar call; every serial produces one item with
            // quantity 1.
            var listaRetorno = estoqueSerialDto.Seriais.Select(serial => SetarSerial(serial.Codigo).SetarQuantidade(1).Criar()).ToListEmptyWhenNull();

            // A serial stock with no serials still yields one label, with an empty serial and
            // quantity 1.
            if (!listaRetorno.Any())
                listaRetorno.Add(SetarSerial(string.Empty).SetarQuantidade(1).Criar());

            // Clears the serial and sets the quantity to 0 so that items created later by the same
            // factory, including the next grade or lot iteration, do not inherit the last serial.
            SetarSerial(string.Empty).SetarQuantidade(0);

            return listaRetorno;
        }

        private IEnumerable<DadoProduto> ProcessarEstoqueGrade(EstoqueGradeDto estoqueGradeDto)
        {
            var listaRetorno = new List<DadoProduto>();

            foreach (var grade in estoqueGradeDto.Grades)
            {
                // The grade description joins the product description with the line and column
                // descriptions, so "Camisa", "P" and "Azul" give "Camisa P Azul"; the grade's
                // barcode replaces the product barcode for the items created in this iteration.
                SetarDescricaoGradeLinhaColuna($"{_descricao} {grade.Linha.Descricao} {grade.Coluna.Descricao}")
                    .SetarGradeLinha(grade.Linha.Descricao)
                    .SetarGradeColuna(grade.Coluna.Descricao)
                    .SetarCodigoBarras(grade.CodigoBarras);

                // A normal grade stock produces one item with that grade's quantity, and continue
                // skips the serial path.
                if (grade.Estoque.IsNormal)
                {
                    listaRetorno.Add(SetarQuantidade(grade.Estoque.Quantidade).Criar());
                    continue;
                }

                // Any grade stock that is not normal goes to serial processing, which creates one
                // item per serial and then resets the serial and quantity, while the grade fields
                // stay set until the next iteration.
                listaRetorno.AddRange(ProcessarEstoqueSerial(grade.Estoque as EstoqueSerialDto));
            }

            // With no items produced, for example an empty Grades list, one placeholder with empty
            // grade fields and quantity 1 is returned.
            if (!listaRetorno.Any())
                listaRetorno.Add(SetarDescricaoGradeLinhaColuna(string.Empty)
                    .SetarGradeLinha(string.Empty)
                    .SetarGradeColuna(string.Empty)
                    .SetarCodigoBarras(string.Empty)
                    .SetarQuantidade(1).Criar());

            // Clears the grade fields, including the barcode, and zeroes the quantity, so the
            // product's own barcode is not restored for later Criar calls.
            SetarDescricaoGradeLinhaColuna(string.Empty)
                .SetarGradeLinha(string.Empty)
                .SetarGradeColuna(string.Empty)
                .SetarCodigoBarras(string.Empty)
                .SetarQuantidade(0);

            return listaRetorno;
        }

        private IEnumerable<DadoProduto> ProcessarEstoqueLote(EstoqueLoteDto estoqueLoteDto)
        {
            var listaRetorno = new List<DadoProduto>();

            // For each lot, the number and dates are stored first so that every item created in
            // this iteration carries them, whether the lot's stock is normal, serial or grade.
            foreach (var lote in estoqueLoteDto.Lotes)
            {
                SetarLote(lote.Numero)
                    .SetarDataFabricacaoLote(lote.DataFabricacao)
                    .SetarDataValidadeLote(lote.DataValidade);

                // These checks are independent ifs, so a lot whose stock matches none of them adds
                // nothing.
                if (lote.Estoque.IsNormal)
                    listaRetorno.Add(SetarQuantidade(lote.Estoque.Quantidade).Criar());

                if (lote.Estoque.Is<EstoqueSerialDto>())
                    listaRetorno.AddRange(ProcessarEstoqueSerial(lote.Estoque as EstoqueSerialDto));

                if (lote.Estoque.Is<EstoqueGradeDto>())
                    listaRetorno.AddRange(ProcessarEstoqueGrade(lote.Estoque as EstoqueGradeDto));
            }

            // If no lot added an item, one placeholder is returned with an empty lot,
            // DateTime.MinValue dates and quantity 1.
            if (!listaRetorno.Any())
                listaRetorno.Add(SetarLote(string.Empty)
                    .SetarDataFabricacaoLote(DateTime.MinValue)
                    .SetarDataValidadeLote(DateTime.MinValue)
                    .SetarQuantidade(1).Criar());

            // Resets the lot fields to empty or DateTime.MinValue and zeroes the quantity so later
            // items do not carry the last lot.
            SetarLote(string.Empty)
                .SetarDataFabricacaoLote(DateTime.MinValue)
                .SetarDataValidadeLote(DateTime.MinValue)
                .SetarQuantidade(0);

            return listaRetorno;
        }
    }
}
