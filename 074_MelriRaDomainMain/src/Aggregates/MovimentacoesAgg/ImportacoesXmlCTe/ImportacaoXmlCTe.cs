/*
 * Models one import of a transport document, holding either a CTe or a CTeOs together with the
 * Fornecedor, Empresa, PlanoConta, CentroCusto, Conta, NomeUsuario and MovimentacoesReferencias
 * chosen for it. The main constructor checks Fornecedor, PlanoConta and CentroCusto, then stores
 * all nine arguments. ImportacaoXmlCTeFactory gathers these values through chained setters and
 * calls that constructor. The document number and issue time are read from whichever document is
 * present, and the CTe is preferred. MovimentacaoCtrc stays unset until SetarMovimentacaoCtrc is
 * called after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlCTe
{
    public class ImportacaoXmlCTe
    {
        public virtual CTe ConhecimentoTransporteEletronico { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual CTeOs ConhecimentoTransporteEletronicoOrdemServico { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual Pessoa Empresa { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual PlanoConta PlanoConta { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual CentroCusto CentroCusto { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual Conta Conta { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string NomeUsuario { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Reads NumeroCt from the CTe when HelperObject.IsNull does not report it as null, and
        /// otherwise from the CTeOs, so a CTe wins when both are set. The value goes through
        /// ToString and then int.TryParse. For example, 123 gives 123, while text that is not an
        /// integer, or a number outside the int range such as 3000000000, gives 0 instead of an
        /// error.
        /// </summary>
        public virtual int NumeroConhecimentoTransporteEletronico
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int numero;
                if (!HelperObject.IsNull(ConhecimentoTransporteEletronico))
                {
                    var valor = ConhecimentoTransporteEletronico.InfCte.Ide.NumeroCt;
                    return int.TryParse(valor.ToString(), out numero)
                        ? numero
                        : 0;
                }
                else
                {
                    var valor = ConhecimentoTransporteEletronicoOrdemServico.InfCte.Ide.NumeroCt;
                    return int.TryParse(valor.ToString(), out numero)
                        ? numero
                        : 0;
                }
            }
        }

        public virtual MovimentacaoCtrc MovimentacaoCtrc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Makes the same choice as the number: it takes the CTe's Ide.DataHoraEmissao when the CTe
        /// is present, and otherwise the CTeOs's.
        /// </summary>
        public virtual DateTime DataHoraEmissao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return !HelperObject.IsNull(ConhecimentoTransporteEletronico)
                    ? ConhecimentoTransporteEletronico.InfCte.Ide.DataHoraEmissao
                    : ConhecimentoTransporteEletronicoOrdemServico.InfCte.Ide.DataHoraEmissao;
            }
        }

        /// <summary>
        /// Leaves every property at its default and runs none of the checks in the other
        /// constructor, so an instance built here has no Fornecedor, PlanoConta or CentroCusto.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportacaoXmlCTe()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportacaoXmlCTe(CTe conhecimentoTransporteEletronico, CTeOs conhecimentoTransporteEletronicoOrdemServico, Pessoa fornecedor,
            Pessoa empresa, PlanoConta planoConta, CentroCusto centroCusto, Conta conta, string nomeUsuario, IEnumerable<ObjectId> movimentacoesReferencias)
        {
            // Only Fornecedor, PlanoConta and CentroCusto are checked, and the checks run before
            // any property is assigned. Empresa, Conta, NomeUsuario, MovimentacoesReferencias and
            // both documents are stored exactly as passed.
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(fornecedor), "Não foi possível selecionar o fornecedor.");
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(planoConta), "Defina um plano de conta padrão");
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(centroCusto), "Defina um centro de custo padrão");

            ConhecimentoTransporteEletronico = conhecimentoTransporteEletronico;
            ConhecimentoTransporteEletronicoOrdemServico = conhecimentoTransporteEletronicoOrdemServico;
            Empresa = empresa;
            PlanoConta = planoConta;
            CentroCusto = centroCusto;
            Conta = conta;
            NomeUsuario = nomeUsuario;
            Fornecedor = fornecedor;
            MovimentacoesReferencias = movimentacoesReferencias;
        }

        /// <summary>
        /// The constructor never sets MovimentacaoCtrc, so this is the only public way to attach
        /// it. A later call replaces the earlier value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarMovimentacaoCtrc(MovimentacaoCtrc movimentacaoCtrc)
        {
            MovimentacaoCtrc = movimentacaoCtrc;
        }

        public virtual Pessoa Fornecedor { [MethodImpl(MethodImplOptions.NoInlining)]
    get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual IEnumerable<ObjectId> MovimentacoesReferencias { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
    }
}
