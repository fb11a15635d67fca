using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.FrameworkG5.Projections.ProdutosEServicosEmpresa.Validations;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.ProdutosEServicosEmpresa
{
    public static class ProdutoEServicoEmpresaProjection
    {
        #region Atributos

        /// <summary>
        /// Holds the record being built by the Setar* helpers. It is shared static state, so only
        /// one projection can run at a time, and the helpers must run only after
        /// ProjectModelAsConversao has assigned a fresh instance for the current record.
        /// </summary>
        private static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;

        #endregion

        #region Projeções Produtos e Serviços

        /// <summary>
        /// Método que projeta dados da lista de produtos e serviços vindo do zenrizo Manager para a classe 
        /// de ProdutoServicoEmpresaConversao do serviço de conversão.
        /// </summary>
        /// <param name="produtosServicos">Representa os dados de produtos e serviços vindo do zenrizo Manager.</param>
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoEServico> produtosServicos)
        {
            // Records are projected one by one. The first record that throws stops the whole list,
            // so there is no partial result.
            var produtoServicoEmpresaListaConversao = new List<ProdutoServicoEmpresaConversao>();

            foreach (var produtoEServico in produtosServicos)
            {
                produtoServicoEmpresaListaConversao.Add(ProjectModelAsConversao(produtoEServico));
            }

            var produtoServicoEmpresaListConversao = new ProdutoServicoEmpresaListaConversao();
            produtoServicoEmpresaListConversao.AdicionarProdutosServicosEmpresa(produtoServicoEmpresaListaConversao);
            return produtoServicoEmpresaListConversao;
        }

        /// <summary>
        /// Método que irá projetar dados do Produto e Serviço vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="produtoEServico">Representa os dados de um Produto e Serviço vindo do zenrizo Manager.</param>
        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoEServico produtoEServico)
        {
            try
            {

                var tipoProdutoEServico = ValidarTipoProdutoServico.TipoProdutoEServico(produtoEServico);
                var classificaoProduto = ValidarClassificacaoProduto.ClassificacaoProduto(produtoEServico.Produto);

                // A new instance is created for every record, so values set for one product never
                // carry over into the next. Every Setar* call below writes into this instance, so
                // this line must come before them.
                _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(tipoProdutoEServico, classificaoProduto);

                // ProdutoEServicoEmpresa
                SetarProdutoServicoEmpresa(produtoEServico);

                // ProdutoEServico
                SetarProdutoServico(produtoEServico);

                // Produto
                if (tipoProdutoEServico.Produto)
                {
                    // The product sections run only when the type says product. They read Produto
                    // and ProdutoEmpresa without a null check, so those must be present whenever
                    // Produto is true.
                    SetarProduto(produtoEServico.Produto);

                    // ProdutoEmpresa
                    SetarProdutoEmpresa(produtoEServico);

                    // Estoque
                    SetarEstoque(produtoEServico);
                }

                // Serviço
                if (tipoProdutoEServico.Servico)
                {
                    // A record can be both product and service. In that case both branches run and
                    // fill the same conversion instance.
                    SetarServico(produtoEServico.Servico);

                    // Serviço Empresa
                    SetarServicoEmpresa(produtoEServico.ProdutoEServicoEmpresa.ServicoEmpresa);
                }

                // Campos personalizados
                SetarCamposPersonalizados(produtoEServico.InformacoesCamposPersonalizados);

                // Validation runs only after every section, including custom fields, has been
                // filled, so it sees the complete record.
                _produtoServicoEmpresaConversao.ValidarProdutoServicoEmpresaConversao();

                return _produtoServicoEmpresaConversao;
            }
            catch (Exception ex)
            {
                // The whole source record is logged before rethrowing, so the failing input can be
                // inspected even though the exception only carries its id.
                ErrorInfo.GerarLog(produtoEServico);
                // The rethrow keeps the original message and adds the company record id, so a
                // failing record can be found in the export. It passes ex.InnerException instead
                // of ex, so the stack trace of the original exception is not kept in the chain. If
                // ProdutoEServicoEmpresa is null, building this message throws a
                // NullReferenceException that replaces the original error.
                throw new Exception($"{ex.Message} - Id Produto e Serviço Empresa - {produtoEServico.ProdutoEServicoEmpresa.Id}", ex.InnerException);
            }
        }

        /// <summary>
        /// Método que irá projetar dados da classe de ProdutoEServicoEmpresa vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="produtoEServico">Representa os dados de um Produto e Serviço vindo do zenrizo Manager.</param>
        private static void SetarProdutoServicoEmpresa(ProdutoEServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(produtoEServico.ProdutoEServicoEmpresa.Id,
                        produtoEServico.Ncm?.Numero,
                        produtoEServico.TributacaoFederalId,
                        produtoEServico.ProdutoEServicoEmpresa.PrecoVenda,
                        produtoEServico.ProdutoEServicoEmpresa.PrecoCusto,
                        produtoEServico.ProdutoEServicoEmpresa.PrecoCustoMedio,
                        produtoEServico.ProdutoEServicoEmpresa.IndiceCalcularPrecoCustoId,
                        produtoEServico.ProdutoEServicoEmpresa.IndiceCalcularPrecoVendaId,
                        produtoEServico.ProdutoEServicoEmpresa.LimiteDesconto,
                        produtoEServico.PercentualComissao,
                        produtoEServico.SubGrupo?.ImpressoraId);
        }

        /// <summary>
        /// Método que irá projetar dados da classe de ProdutoEServico vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="produtoEServico">Representa os dados de um Produto e Serviço vindo do zenrizo Manager.</param>
        private static void SetarProdutoServico(ProdutoEServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEServico(produtoEServico.Id,
                                                                 produtoEServico.DataInclusao,
                                                                 produtoEServico.Ativo,
                                                                 produtoEServico.Descricao,
                                                                 produtoEServico.Caracteristica,
                                                                 produtoEServico.CodigoInterno,
                                                                 produtoEServico.GeneroItem?.Codigo,
                                                                 produtoEServico.TipoItem.Codigo,
                                                                 produtoEServico.ProdutoEServicoEmpresa.Vendavel,
                                                                 produtoEServico.Observacao,
                                                                 produtoEServico.Iat.GetNameEnum(),
                                                                 produtoEServico.Ippt.GetNameEnum(),
                                                                 produtoEServico.CodigoContabil,
                                                                 produtoEServico.SubGrupoId,
                                                                 produtoEServico.UnidadeMedidaId);
        }

        /// <summary>
        /// Método que irá projetar dados da classe de Produto vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="produto">Representa os dados de um Produto vindo do zenrizo Manager.</param>
        private static void SetarProduto(Produto produto)
        {
            _produtoServicoEmpresaConversao.SetarProduto(produto.Id,
                                                         produto.CodigoBarra,
                                                         produto.Imagem,
                                                         produto.PesoBruto,
                                                         produto.PesoLiquido,
                                                         produto.Pesavel,
                                                         produto.TipoValidade == TipoValidade.TempoLimitado,
                                                         produto.DiasValidade,
                                                         produto.MarcaId);

            // Composições
            if (produto.Composicao.IsNotNull())
            {
                var componentes = new List<ExpandoObject>();

                foreach (var componenteItem in produto.Composicao.Componentes)
                {
                    dynamic componente = new ExpandoObject();
                    componente.IdProduto = componenteItem.ProdutoComponenteId;
                    componente.Quantidade = componenteItem.Quantidade;
                    componentes.Add(componente);
                }

                _produtoServicoEmpresaConversao.SetarProdutoComposicao(componentes);
            }

            // GLP
            if (produto.Combustivel.IsNotNull())
            {
                // Both the gas percentage and the fuel code come from Combustivel. A missing
                // TipoProdutoAnp sends a null code rather than skipping the call.
                _produtoServicoEmpresaConversao.SetarProdutoGlp(produto.Combustivel.PercentualGasNatural);
                _produtoServicoEmpresaConversao.SetarProdutoCombustivel(produto.Combustivel.TipoProdutoAnp?.Codigo);
            }

            // Medicamento
            if (produto.Medicamento.IsNotNull())
            {
                // The last argument is always an empty string.
                _produtoServicoEmpresaConversao.SetarProdutoMedicamento(
                    produto.Medicamento.RegistroMinisterioSaude,
                    produto.Medicamento.Formula,
                    produto.Medicamento.CodigoAbcFarma,
                    produto.Medicamento.PrecoUnitarioApresentacao,
                    produto.Medicamento.QuantidadeUnidadeFarmacotecnica,
                    produto.Medicamento.Laboratorio,
                    produto.Medicamento.PrincipioAtivo,
                    produto.Medicamento.UsoProlongado.GetNameEnum(),
                    produto.Medicamento.Tipo.GetNameEnum(),
                    produto.Medicamento.ClasseTerapeutica.GetNameEnum(),
                    produto.Medicamento.UnidadeMedidaMedicamento.GetNameEnum(),
                    produto.Medicamento.UnidadeFarmacotecnica.GetNameEnum(),
                    "");
            }
        }

        /// <summary>
        /// Método que irá projetar dados da classe de ProdutoEmpresa vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="produtoEServico">Representa os dados de um Produto e Serviço vindo do zenrizo Manager.</param>
        private static void SetarProdutoEmpresa(ProdutoEServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(
                produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa.Id,
                produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa.Localizacao,
                produtoEServico.Cest,
                produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa.ProdutoTributacaoEstadualId,
                produtoEServico.ProdutoEServicoEmpresa.NumeroFci,
                produtoEServico.Produto.Classificacao == ClassificacaoDosProdutos.Relacionado);
        }

        /// <summary>
        /// Método que irá projetar dados do serviço vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="servico">Representa os dados de um serviço vindo do zenrizo Manager.</param>
        private static void SetarServico(Servico servico)
        {
            // A missing service, activity code or number becomes "0", so the activity passed is 0
            // instead of an exception. A non-null but non-numeric number still goes through ToInt.
            _produtoServicoEmpresaConversao.SetarServico((servico?.CodigoAtividade?.Numero ?? "0").ToInt());
        }

        /// <summary>
        /// Método que irá projetar dados da classe de ServicoEmpresa vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="servicoEmpresa">Representa os dados de serviço empresa vindo do zenrizo Manager.</param>
        private static void SetarServicoEmpresa(ServicoEmpresa servicoEmpresa)
        {
            if (servicoEmpresa != null)
            {
                _produtoServicoEmpresaConversao.SetarServicoEmpresa(
                    servicoEmpresa.SetorId,
                    servicoEmpresa.TributacaoMunicipalId);
                return;
            }

            // A missing ServicoEmpresa is sent as sector 0 and municipal tax 0 instead of being
            // skipped, so the service part is always set.
            _produtoServicoEmpresaConversao.SetarServicoEmpresa(0, 0);
        }

        /// <summary>
        /// Método que irá projetar dados da classe de Estoque vindo do zenrizo Manager para a classe de ProdutoServicoEmpresaConversao
        /// do serviço de conversão.
        /// </summary>
        /// <param name="produtoEServico">Representa os dados de um Produto e Serviço vindo do zenrizo Manager.</param>
        private static void SetarEstoque(ProdutoEServico produtoEServico)
        {
            // Lot stock is used only for medicines that have lot control enabled and at least one
            // lot. A medicine with lot control but no lots, or without a Medicamento, falls
            // through to the grid and serial checks and ends in normal stock.
            if (produtoEServico.Produto.Classificacao == ClassificacaoDosProdutos.Medicamento)
            {
                if (produtoEServico.Produto.Medicamento?.ControleDeLote ?? false)
                {
                    if (produtoEServico.Produto.Medicamento?.LoteMedicamentos?.Any() ?? false)
                    {
                        SetarEstoqueLote(produtoEServico.Produto.Medicamento.LoteMedicamentos, produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa);
                        return;
                    }
                }
            }

            // Classification picks exactly one stock kind. Each branch returns, so a product never
            // gets two stock shapes, and anything unmatched gets normal stock.
            if (produtoEServico.Produto.Classificacao == ClassificacaoDosProdutos.Grade)
            {
                SetarEstoqueGrade(produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa);
                return;
            }

            if (produtoEServico.Produto.Classificacao == ClassificacaoDosProdutos.Serial)
            {
                SetarEstoqueSerial(produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa);
                return;
            }

            // Estoque Normal
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa.Quantidade,
                                                                             produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa.QuantidadeMaxima,
                                                                             produtoEServico.ProdutoEServicoEmpresa.ProdutoEmpresa.QuantidadeMinima);
        }

        /// <summary>
        /// Método que irá projetar dados de Lote do zenrizo Manager acrescentando o produto e acrescentando
        /// os lotes dentro da classe ProdutoServicoEmpresaConversao do serviço de conversão.
        /// </summary>
        /// <param name="lotesMedicamento">Representa dados da classe lote de medicamento do zenrizo Manager</param>
        /// <param name="produtoEmpresa">Representa dados da classe produto-empresa do zenrizo Manager</param>
        private static void SetarEstoqueLote(IEnumerable<LoteMedicamento> lotesMedicamento, ProdutoEmpresa produtoEmpresa)
        {
            var lotes = new List<ExpandoObject>();

            foreach (var lote in lotesMedicamento ?? Enumerable.Empty<LoteMedicamento>())
            {
                dynamic loteConversao = new ExpandoObject();
                loteConversao.Numero = lote.Numero;
                loteConversao.DataFabricacao = lote.DataFabricacao;
                loteConversao.DataValidade = lote.DataValidade;
                loteConversao.PrecoMaximoOuTabelado = lote.PrecoTabeladoOuMaximo;
                loteConversao.Quantidade = lote.Quantidade;
                // Per-lot limits are not taken from the source and are always sent as zero. The
                // maximum and minimum come only from ProdutoEmpresa.
                loteConversao.QuantidadeMaxima = 0m;
                loteConversao.QuantidadeMinima = 0m;

                lotes.Add(loteConversao);
            }

            // produto-empresa
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueLoteNormal(
                produtoEmpresa.Quantidade,
                produtoEmpresa.QuantidadeMaxima,
                produtoEmpresa.QuantidadeMinima,
                lotes);
        }

        /// <summary>
        /// Método que irá projetar dados de Grade do zenrizo Manager acrescentando o produto e acrescentando
        /// os estoques de grade dentro da classe ProdutoServicoEmpresaConversao do serviço de conversão.
        /// </summary>
        /// <param name="produtoEmpresa">Representa dados da classe produto-empresa do zenrizo Manager</param>
        private static void SetarEstoqueGrade(ProdutoEmpresa produtoEmpresa)
        {
            var estoquesGrades = new List<ExpandoObject>();

            // Grid entries missing either a row or a column are dropped, because both are needed
            // for the cell position. A null ProdutoGrades gives an empty list, not an error.
            foreach (var produtoGrade in (produtoEmpresa.ProdutoGrades ?? Enumerable.Empty<ServiceG5.Objects.Grades.ProdutoGrade>()).Where(p => p.GradeColuna.IsNotNull() && p.GradeLinha.IsNotNull()))
            {
                dynamic estoqueGrade = new ExpandoObject();
                estoqueGrade.CodigoBarras = produtoGrade.Barras;
                estoqueGrade.Linha = produtoGrade.GradeLinha.Linha;
                estoqueGrade.Coluna = produtoGrade.GradeColuna.Coluna;
                estoqueGrade.Quantidade = produtoGrade.Quantidade;
                // As with lots, per-cell minimum and maximum are always zero.
                estoqueGrade.QuantidadeMinima = 0m;
                estoqueGrade.QuantidadeMaxima = 0m;

                estoquesGrades.Add(estoqueGrade);
            }

            // produto-empresa
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueGrade(
                produtoEmpresa.Quantidade,
                produtoEmpresa.QuantidadeMaxima,
                produtoEmpresa.QuantidadeMinima,
                estoquesGrades);
        }

        /// <summary>
        /// Método que irá projetar dados de Serial do zenrizo Manager acrescentando o produto e acrescentando
        /// os seriais dentro da classe ProdutoServicoEmpresaConversao do serviço de conversão.
        /// </summary>
        /// <param name="produtoEmpresa">Representa dados da classe produto-empresa do zenrizo Manager</param>
        private static void SetarEstoqueSerial(ProdutoEmpresa produtoEmpresa)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueSerial(
                produtoEmpresa.Quantidade,
                produtoEmpresa.QuantidadeMaxima,
                produtoEmpresa.QuantidadeMinima,
                (produtoEmpresa.Seriais ?? Enumerable.Empty<ServiceG5.Objects.Seriais.Serial>()).Select(serial => serial.Codigo).ToList());
        }

        /// <summary>
        /// Método que irá projetar a coleção de campos personalizados do zenrizo Manager para 
        /// o ProdutoServicoEmpresaConversao do serviço de conversão.
        /// </summary>
        /// <param name="informacoesCamposPersonalizados">Representa dados da classe de informacoesCamposPersonalizados vindo do zenrizo Manager</param>
        private static void SetarCamposPersonalizados(IEnumerable<ServiceG5.Objects.CamposPersonalizados.InformacaoCampoPersonalizado> informacoesCamposPersonalizados)
        {
            // A null collection throws here, which the caller turns into a record error. Each
            // custom field needs a non-null CampoPersonalizado.
            foreach (var campoPersonalizado in informacoesCamposPersonalizados)
            {
                _produtoServicoEmpresaConversao.AdicionarCampoPersonalizado(campoPersonalizado.Informacao,
                    campoPersonalizado.CampoPersonalizado.Id,
                    campoPersonalizado.CampoPersonalizado.Impresso);
            }
        }

        #endregion
    }
}
