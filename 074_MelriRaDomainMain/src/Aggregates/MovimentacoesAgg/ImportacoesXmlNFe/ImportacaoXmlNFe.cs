/*
 * Collects everything needed to import an electronic invoice (NFe) and keeps track of what the
 * import produces. The constructor validates the inputs and stores them; afterwards they can only
 * be changed through protected setters. The invoice number and the dates are read live from the
 * parsed NFe. When no NFe is present, these reads fall back to an empty string or the current
 * time. The resulting purchase note is attached later with SetarNotaFiscalCompra. Item codes that
 * could not be imported are gathered through AdicionarItemNaoImportado.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using Tanque = MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis.Tanque;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe
{
    public class ImportacaoXmlNFe
    {
        public ImportacaoXmlNFe
            (
            NFe notaFiscalEletronica,
            RelacaoProdutoFornecedor relacaoProdutoFornecedor,
            Pessoa fornecedor,
            Pessoa empresa,
            PlanoConta planoConta,
            CentroCusto centroCusto,
            Conta conta,
            string nomeUsuario,
            INCMNBSService ncmNbsService,
            IEnumerable<Tanque> tanques
            )
        {
            // Both lists are created before any assertion runs. They are concrete List instances,
            // which is what the casts in AdicionarItemNaoImportado depend on.
            ItensNaoImportados = new List<KeyValuePair<string, string>>();
            ItensNaoImportadosNfe = new List<ItemNaoImportadoNFe>();

            // The supplier, default chart of accounts and default cost center must be present.
            // Empresa, Conta, nomeUsuario and tanques are stored without any check.
            AssertionConcern.AssertArgumentFalse(notaFiscalEletronica.IsNull(),
                "Não foi possível converter o objeto xmlNFe para NFe.");

            AssertionConcern.AssertArgumentFalse(fornecedor.IsNull(),
                "Não foi possível selecionar o fornecedor.");

            AssertionConcern.AssertArgumentFalse(planoConta.IsNull(),
                "Defina um plano de conta padrão");

            AssertionConcern.AssertArgumentFalse(centroCusto.IsNull(),
                "Defina um centro de custo padrão");

            // A product–supplier relation is optional. When one is given, its supplier Id must
            // equal the chosen supplier's Id. For example, supplier 7 combined with a relation for
            // supplier 9 fails this assertion.
            AssertionConcern.AssertArgumentTrue(relacaoProdutoFornecedor.IsNull() ||
                                                fornecedor.Id.Equals(relacaoProdutoFornecedor.Fornecedor.Id),
                string.Format(Messages.exception_Invalido, "RelacaoProdutoFornecedor", GetType().Name));

            AssertionConcern.AssertArgumentNotNull(ncmNbsService,
                string.Format(Messages.exception_NaoPodeSerNulo, "ncmNbsService", GetType().Name));


            NotaFiscalEletronica = notaFiscalEletronica;
            RelacaoProdutoFornecedor = relacaoProdutoFornecedor;
            Empresa = empresa;
            PlanoConta = planoConta;
            CentroCusto = centroCusto;
            Conta = conta;
            NomeUsuario = nomeUsuario;
            NcmNbsService = ncmNbsService;
            Tanques = tanques;
            Fornecedor = fornecedor;
        }

        /// <summary>
        /// The parameterless constructor sets no properties and leaves both item lists null.
        /// </summary>
        public ImportacaoXmlNFe()
        {
        }

        public virtual NFe NotaFiscalEletronica { get; protected set; }
        public virtual RelacaoProdutoFornecedor RelacaoProdutoFornecedor { get; protected set; }
        public virtual Pessoa Empresa { get; protected set; }
        public virtual PlanoConta PlanoConta { get; protected set; }
        public virtual CentroCusto CentroCusto { get; protected set; }
        public virtual Conta Conta { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual INCMNBSService NcmNbsService { get; protected set; }
        public virtual IEnumerable<Tanque> Tanques { get; protected set; }

        /// <summary>
        /// Reads nNF from the Ide block of the NFe. The value is empty only when no NFe is set.
        /// </summary>
        public virtual string NumeroNotaFiscal => NotaFiscalEletronica.IsNull()
            ? string.Empty
            : NotaFiscalEletronica.InfNFe.Ide.nNF.ToString();

        public virtual NotaFiscalCompra NotaFiscalCompra { get; protected set; }


        /// <summary>
        /// Which emission field is read depends on the NFe layout version.
        /// </summary>
        public virtual DateTime DataHoraEmissao
        {
            get
            {
                if (NotaFiscalEletronica.IsNull()) return DateTime.Now;

                // Layout versions "4.00" and "3.10" carry the emission time in dhEmi. Any other
                // version string falls back to dEmi.
                if (NotaFiscalEletronica.InfNFe.StringVersao == "4.00")
                    return NotaFiscalEletronica.InfNFe.Ide.dhEmi;

                return NotaFiscalEletronica.InfNFe.StringVersao == "3.10"
                    ? NotaFiscalEletronica.InfNFe.Ide.dhEmi
                    : NotaFiscalEletronica.InfNFe.Ide.dEmi;
            }
        }

        public virtual DateTime DataHoraEntradaSaida
        {
            get
            {
                if (NotaFiscalEletronica.IsNull()) return DateTime.Now;
                // DateTime.MinValue marks an entry/exit time that was never filled in. In that
                // case the emission date stands in for it, so this property never returns MinValue
                // for that reason.
                if (NotaFiscalEletronica.InfNFe.Ide.dhSaiEnt != DateTime.MinValue)
                    return NotaFiscalEletronica.InfNFe.Ide.dhSaiEnt;
                return DataHoraEmissao;
            }
        }

        public virtual List<KeyValuePair<string, string>> ItensNaoImportados { get; }

        /// <summary>
        /// This list is exposed as IEnumerable but is built as a List, so entries are added only
        /// through AdicionarItemNaoImportado.
        /// </summary>
        public virtual IEnumerable<ItemNaoImportadoNFe> ItensNaoImportadosNfe { get; }

        public virtual Pessoa Fornecedor { get; protected set; }

        public virtual void SetarNotaFiscalCompra(NotaFiscalCompra notaFiscalCompra)
        {
            NotaFiscalCompra = notaFiscalCompra;
        }

        public virtual void AdicionarItemNaoImportado(ItemNaoImportadoNFe itemNaoImportadoNFe)
        {
            // Duplicates are detected by item code. When a code is repeated, neither list is
            // changed, so the two lists stay in step: one key/description pair for each stored
            // item. For example, adding code "A1" twice keeps only the first description.
            if (ItensNaoImportados.Any(x => x.Key == itemNaoImportadoNFe.Codigo)) return;

            ((List<KeyValuePair<string, string>>)ItensNaoImportados).Add(
                new KeyValuePair<string, string>(itemNaoImportadoNFe.Codigo, itemNaoImportadoNFe.Descricao)
            );
            ((List<ItemNaoImportadoNFe>)ItensNaoImportadosNfe).Add(itemNaoImportadoNFe);
        }
    }
}
