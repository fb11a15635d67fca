/*
 * Turns one line of a sale, a purchase, a service or a SAT record (Pecascha, Servicha) into a
 * uniform movement item, with one constructor for each source row type. Each constructor copies
 * quantity, price, discount, total and surcharge from its row, computes TotalBruto from unit price
 * and quantity, and picks a CFOP from the row or a fixed default. It then builds only the tax
 * blocks that row type supplies. Most constructors end in GerarEstoque, which picks the stock
 * quantity shape from the product classification. Vendedor and Tecnico are the only members that
 * can be set after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    /// <summary>
    /// Members a constructor does not assign keep their defaults: null for strings and tax blocks,
    /// zero for amounts and CFOP, and DateTime.MinValue for DataHora. Code that reads an item must
    /// check which blocks exist for the row type it came from.
    /// </summary>
    public class MovimentacaoItem
    {
        /// <summary>
        /// Sales order line: the CFOP is a fixed 5102, not read from the row, and no ICMS, PIS or
        /// COFINS blocks are built. IPI takes the outgoing CST from the given taxation. Serials are
        /// passed empty, so a Serial product always ends up with a QuantidadeNormal here.
        /// </summary>
        public MovimentacaoItem(ProPedVenda proPedVenda,
            ProdutoEServico produtoEServico,
            TributacaoIpi tributacaoIpi,
            PessoaHistorico vendedor)
        {
            CodigoInterno = proPedVenda.Codigo;
            Quantidade = proPedVenda.Qtd_Ped.ToDecimal();
            Preco = proPedVenda.Valor_Unitario.ToDecimal();
            Cancelado = proPedVenda.Cancelado;
            Observacao = proPedVenda.Obs;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = 5102;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = proPedVenda.Desconto_Total.ToDecimal();
            Total = proPedVenda.Valor_Total.ToDecimal();
            // TotalBruto is unit price times quantity before discount and surcharge, while Total
            // is copied from the row as stored; for example 12.50 × 3 gives 37.50 whatever
            // Valor_Total holds.
            TotalBruto = proPedVenda.Valor_Unitario.ToDecimal() * proPedVenda.Qtd_Ped.ToDecimal();
            OutrasDespesas = proPedVenda.Acrescimo_Total.ToDecimal();
            ItemIpi = new ItemIpi(proPedVenda, tributacaoIpi.IpiSaida.Cst);
            Vendedor = vendedor;
            GerarEstoque(proPedVenda.Qtd_Ped.ToDecimal(), produtoEServico.Classificacao, proPedVenda.Grade_Vendida, Enumerable.Empty<string>());
        }

        /// <summary>
        /// Purchase order line: no Cancelado and no seller are set, the CFOP is a fixed 1102, IPI
        /// takes the incoming CST, and the grade comes from Grade_Qua_Ped.
        /// </summary>
        public MovimentacaoItem(ProPedCompra proPedCompra,
            ProdutoEServico produtoEServico,
            TributacaoIpi tributacaoIpi)
        {
            CodigoInterno = proPedCompra.Codigo;
            Quantidade = proPedCompra.Qtd_Ped.ToDecimal();
            Preco = proPedCompra.Valor_Unitario.ToDecimal();
            Observacao = proPedCompra.Obs;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = 1102;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = proPedCompra.Desconto_Total.ToDecimal();
            Total = proPedCompra.Valor_Total.ToDecimal();
            TotalBruto = proPedCompra.Valor_Unitario.ToDecimal() * proPedCompra.Qtd_Ped.ToDecimal();
            OutrasDespesas = proPedCompra.Acrescimo_Total.ToDecimal();
            ItemIpi = new ItemIpi(proPedCompra, tributacaoIpi.IpiEntrada.Cst);
            GerarEstoque(proPedCompra.Qtd_Ped.ToDecimal(), produtoEServico.Classificacao, proPedCompra.Grade_Qua_Ped, Enumerable.Empty<string>());
        }

        public MovimentacaoItem(IteCompras iteCompra,
           ProdutoEServico produtoEServico,
           TributacaoIpi tributacaoIpi)
        {
            CodigoInterno = iteCompra.Codigo;
            Quantidade = iteCompra.Qtd.ToDecimal();
            // decimal.Round with two places uses banker's rounding (MidpointRounding.ToEven), so
            // 10.125 becomes 10.12 and 10.135 becomes 10.14.
            Preco = decimal.Round(iteCompra.Valor_Unitario.ToDecimal(), 2);
            DataHora = iteCompra.Data_Emissao;
            Observacao = iteCompra.Obs;
            Historico = new ItemHistorico(produtoEServico);
            // The row's Cfop is used only when it is non-empty and does not start with "0"; it
            // then goes through RetirarCaracterEspecial and ToInt. Otherwise the fixed 1102
            // applies, so "0102" also yields 1102.
            CodigoCfop = iteCompra.Cfop.IsNotNullOrEmpty() && !iteCompra.Cfop.StartsWith("0") ? iteCompra.Cfop.RetirarCaracterEspecial().ToInt() : 1102;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = iteCompra.Desconto_Total.ToDecimal();
            Total = iteCompra.Valor_Total.ToDecimal();
            // Unlike the other constructors, TotalBruto here multiplies the already rounded Preco:
            // a unit value of 3.3333 with quantity 3 gives 3.33 × 3 = 9.99.
            TotalBruto = Preco * Quantidade;
            OutrasDespesas = iteCompra.Acrescimo_Total.ToDecimal();
            Frete = iteCompra.Frete.ToDecimal();
            Seguro = iteCompra.Seguro.ToDecimal();
            // The choice between ISSQN and ICMS depends on Historico.TipoProdutoOuServico. The
            // ISSQN block for services is created empty, with nothing copied from the row.
            if (Historico.TipoProdutoOuServico == TipoProdutoOuServico.Servico)
            {
                ItemIssqn = new ItemIssqn();
            }
            else
            {
                ItemIcms = new ItemIcms(iteCompra);
            }

            ItemPis = new ItemPisCofins(iteCompra, TipoPisCofins.Pis);
            ItemCofins = new ItemPisCofins(iteCompra, TipoPisCofins.Cofins);
            ItemIpi = new ItemIpi(iteCompra, tributacaoIpi.IpiSaida.Cst);

            // Seriais is read with a null-conditional, so a missing list arrives as null;
            // GerarEstoque then falls back to QuantidadeNormal.
            GerarEstoque(iteCompra.Qtd.ToDecimal(), produtoEServico.Classificacao, iteCompra.Grade_Qua, iteCompra.Seriais?.Select(s => s.Serial).ToList());
        }

        /// <summary>
        /// Sales invoice line: the importacao flag decides whether the import declaration and
        /// import tax blocks are built. ICMS, interstate destination ICMS, PIS, COFINS and IPI are
        /// always built from the row.
        /// </summary>
        public MovimentacaoItem(IteVendas iteVenda,
            ProdutoEServico produtoEServico,
            TributacaoIpi tributacaoIpi,
            bool importacao,
            PessoaHistorico vendedor)
        {
            CodigoInterno = iteVenda.Codigo;
            Quantidade = iteVenda.Qtd.ToDecimal();
            Preco = iteVenda.Valor_Unitario.ToDecimal();
            DataHora = iteVenda.Data_Emissao;
            Cancelado = iteVenda.Cancelada;
            Observacao = iteVenda.Obs;
            NumeroFci = iteVenda.Fci;
            Historico = new ItemHistorico(produtoEServico);
            // No fallback here: the row's Cfop always goes through RetirarCaracterEspecial and
            // ToInt.
            CodigoCfop = iteVenda.Cfop.RetirarCaracterEspecial().ToInt();
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = iteVenda.Desconto_Total.ToDecimal();
            Total = iteVenda.Valor_Total.ToDecimal();
            TotalBruto = iteVenda.Valor_Unitario.ToDecimal() * iteVenda.Qtd.ToDecimal();
            OutrasDespesas = iteVenda.Acrescimo_Total.ToDecimal();
            Frete = iteVenda.Frete.ToDecimal();
            Seguro = iteVenda.Seguro.ToDecimal();
            ItemIcms = new ItemIcms(iteVenda);
            ItemIcmsUfDestino = new ItemIcmsUfDestino(iteVenda);
            ItemPis = new ItemPisCofins(iteVenda, TipoPisCofins.Pis);
            ItemCofins = new ItemPisCofins(iteVenda, TipoPisCofins.Cofins);

            ItemIpi = new ItemIpi(iteVenda, tributacaoIpi.IpiSaida.Cst);

            GerarEstoque(iteVenda.Qtd.ToDecimal(), produtoEServico.Classificacao, iteVenda.Grade_Vendida, iteVenda.Seriais?.Select(s => s.Serial).ToList());
            // Vendedor is assigned before the early return, so it is set whether or not the line
            // is an import.
            Vendedor = vendedor;
            // When importacao is false, DeclaracaoImportacao and ImpostoImportacao stay null.
            if (!importacao)
                return;
            DeclaracaoImportacao = new ItemDeclaracaoImportacao(iteVenda.Imp_Ndi, iteVenda.Imp_Ddi, iteVenda.Imp_XLocDesemb,
                iteVenda.Imp_UfDesemb, iteVenda.Imp_DDesemb, iteVenda.Imp_CnpjEncomendante,
                iteVenda.Imp_UfEncomendante, iteVenda.Imp_TpViaTransp, iteVenda.Imp_TpIntermedio, iteVenda.Imp_CExportador);
            // SetarAdicao attaches the addition data to the declaration created just above, so it
            // must come after that construction.
            DeclaracaoImportacao.SetarAdicao(iteVenda.Imp_NAdicao, iteVenda.Imp_NSeqAdic, iteVenda.Imp_CFabricante, iteVenda.Imp_VDescDi.ToDecimal());
            ImpostoImportacao = new ItemImpostoImportacao(iteVenda.Ii_Base.ToDecimal(), iteVenda.DespAduana.ToDecimal(),
                iteVenda.Valor_Ii.ToDecimal(), iteVenda.Valor_Iof.ToDecimal());
        }

        /// <summary>
        /// Service line: GerarEstoque is not called, so Estoque stays null. No ICMS or IPI is
        /// built, ISSQN uses the given municipality code, and the person is stored as Tecnico
        /// rather than Vendedor.
        /// </summary>
        public MovimentacaoItem(IteServico iteServico,
            ProdutoEServico produtoEServico,
            int codigoMunicipioOcorrencia,
            PessoaHistorico tecnico)
        {
            CodigoInterno = iteServico.Codigo;
            Quantidade = iteServico.Qtd.ToDecimal();
            Preco = iteServico.Valor_Unitario.ToDecimal();
            DataHora = iteServico.Data_Saida;
            Cancelado = iteServico.Cancelada;
            Observacao = iteServico.Observacoes;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = iteServico.Cfop.RetirarCaracterEspecial().ToInt();
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = iteServico.Desconto_Total.ToDecimal();
            Total = iteServico.Valor_Total.ToDecimal();
            TotalBruto = iteServico.Valor_Unitario.ToDecimal() * iteServico.Qtd.ToDecimal();
            OutrasDespesas = iteServico.Acrescimo_Total.ToDecimal();
            ItemPis = new ItemPisCofins(iteServico, TipoPisCofins.Pis);
            ItemCofins = new ItemPisCofins(iteServico, TipoPisCofins.Cofins);
            ItemIssqn = new ItemIssqn(iteServico, codigoMunicipioOcorrencia);
            Tecnico = tecnico;
        }

        #region ECF/NFCe
        /// <summary>
        /// NFC-e sale line: Codigo is turned into a string and Cfop is already an int, so no
        /// parsing is done. Frete, Seguro and OutrasDespesas come from the row's Tot_ fields.
        /// </summary>
        public MovimentacaoItem(IteVendas_Nfce iteVendasNfce,
            ProdutoEServico produtoEServico,
            int codigoMunicipioOcorrencia,
            PessoaHistorico vendedor)
        {
            CodigoInterno = iteVendasNfce.Codigo.ToString();
            Quantidade = iteVendasNfce.Qtd.ToDecimal();
            Preco = iteVendasNfce.Preco.ToDecimal();
            Cancelado = iteVendasNfce.Cancelado;
            Observacao = iteVendasNfce.Obs;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = iteVendasNfce.Cfop;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = iteVendasNfce.Tot_Desconto.ToDecimal();
            Total = iteVendasNfce.Total.ToDecimal();
            TotalBruto = iteVendasNfce.Preco.ToDecimal() * iteVendasNfce.Qtd.ToDecimal();
            OutrasDespesas = iteVendasNfce.Tot_Outras.ToDecimal();
            Frete = iteVendasNfce.Tot_Frete.ToDecimal();
            Seguro = iteVendasNfce.Tot_Seguro.ToDecimal();

            // This constructor chooses between ICMS and ISSQN by produtoEServico.Classificacao,
            // where the purchase, ECF and SAT constructors test Historico.TipoProdutoOuServico. A
            // service gets an ISSQN block filled from the row and the municipality code.
            if (produtoEServico.Classificacao != ClassificacaoProdutoServico.Servico)
            {
                ItemIcms = new ItemIcms(iteVendasNfce);
            }
            else
            {
                ItemIssqn = new ItemIssqn(iteVendasNfce, codigoMunicipioOcorrencia);
            }

            ItemPis = new ItemPisCofins(iteVendasNfce, TipoPisCofins.Pis);
            ItemCofins = new ItemPisCofins(iteVendasNfce, TipoPisCofins.Cofins);

            GerarEstoque(iteVendasNfce.Qtd.ToDecimal(), produtoEServico.Classificacao, iteVendasNfce.Grade_Vendida, Enumerable.Empty<string>());
            Vendedor = vendedor;
        }

        /// <summary>
        /// ECF sale line; no IPI block is built.
        /// </summary>
        public MovimentacaoItem(Itevendas_Ecf itevendaEcf,
            ProdutoEServico produtoEServico,
            PessoaHistorico vendedor)
        {
            CodigoInterno = itevendaEcf.Codigo;
            Quantidade = itevendaEcf.Qtd.ToDecimal();
            Preco = itevendaEcf.Valor_Unitario.ToDecimal();
            Cancelado = itevendaEcf.Cancelada;
            Observacao = itevendaEcf.Obs;
            Historico = new ItemHistorico(produtoEServico);
            // Only a null Cfop falls back to 5102; any other value, including an empty string,
            // goes through RetirarCaracterEspecial and ToInt.
            CodigoCfop = itevendaEcf.Cfop.IsNotNull() ? itevendaEcf.Cfop.RetirarCaracterEspecial().ToInt() : 5102;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = itevendaEcf.Desconto_Total.ToDecimal();
            Total = itevendaEcf.Valor_Total.ToDecimal();
            TotalBruto = itevendaEcf.Valor_Unitario.ToDecimal() * itevendaEcf.Qtd.ToDecimal();
            OutrasDespesas = itevendaEcf.Acrescimo_Total.ToDecimal();
            Frete = itevendaEcf.Frete.ToDecimal();
            Seguro = itevendaEcf.Seguro.ToDecimal();

            if (Historico.TipoProdutoOuServico == TipoProdutoOuServico.Servico)
            {
                ItemIssqn = new ItemIssqn();
            }
            else
            {
                ItemIcms = new ItemIcms(itevendaEcf);
            }
            // PIS and COFINS are built only when their CST text is still non-empty after
            // whitespace is removed; otherwise ItemPis or ItemCofins stays null.
            if (itevendaEcf.Pis_St.RemoverEspacosEmBranco().IsNotNullOrEmpty())
            {
                ItemPis = new ItemPisCofins(itevendaEcf, TipoPisCofins.Pis);
            }
            if (itevendaEcf.Cofins_St.RemoverEspacosEmBranco().IsNotNullOrEmpty())
            {
                ItemCofins = new ItemPisCofins(itevendaEcf, TipoPisCofins.Cofins);
            }

            GerarEstoque(itevendaEcf.Qtd.ToDecimal(), produtoEServico.Classificacao, itevendaEcf.Grade_Vendida, Enumerable.Empty<string>());
            Vendedor = vendedor;
        }

        /// <summary>
        /// ECF service line, built like the service line above: no stock, no ICMS or IPI, ISSQN
        /// from the row with the municipality code, and a technician instead of a seller.
        /// </summary>
        public MovimentacaoItem(IteServico_Ecf iteServicoEcf,
            ProdutoEServico produtoEServico,
            int codigoMunicipioOcorrencia,
            PessoaHistorico tecnico)
        {
            CodigoInterno = iteServicoEcf.Codigo;
            Quantidade = iteServicoEcf.Qtd.ToDecimal();
            Preco = iteServicoEcf.Valor_Unitario.ToDecimal();
            DataHora = iteServicoEcf.Data_Saida;
            Cancelado = iteServicoEcf.Cancelada;
            Observacao = iteServicoEcf.Observacoes;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = iteServicoEcf.Cfop.RetirarCaracterEspecial().ToInt();
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = iteServicoEcf.Desconto_Total.ToDecimal();
            Total = iteServicoEcf.Valor_Total.ToDecimal();
            TotalBruto = iteServicoEcf.Valor_Unitario.ToDecimal() * iteServicoEcf.Qtd.ToDecimal();
            OutrasDespesas = iteServicoEcf.Acrescimo_Total.ToDecimal();
            ItemPis = new ItemPisCofins(iteServicoEcf, TipoPisCofins.Pis);
            ItemCofins = new ItemPisCofins(iteServicoEcf, TipoPisCofins.Cofins);
            ItemIssqn = new ItemIssqn(iteServicoEcf, codigoMunicipioOcorrencia);
            Tecnico = tecnico;
        }
        #endregion

        #region SAT
        /// <summary>
        /// SAT part: the caller supplies the code and the CFOP is a fixed 5102. No tax blocks,
        /// Observacao, Frete or Seguro are set, but stock is still built through GerarEstoque.
        /// </summary>
        public MovimentacaoItem(
            string codigoInterno,
            Pecascha peca,
            ProdutoEServico produtoEServico)
        {
            CodigoInterno = codigoInterno;
            Quantidade = peca.Quantia.ToDecimal();
            Preco = peca.Valor_Unitario.ToDecimal();
            Cancelado = peca.Cancelado;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = 5102;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = peca.Desconto_Total.ToDecimal();
            Total = peca.Total.ToDecimal();
            TotalBruto = peca.Valor_Unitario.ToDecimal() * peca.Quantia.ToDecimal();
            OutrasDespesas = peca.Acrescimo_Total.ToDecimal();
            GerarEstoque(peca.Quantia.ToDecimal(), produtoEServico.Classificacao, peca.Grade_Vendida, Enumerable.Empty<string>());
        }

        /// <summary>
        /// SAT service: the caller supplies the code, the CFOP is a fixed 5933, and only an empty
        /// ISSQN block is built when the product is a service.
        /// </summary>
        public MovimentacaoItem(
            string codigoInterno,
            Servicha servico,
            ProdutoEServico produtoEServico,
            PessoaHistorico tecnico)
        {
            CodigoInterno = codigoInterno;
            Quantidade = servico.Qtd.ToDecimal();
            Preco = servico.Valor_Unitario.ToDecimal();
            Cancelado = servico.Cancelado;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = 5933;
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = servico.Desconto_Total.ToDecimal();
            Total = servico.Total.ToDecimal();
            TotalBruto = servico.Valor_Unitario.ToDecimal() * servico.Qtd.ToDecimal();
            OutrasDespesas = servico.Acrescimo_Total.ToDecimal();
            if (Historico.TipoProdutoOuServico == TipoProdutoOuServico.Servico)
            {
                ItemIssqn = new ItemIssqn();
            }
            // Stock is built here directly rather than through GerarEstoque, so grade and serial
            // shapes are never chosen. A non-service gets a plain QuantidadeNormal, and a service
            // leaves Estoque null.
            if (Historico.TipoProdutoOuServico != TipoProdutoOuServico.Servico)
                Estoque = new QuantidadeNormal(servico.Qtd.ToDecimal(), 0m, 0m);
            Tecnico = tecnico;
        }
        #endregion

        /// <summary>
        /// Every shape is created with 0m as its second and third arguments. A Serial product gets
        /// QuantidadeSerial only when at least one serial is given; otherwise it falls back to
        /// QuantidadeNormal. For example, quantity 2 with ["A1","A2"] gives QuantidadeSerial(2, 0,
        /// 0, serials), but null or empty serials give QuantidadeNormal(2, 0, 0). A Grade product
        /// likewise needs a non-empty grade string, and every other classification gets
        /// QuantidadeNormal.
        /// </summary>
        private void GerarEstoque(decimal quantidade, ClassificacaoProdutoServico classificacao, string gradeVendida, IEnumerable<string> seriais)
        {
            switch (classificacao)
            {
                case ClassificacaoProdutoServico.Serial:
                    Estoque = seriais?.Any() == true ?
                        new QuantidadeSerial(quantidade, 0m, 0m, seriais) :
                        new QuantidadeNormal(quantidade, 0m, 0m);
                    break;
                case ClassificacaoProdutoServico.Grade:
                    Estoque = gradeVendida.IsNotNullOrEmpty() ?
                        new QuantidadeGrade(quantidade, 0m, 0m, gradeVendida) :
                        new QuantidadeNormal(quantidade, 0m, 0m);
                    break;
                default:
                    Estoque = new QuantidadeNormal(quantidade, 0m, 0m);
                    break;
            }
        }

        public string CodigoInterno { get; }
        public decimal Quantidade { get; }
        public decimal Preco { get; }
        public DateTime DataHora { get; }
        public bool Cancelado { get; }
        public string Observacao { get; }
        public string NumeroFci { get; }
        public ItemHistorico Historico { get; }
        public int CodigoCfop { get; }
        public int CodigoUnidadeMedida { get; }
        public decimal DescontoCalculado { get; }
        public decimal Total { get; }
        public decimal TotalBruto { get; }
        public decimal OutrasDespesas { get; }
        public decimal Frete { get; }
        public decimal Seguro { get; }
        /// <summary>
        /// Set by the sale constructors; the property is public so a caller can replace it later.
        /// </summary>
        public PessoaHistorico Vendedor { get; set; }
        /// <summary>
        /// Set by the service constructors.
        /// </summary>
        public PessoaHistorico Tecnico { get; set; }
        public ItemIcms ItemIcms { get; }
        public ItemIcmsUfDestino ItemIcmsUfDestino { get; }
        public ItemPisCofins ItemPis { get; }
        public ItemPisCofins ItemCofins { get; }
        public ItemIpi ItemIpi { get; }
        public ItemIssqn ItemIssqn { get; }
        public ItemImpostoImportacao ImpostoImportacao { get; }
        public ItemDeclaracaoImportacao DeclaracaoImportacao { get; }
        /// <summary>
        /// The declared type is QuantidadeNormal, but the property can hold a QuantidadeSerial or a
        /// QuantidadeGrade, so those types derive from it. Callers must check the runtime type to
        /// reach serial or grade data, and must allow for null on service lines.
        /// </summary>
        public QuantidadeNormal Estoque { get; private set; }
    }
}
