/*
 * Defines a stored fiscal operation entity tied to one CFOP, with an accounting code and five
 * yes/no behaviours packed into the integer Tipo as bit flags. The constructor validates the CFOP,
 * sets one bit for each true argument, and adds search terms taken from the CFOP description and
 * code. Read-only properties decode each bit, turn the total-composition bit into an indicator
 * object, and classify the operation as interstate from the CFOP code range.
 */
using System;
using System.Collections.Generic;

using MelriRa.Domain.Core;

using MongoDB.Bson;

using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal
{
    [CollectionName("OperacoesFiscais")]
    public class OperacaoFiscal : Entity
    {
        public OperacaoFiscal(CFOP cfop, string codigoContabil, bool movimentaEstoque = false, bool movimentaFinanceiro = false,
            bool compoeTotalNota = false, bool geraCreditoPisCofins = false, bool geraComissao = false,
            bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Cfop must be non-null before the search terms below read its Descricao and Codigo.
            AssertionConcern.AssertArgumentNotNull(cfop, string.Format(Messages.exception_NaoPodeSerNulo, "Cfop", GetType().Name));
            this.Cfop = cfop;

            CodigoContabil = codigoContabil;

            // Each flag adds a distinct power of two to Tipo, which starts at zero, so for example
            // movimentaEstoque and compoeTotalNota give 1 + 4 = 5.
            if (movimentaEstoque)
                Tipo += 1;

            if (movimentaFinanceiro)
                Tipo += 2;

            if (compoeTotalNota)
                Tipo += 4;

            if (geraCreditoPisCofins)
                Tipo += 8;

            if (geraComissao)
                Tipo += 16;

            // Split with no arguments breaks the description on whitespace, so each word becomes
            // its own search term.
            this.AdicionarInformacaoPesquisa((IEnumerable<string>)cfop.Descricao.Split());
            this.AdicionarInformacaoPesquisa(cfop.Codigo.ToString());
        }

        [UniquePropertyAttribute("Cfop")]
        public virtual CFOP Cfop { get; protected set; }
        public virtual int Tipo { get; protected set; }
        public virtual string CodigoContabil { get; set; } = string.Empty;
        public virtual bool MovimentaEstoque { get { return (Tipo & 1) == 1; } }
        public virtual bool MovimentaFinanceiro { get { return (Tipo & 2) == 2; } }
        public virtual bool CompoeTotalNota { get { return (Tipo & 4) == 4; } }
        public virtual bool GeraCreditoPisCofins { get { return (Tipo & 8) == 8; } }
        public virtual bool GeraComissao { get { return (Tipo & 16) == 16; } }

        public virtual IndicadorCompoeTotalDocumentoFiscal IndicadorCompoeTotalDocumentoFiscal
        {
            get
            {
                if (CompoeTotalNota)
                    return new CompoeTotalDocumentoFiscal();

                return new NaoCompoeTotalDocumentoFiscal();
            }
        }

        public virtual bool Interestadual 
        {
            get
            {
                bool interestadual = false;
                // Codes 2000–2999 and 6000–6999 count as interstate; for example 6102 gives true,
                // while 5102 and 1102 give false.
                if(Cfop.Codigo < 6000)
                {
                    if(Cfop.Codigo >= 2000 && Cfop.Codigo < 3000)
                        interestadual = true;                    
                }
                else
                {
                    if(Cfop.Codigo >= 6000 && Cfop.Codigo < 7000)
                        interestadual = true;                    
                }
                    
                return interestadual;
            }
        }
        /// <summary>
        /// Leaves Tipo at zero, so every flag property reads false.
        /// </summary>
        public OperacaoFiscal()
        {
        }
    }
}
