/*
 * Keeps a company's copy of a product: it reads cost and last-purchase and last-sale figures from
 * its Estoque, builds replicas through the product factory, and makes updated instances from
 * pharmacy price-list imports. Each import method follows the same path: it settles three tax
 * references, builds a new Preco through the matching AtualizarPreco overload, and passes
 * everything to the full constructor. Every other field is copied from the current instance,
 * including Estoque, Versao and Id. The derived stock properties treat a null Estoque as empty and
 * return 0 or DateTime.MinValue instead of throwing.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public partial class ProdutoEmpresa : ProdutoEmpresaPersistencia, IProdutoServicoEmpresa
    {
        public ProdutoEmpresa() { }

        /// <summary>
        /// Backing field for Estoque. It is written only through the protected setter, so it
        /// changes only from inside the class hierarchy.
        /// </summary>
        private MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque _estoque;
        /// <summary>
        /// Average cost from the stock record. It returns 0 when Estoque is null, so callers cannot
        /// tell a missing stock record from a real zero average.
        /// </summary>
        public virtual decimal ValorCustoMedio
        {
            get
            {
                var estoque = Estoque;
                if (estoque == null)
                    return 0;
                return estoque.ValorCustoMedio;
            }
        }
        /// <summary>
        /// An explicit cost in Preco always wins, and the stock average is only the fallback. For
        /// example, if Preco.Custo.Valor is 10 and the stock average is 12.50, the result is 10. If
        /// Preco or its Custo is null, the result is 12.50, or 0 when Estoque is also null.
        /// </summary>
        public override decimal ValorCusto
        {
            get
            {
                var preco = Preco;
                // The null check on preco comes first, so a product without any Preco falls
                // through to the average cost instead of failing.
                decimal? precoCusto = preco == null || preco.Custo == null ? (decimal?)null : preco.Custo.Valor;
                if (!precoCusto.HasValue)
                    return ValorCustoMedio;
                return precoCusto.Value;
            }
        }
        /// <summary>
        /// Uses DateTime.MinValue as the "no stock record" value. Code that compares dates should
        /// check for MinValue before treating it as a real purchase date.
        /// </summary>
        public virtual System.DateTime DataUltimaCompra
        {
            get
            {
                var estoque = Estoque;
                if (estoque == null)
                    return System.DateTime.MinValue;
                return estoque.DataUltimaCompra;
            }
        }

        /// <summary>
        /// Same sentinel rule as DataUltimaCompra: MinValue means there is no Estoque, not a sale
        /// at the start of time.
        /// </summary>
        public virtual System.DateTime DataUltimaVenda
        {
            get
            {
                var estoque = Estoque;
                if (estoque == null)
                    return System.DateTime.MinValue;
                return estoque.DataUltimaVenda;
            }
        }
        /// <summary>
        /// Last purchase price from stock, or 0 when there is no Estoque.
        /// </summary>
        public virtual decimal PrecoUltimaCompra
        {
            get
            {
                var estoque = Estoque;
                if (estoque == null)
                    return 0;
                return estoque.PrecoUltimaCompra;
            }
        }
        /// <summary>
        /// A safe cast of ProdutoServico. It is null whenever the underlying item is not a Produto,
        /// which is why AtualizarPesavel checks it first.
        /// </summary>
        public virtual Produto Produto => ProdutoServico as Produto;

        /// <summary>
        /// Writes the cost straight into Preco, so Preco must already exist. Unlike ValorCusto,
        /// there is no null fallback here.
        /// </summary>
        protected virtual void AtualizarCusto(decimal valor, string nomeUsuario) =>
            Preco.SetarPrecoCusto(valor, nomeUsuario);

        /// <summary>
        /// Starts from the base replica factory and adds the company-specific fields. Optional
        /// ObjectId references go through ToStringEmptyWhenDefault, which turns an unset id into an
        /// empty string. For a grid (Grade) stock, the replica's stock gets copies of the grid
        /// items. For any other stock type, only the type is carried into a fresh stock object.
        /// </summary>
        protected override ProdutoServicoEmpresaFactory GerarReplica(EmitenteTributacao emitenteTributacao) => base.GerarReplica(emitenteTributacao)
            .SetarReferenciaPrecoEtiqueta(ReferenciaPrecoEtiqueta)
            .SetarCodigoEspecificadorSubstituicaoTributaria(CodigoEspecificadorSubstituicaoTributaria)
            .SetarCodigoBeneficioFiscalUf(CodigoBeneficioFiscalUf)
            .SetarSistematicaAtacadista(SistematicaAtacadista)
            .SetarCodigoInformacaoAdicionalUf(CodigoInformacaoAdicionalUf)
            .SetarCodigoItemIndiceParticipacaoMunicipio(CodigoItemIndiceParticipacaoMunicipio)
            .SetarCodigoBeneficioFiscalCreditoPresumido(CodigoBeneficioFiscalCreditoPresumido)
            .SetarPercentualCreditoPresumido(PercentualCreditoPresumido)
            .SetarCalculoPrecoCustoReferencia(HelperObjectId.ToStringEmptyWhenDefault(CalculoPrecoCustoReferencia))
            .SetarCalculoPrecoVendaReferencia(HelperObjectId.ToStringEmptyWhenDefault(CalculoPrecoVendaReferencia))
            .SetarTributacaoEstadualReferencia(TributacaoEstadualReferencia.ToString())
            .SetarPercentualComissao(PercentualComissao)
            .SetarAjusteEInformacaoValorProvenienteDocumentoFiscal(HelperObjectId.ToStringEmptyWhenDefault(AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia))
            .SetarEstoque(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque.ObterTipo(Estoque) == Infrastructure.Crosscutting.Enum.TipoEstoque.Grade
                ? MelriRa
                    .Infrastructure.Crosscutting.FluentFactory<EstoqueFactory>
                    .Init()
                    .SetarTipo(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque.ObterTipo(Estoque))
                    .SetarGrades(ValidarItensGradeReplicar(Infrastructure.Crosscutting.Helper.HelperObject.To<EstoqueGrade>(Estoque).Itens.OfType<Estoques.IItemEstoqueGrade>()))
                    .Criar()
                : MelriRa
                    .Infrastructure.Crosscutting.FluentFactory<EstoqueFactory>
                    .Init()
                    .SetarTipo(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque.ObterTipo(Estoque))
                    .Criar());


        /// <summary>
        /// Rebuilds each grid item from its barcode, column, row and Id, passing decimal.Zero as
        /// the fourth constructor argument instead of a value from the source item. ToList
        /// materializes the copies, so the returned sequence is enumerated only once into new
        /// objects.
        /// </summary>
        public virtual IEnumerable<Estoques.IItemEstoqueGrade> ValidarItensGradeReplicar(IEnumerable<Estoques.IItemEstoqueGrade> itens) =>
            itens.Select(s => new Estoques.ItemEstoqueGrade(s.CodigoBarras, s.Coluna, s.Linha, decimal.Zero, s.Id)).Cast<Estoques.IItemEstoqueGrade>().ToList();

        /// <summary>
        /// Current stock record used by every derived cost and date property. It may be null, and
        /// those properties handle that case.
        /// </summary>
        public virtual Estoque Estoque
        {
            get
            {
                return _estoque;
            }

            protected set
            {
                _estoque = value;
            }
        }

        /// <summary>
        /// Under the ShouldSerialize naming convention honored by serializers such as Json.NET and
        /// XmlSerializer, this makes them leave Estoque out of the serialized output.
        /// </summary>
        public virtual bool ShouldSerializeEstoque() => false;

        /// <summary>
        /// The key is valid only when the base check passes and the state tax record agrees.
        /// TributacaoEstadual is dereferenced only after the base check passes, but at that point
        /// it must not be null.
        /// </summary>
        public override bool ChavePafValida => base.ChavePafValida && TributacaoEstadual.ChavePafValida;

        /// <summary>
        /// Builds an updated copy from an AbcFarma import. The product is converted to a
        /// Medicamento and updated from the import row. When the conversion gives null, the
        /// null-conditional call leaves medicamento null and the new instance is built with no
        /// product.
        /// </summary>
        public virtual ProdutoServicoEmpresa AtualizarAbcFarma(ImportacaoAbcFarma importacaoAbcFarma, ProdutoAbcFarma medicamentoAbcFarma)
        {
            ObjectId tributacaoEstadualReferenciaId;
            ObjectId tributacaoIbsCbsReferenciaId;
            ObjectId tributacaoIsReferenciaId;

            var medicamentoTalvez = Infrastructure.Crosscutting.Helper.HelperObject.To<Medicamento>(Produto);
            Medicamento medicamento = medicamentoTalvez?.Atualizar(importacaoAbcFarma, medicamentoAbcFarma);
            // When AlterarTributacao is false, the current references are kept with no parsing.
            // When it is true, a parse exception on any one of the three references makes the
            // catch restore all three current values. For example, if the state reference parses
            // but the IBS/CBS one throws, the state reference is also reverted.
            try
            {
                tributacaoEstadualReferenciaId = importacaoAbcFarma.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoAbcFarma.TributacaoEstadualReferencia) : this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = importacaoAbcFarma.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoAbcFarma.TributacaoIbsCbsReferencia) : this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = importacaoAbcFarma.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoAbcFarma.TributacaoIsReferencia) : this.TributacaoIsReferencia;
            }
            catch (Exception)
            {
                tributacaoEstadualReferenciaId = this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = this.TributacaoIsReferencia;
            }
            // The price depends only on the import flags and the row. Cost and price Id are always
            // carried over from the current Preco.
            var preco = AtualizarPreco(importacaoAbcFarma.AlterarPrecoVenda, importacaoAbcFarma.TipoPrecoAbcFarma, medicamentoAbcFarma);
            // A new instance is returned rather than this one being changed. Estoque, Versao and
            // Id are passed through, so the result replaces the same stored record.
            return new ProdutoEmpresa(tributacaoEstadualReferenciaId, tributacaoIbsCbsReferenciaId, tributacaoIsReferenciaId, Estoque, Localizacao, NumeroFichaConteudoImportacao, ReferenciaPrecoEtiqueta, medicamento, EmpresaReferencia, NcmNbs, preco, TributacaoFederalReferencia, Tara, DataUltimaAlteracaoTributacaoEstadual, DataUltimaAlteracaoTributacaoIbsCbs, DataUltimaAlteracaoTributacaoIs, DisponivelApp, AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, CalculoPrecoCustoReferencia, CalculoPrecoVendaReferencia, MargemLucroAplicada, ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao, CodigoEspecificadorSubstituicaoTributaria, CodigoBeneficioFiscalUf, SistematicaAtacadista, CodigoInformacaoAdicionalUf, CodigoItemIndiceParticipacaoMunicipio, CodigoBeneficioFiscalCreditoPresumido, PercentualCreditoPresumido, VasilhameReferencia, Vendavel, Versao, Id);


        }
        /// <summary>
        /// Keeps the current cost and Preco.Id and rebuilds only the sale price. The new sale value
        /// is used only when alterarPrecoVenda is true and the looked-up value is positive. For
        /// example, a row priced 0 with the flag set still keeps the current Preco.Venda. Preco
        /// must be non-null, since Custo, Venda and Id are read from it without checks.
        /// </summary>
        private Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.Preco AtualizarPreco(bool alterarPrecoVenda, Infrastructure.Crosscutting.Enum.TipoPrecoAbcFarma tipoPreco, ProdutoAbcFarma medicamentoAbcFarma)
        {
            decimal valor = medicamentoAbcFarma.Produto.ObterPrecoVenda(tipoPreco);
            return MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.PrecoFactory>.Init()
                .SetarPrecoCusto(Preco.Custo)
                .SetarPrecoVenda(alterarPrecoVenda && valor > 0 ? MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.PrecoBaseFactory>.Init().SetarValor(valor).Criar<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.Venda>() : Preco.Venda)
                .SetarId(Preco.Id)
                .Criar();
        }
        /// <summary>
        /// Same tax and price handling as AtualizarAbcFarma, but the current Produto is passed
        /// unchanged instead of being converted and updated as a Medicamento. This suits items that
        /// are not medicines.
        /// </summary>
        public virtual ProdutoServicoEmpresa AtualizarProdutoAbcFarma(ImportacaoAbcFarma importacaoAbcFarma, ProdutoAbcFarma medicamentoAbcFarma)
        {
            ObjectId tributacaoEstadualReferenciaId;
            ObjectId tributacaoIbsCbsReferenciaId;
            ObjectId tributacaoIsReferenciaId;
            try
            {
                tributacaoEstadualReferenciaId = importacaoAbcFarma.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoAbcFarma.TributacaoEstadualReferencia) : this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = importacaoAbcFarma.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoAbcFarma.TributacaoIbsCbsReferencia) : this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = importacaoAbcFarma.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoAbcFarma.TributacaoIsReferencia) : this.TributacaoIsReferencia;
            }
            catch (Exception)
            {
                tributacaoEstadualReferenciaId = this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = this.TributacaoIsReferencia;
            }
            var preco = AtualizarPreco(importacaoAbcFarma.AlterarPrecoVenda, importacaoAbcFarma.TipoPrecoAbcFarma, medicamentoAbcFarma);
            return new ProdutoEmpresa(tributacaoEstadualReferenciaId, tributacaoIbsCbsReferenciaId, tributacaoIsReferenciaId, Estoque, Localizacao, NumeroFichaConteudoImportacao, ReferenciaPrecoEtiqueta, Produto, EmpresaReferencia, NcmNbs, preco, TributacaoFederalReferencia, Tara, DataUltimaAlteracaoTributacaoEstadual, DataUltimaAlteracaoTributacaoIbsCbs, DataUltimaAlteracaoTributacaoIs, DisponivelApp, AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, CalculoPrecoCustoReferencia, CalculoPrecoVendaReferencia, MargemLucroAplicada, ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao, CodigoEspecificadorSubstituicaoTributaria, CodigoBeneficioFiscalUf, SistematicaAtacadista, CodigoInformacaoAdicionalUf, CodigoItemIndiceParticipacaoMunicipio, CodigoBeneficioFiscalCreditoPresumido, PercentualCreditoPresumido, VasilhameReferencia, Vendavel, Versao, Id);
        }

        /// <summary>
        /// Guia da Farmácia counterpart of AtualizarAbcFarma. It updates the Medicamento from the
        /// import row, falls back to all current tax references when any parse throws, and builds a
        /// new instance with the same Estoque, Versao and Id.
        /// </summary>
        public virtual ProdutoServicoEmpresa AtualizarGuiaDaFarmacia(ImportacaoGuiaDaFarmacia importacaoGuiaDaFarmacia, ProdutoGuiaDaFarmacia medicamentoGuiaDaFarmacia)
        {
            ObjectId tributacaoEstadualReferenciaId;
            ObjectId tributacaoIbsCbsReferenciaId;
            ObjectId tributacaoIsReferenciaId;

            var medicamentoTalvez = Infrastructure.Crosscutting.Helper.HelperObject.To<Medicamento>(Produto);
            Medicamento medicamento = medicamentoTalvez?.Atualizar(importacaoGuiaDaFarmacia, medicamentoGuiaDaFarmacia);
            try
            {
                tributacaoEstadualReferenciaId = importacaoGuiaDaFarmacia.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoGuiaDaFarmacia.TributacaoEstadualReferencia) : this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = importacaoGuiaDaFarmacia.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoGuiaDaFarmacia.TributacaoIbsCbsReferencia) : this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = importacaoGuiaDaFarmacia.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoGuiaDaFarmacia.TributacaoIsReferencia) : this.TributacaoIsReferencia;
            }
            catch (Exception)
            {
                tributacaoEstadualReferenciaId = this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = this.TributacaoIsReferencia;
            }
            // Resolves to the Guia da Farmácia overload of AtualizarPreco, chosen by the
            // TipoPrecoGuiaDaFarmacia argument type.
            var preco = AtualizarPreco(importacaoGuiaDaFarmacia.AlterarPrecoVenda, importacaoGuiaDaFarmacia.TipoPrecoGuiaDaFarmacia, medicamentoGuiaDaFarmacia);

            return new ProdutoEmpresa(tributacaoEstadualReferenciaId, tributacaoIbsCbsReferenciaId, tributacaoIsReferenciaId, Estoque, Localizacao, NumeroFichaConteudoImportacao, ReferenciaPrecoEtiqueta, medicamento, EmpresaReferencia, NcmNbs, preco, TributacaoFederalReferencia, Tara, DataUltimaAlteracaoTributacaoEstadual, DataUltimaAlteracaoTributacaoIbsCbs, DataUltimaAlteracaoTributacaoIs, DisponivelApp, AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, CalculoPrecoCustoReferencia, CalculoPrecoVendaReferencia, MargemLucroAplicada, ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao, CodigoEspecificadorSubstituicaoTributaria, CodigoBeneficioFiscalUf, SistematicaAtacadista, CodigoInformacaoAdicionalUf, CodigoItemIndiceParticipacaoMunicipio, CodigoBeneficioFiscalCreditoPresumido, PercentualCreditoPresumido, VasilhameReferencia, Vendavel, Versao, Id);


        }
        /// <summary>
        /// Overload for Guia da Farmácia price types. Its rules match the AbcFarma overload: the
        /// cost and Id are kept, and the sale price is replaced only when the flag is set and the
        /// value is above zero.
        /// </summary>
        private MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.Preco AtualizarPreco(bool alterarPrecoVenda, Infrastructure.Crosscutting.Enum.TipoPrecoGuiaDaFarmacia tipoPreco, ProdutoGuiaDaFarmacia medicamentoGuiaDaFarmacia)
        {

            decimal valor = medicamentoGuiaDaFarmacia.Produto.ObterPrecoVenda(tipoPreco);
            return MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.PrecoFactory>.Init()
                .SetarPrecoCusto(Preco.Custo)
                .SetarPrecoVenda(alterarPrecoVenda && valor > 0 ? MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.PrecoBaseFactory>.Init().SetarValor(valor).Criar<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos.Venda>() : Preco.Venda)
                .SetarId(Preco.Id)
                .Criar();
        }
        /// <summary>
        /// Guia da Farmácia counterpart of AtualizarProdutoAbcFarma. The current Produto is kept as
        /// is, and only the tax references and sale price can change.
        /// </summary>
        public virtual ProdutoServicoEmpresa AtualizarProdutoGuiaDaFarmacia(ImportacaoGuiaDaFarmacia importacaoGuiaDaFarmacia, ProdutoGuiaDaFarmacia medicamentoGuiaDaFarmacia)
        {
            ObjectId tributacaoEstadualReferenciaId;
            ObjectId tributacaoIbsCbsReferenciaId;
            ObjectId tributacaoIsReferenciaId;
            try
            {
                tributacaoEstadualReferenciaId = importacaoGuiaDaFarmacia.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoGuiaDaFarmacia.TributacaoEstadualReferencia) : this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = importacaoGuiaDaFarmacia.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoGuiaDaFarmacia.TributacaoIbsCbsReferencia) : this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = importacaoGuiaDaFarmacia.AlterarTributacao ? HelperObjectId.TryParseReferencia(importacaoGuiaDaFarmacia.TributacaoIsReferencia) : this.TributacaoIsReferencia;
            }
            catch (Exception)
            {
                tributacaoEstadualReferenciaId = this.TributacaoEstadualReferencia;
                tributacaoIbsCbsReferenciaId = this.TributacaoIbsCbsReferencia;
                tributacaoIsReferenciaId = this.TributacaoIsReferencia;
            }
            var preco = AtualizarPreco(importacaoGuiaDaFarmacia.AlterarPrecoVenda, importacaoGuiaDaFarmacia.TipoPrecoGuiaDaFarmacia, medicamentoGuiaDaFarmacia);
            return new ProdutoEmpresa(tributacaoEstadualReferenciaId, tributacaoIbsCbsReferenciaId, tributacaoIsReferenciaId, Estoque, Localizacao, NumeroFichaConteudoImportacao, ReferenciaPrecoEtiqueta, Produto, EmpresaReferencia, NcmNbs, preco, TributacaoFederalReferencia, Tara, DataUltimaAlteracaoTributacaoEstadual, DataUltimaAlteracaoTributacaoIbsCbs, DataUltimaAlteracaoTributacaoIs, DisponivelApp, AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, CalculoPrecoCustoReferencia, CalculoPrecoVendaReferencia, MargemLucroAplicada, ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao, CodigoEspecificadorSubstituicaoTributaria, CodigoBeneficioFiscalUf, SistematicaAtacadista, CodigoInformacaoAdicionalUf, CodigoItemIndiceParticipacaoMunicipio, CodigoBeneficioFiscalCreditoPresumido, PercentualCreditoPresumido, VasilhameReferencia, Vendavel, Versao, Id);
        }

        /// <summary>
        /// Availability check for a sale. A Composicao skips the check entirely when compositions
        /// are assembled automatically. Otherwise the check is delegated to Estoque, which must be
        /// non-null here, unlike in the derived properties.
        /// </summary>
        public virtual void TemEstoque(Estoque estoque, IEnumerable<Estoque> estoquesVendidos, bool permitirEstoqueNegativo, bool montarComposicaoAutomaticamente, bool isOrcamento)
        {
            if (Produto is Composicao && montarComposicaoAutomaticamente) return;
            Estoque.TemEstoque(estoque, estoquesVendidos, permitirEstoqueNegativo, isOrcamento);
        }
        /// <summary>
        /// Replaces only the reference. DataUltimaAlteracaoTributacaoEstadual is not touched here,
        /// so callers that track the change date must update it themselves.
        /// </summary>
        public virtual void AtualizarTributacaoEstadual(ObjectId tributacaoEstadualReferencia) => TributacaoEstadualReferencia = tributacaoEstadualReferencia;
        /// <summary>
        /// Sets Pesavel on the referenced Produto object rather than on this instance. It does
        /// nothing when Produto is null, for example when ProdutoServico is not a Produto.
        /// </summary>
        public virtual void AtualizarPesavel(bool pesavel)
        {
            if (Infrastructure.Crosscutting.Helper.HelperObject.IsNull(Produto))
                return;
            Produto.Pesavel = pesavel;
        }
    }
}
